/*
 * Describes one read or write transfer for the communications layer, plus a registry key built on
 * it. Read constructors allocate a zero-filled MemoryStream sized to the requested count for
 * incoming data. Write constructors wrap a caller-supplied stream and take Length from it. Reset
 * reuses a task for another key and size, and IsEqual matches tasks by type and key.
 * CommSharedDataRegistryKey wraps a read task and a section code so the pair can act as a hash
 * key; its identity depends on the task's stream length, so that stream must exist before Equals
 * or GetHashCode runs.
 */
namespace Mibedor.Devices.Communications
{
    public struct CommIOTask
    {
        /// <summary>
        /// Byte count requested or, for write tasks, the stream's length at construction; Reset
        /// does not change it.
        /// </summary>
        public int Length;
        internal CommIOTaskType TaskType;
        public string UserMessage;
        public uint Key;
        public System.IO.Stream Stream;
        public System.IO.Stream AuxStream;
        public uint Code;
        public int DataItem;
        /// <summary>
        /// Read task with no code: Stream is a zero-filled buffer of count bytes.
        /// </summary>
        public CommIOTask(uint key, ushort count)
        {
            Length = count;
            TaskType = CommIOTaskType.Read;
            UserMessage = null;
            Key = key;
            Stream = _createStream(count);
            Code = 0;
            DataItem = 0;
            AuxStream = null;
        }
        public CommIOTask(uint key, ushort count, uint code)
        {
            Length = count;
            TaskType = CommIOTaskType.Read;
            UserMessage = null;
            Key = key;
            Stream = _createStream(count);
            Code = code;
            DataItem = 0;
            AuxStream = null;
        }
        public CommIOTask(uint key, ushort count, uint code, System.IO.Stream auxStream)
        {
            Length = count;
            TaskType = CommIOTaskType.Read;
            UserMessage = null;
            Key = key;
            Stream = _createStream(count);
            Code = code;
            DataItem = 0;
            AuxStream = auxStream;
        }
        /// <summary>
        /// Counts above 10000 get an empty, growable MemoryStream instead of a pre-sized one, so
        /// Length can differ from Stream.Length: count 20000 gives Length 20000 but a stream of
        /// length 0.
        /// </summary>
        public CommIOTask(string msg, uint key, ushort count, uint code)
        {
            Length = count;
            TaskType = CommIOTaskType.Read;
            UserMessage = msg;
            Key = key;

            if (count > 10000)
            {
                Stream = new System.IO.MemoryStream();
            }
            else
                Stream = _createStream(count);
            Code = code;
            DataItem = 0;
            AuxStream = null;
        }
        public CommIOTask(string msg, uint key, ushort count, uint code, System.IO.Stream auxStream)
        {
            Length = count;
            TaskType = CommIOTaskType.Read;
            UserMessage = msg;
            Key = key;

            if (count > 10000)
            {
                Stream = new System.IO.MemoryStream();
            }
            else
                Stream = _createStream(count);
            Code = code;
            DataItem = 0;
            AuxStream = auxStream;
        }
        /// <summary>
        /// Write task: the given stream reference is kept, and its length at this moment fixes
        /// Length; Code and DataItem start at 0.
        /// </summary>
        public CommIOTask(uint key, System.IO.Stream stream)
        {
            Length = (int)stream.Length;
            TaskType = CommIOTaskType.Write;
            UserMessage = null;
            Key = key;
            Stream = stream;
            Code = 0;
            DataItem = 0;
            AuxStream = null;
        }
        public CommIOTask(uint key, System.IO.Stream stream, uint code)
        {
            Length = (int)stream.Length;
            TaskType = CommIOTaskType.Write;
            UserMessage = null;
            Key = key;
            Stream = stream;
            Code = code;
            DataItem = 0;
            AuxStream = null;
        }
        public CommIOTask(string msg, uint key, System.IO.Stream stream, uint code)
        {
            Length = (int)stream.Length;
            TaskType = CommIOTaskType.Write;
            UserMessage = msg;
            Key = key;
            Stream = stream;
            Code = code;
            DataItem = 0;
            AuxStream = null;
        }

        /// <summary>
        /// Matches on task type and key only; Length, Code and stream contents are ignored.
        /// </summary>
        public bool IsEqual(CommIOTaskType jType, uint key)
        {
            return ((TaskType == jType) && (Key == key));
        }
        /// <summary>
        /// Resizes the existing stream, or allocates one if there is none; Length, Code,
        /// UserMessage and DataItem keep their old values.
        /// </summary>
        public void Reset(CommIOTaskType jType, uint key, ushort count)
        {
            TaskType = jType;
            Key = key;
            if (Stream == null)
                Stream = _createStream(count);
            else
                Stream.SetLength(count);
        }

        /// <summary>
        /// MemoryStream.SetLength zero-fills the new bytes and leaves Position at 0, so a read can
        /// fill the buffer from the start.
        /// </summary>
        static System.IO.Stream _createStream(int count)
        {
            System.IO.Stream res = new System.IO.MemoryStream();
            res.SetLength(count);
            return res;
        }
        /// <summary>
        /// Shows the task type with the user message, or with the numeric key when no message is
        /// set, e.g. "Read : 42".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} : {1}", TaskType, string.IsNullOrEmpty(UserMessage) ? Key.ToString() : UserMessage);
        }
    }
    public struct CommSharedDataRegistryKey
    {
        public CommIOTask Task;
        public SectionCode SCode;
        public CommSharedDataRegistryKey(uint key, ushort count, SectionCode sCode)
        {
            // A read task, so its stream is sized to count; Equals and GetHashCode both rely on
            // that length.
            Task = new CommIOTask(key, count);
            SCode = sCode;
        }
        public override bool Equals(object obj)
        {
            // Equality compares the key, the current stream length and the section code.
            if (obj is CommSharedDataRegistryKey)
            {
                CommSharedDataRegistryKey other = (CommSharedDataRegistryKey)obj;
                return (Task.Key == other.Task.Key) && (Task.Stream.Length == other.Task.Stream.Length) && SCode.Equals(other.SCode);
            }
            return false;
        }
        /// <summary>
        /// XORs key and stream length, e.g. key 5 and length 3 give 6; SCode takes part only in
        /// Equals, so keys that differ only by section share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            int res = (int)Task.Key;
            res ^= (int)Task.Stream.Length;
            return res;
        }
    }
}
