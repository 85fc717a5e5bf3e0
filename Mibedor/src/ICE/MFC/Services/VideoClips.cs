/*
 * Holds a fixed catalogue of embedded instructional video clips. Each clip pairs a caption, a file
 * extension, the clip's bytes from the project resources and an optional list of timed step
 * captions. The static Clips array is built when the class is first used, after the two caption
 * tables, because static field initializers run in declaration order; moving Clips above them
 * would leave the first two clips with null text. Only the first two clips carry timed text; the
 * rest pass null.
 */
namespace Mibedor.ICE.MFC.Services
{
    using Mibedor.ICE.MFC.Properties;

    public class VideoClips
    {
        public VideoClips()
        {
        }

        /// <summary>
        /// One caption shown on the clip's timeline from StartAt to EndAt, e.g. "Remove Sensor"
        /// from 4.53 to 9.06.
        /// </summary>
        public struct TimedText
        {
            public string Text;
            public float StartAt;
            public float EndAt;

            public TimedText(string txt, float startAt, float endAt)
            {
                this.Text = txt;
                this.StartAt = startAt;
                this.EndAt = endAt;
            }
        }

        /// <summary>
        /// Entries are ordered by StartAt and never overlap; gaps such as 9.06 to 10 have no
        /// caption.
        /// </summary>
        private static TimedText[] TTSensorBlock = new TimedText[] {
            new TimedText("Rotate Sensor Clips",0.38f,4.53f),
            new TimedText("Remove Sensor",4.53f,9.06f),
            new TimedText("Remove Window & Gasket",10f, 11.4f),
            new TimedText("Apply Silicone to Aperture Strip",12.31f,18.29f),
            new TimedText("Insert Aperture Strip", 19.44f, 22.26f),
            new TimedText("Insert Window Gasket",22.43f, 23.57f),
            new TimedText("Insert Window",24.21f, 25.27f),
            new TimedText("Insert Sensor Block",25.58f, 30.19f),
            new TimedText("Tighten Sensor Clips",31.16f, 33.27f)};

        /// <summary>
        /// Starts at 0, and consecutive steps often share a boundary, e.g. 12.22 ends one step and
        /// starts the next.
        /// </summary>
        private static TimedText[] TTTapeChange = new TimedText[] {

            new TimedText("Place Analyzer In BYPASS",0f,6.33f),
            new TimedText("Open Tape Door",6.42f,7.54f),
            new TimedText("Remove Tape Cover Reels", 7.55f, 12.22f),
            new TimedText("Remove Old Sensing Tape",12.22f,13.07f),
            new TimedText("Install New Tape", 14.42f, 17.07f),
            new TimedText("Attach Tape Reel Cover", 17.07f, 19.18f),
            new TimedText("Thread Tape Around Bottom Bushing",21.18f,25.18f),
            new TimedText("Slide Tape under Trigger Slide",26.18f,31.11f),
            new TimedText("Thread Tape Around Top Bushing",32.11f,35.29f),
            new TimedText("Insert in to Groove on Take-up wheel",37.29f,40.2f),
            new TimedText("Install Cover Reel",42.25f,44f),
            new TimedText("Take analyzer out of BYPASS",44.24f,48f),
            };


        public class Clip
        {
            private string caption;
            private string extension;
            private byte[] stream;
            private TimedText[] tt;

            public string Caption { get { return caption; } }
            public string Extension { get { return extension; } }
            public byte[] Stream { get { return stream; } }

            /// <summary>
            /// Null for clips built without timed text, so readers must check before using it.
            /// </summary>
            public TimedText[] Text { get { return tt; } }

            public Clip(string pCaption,string ext, byte[] pStream, TimedText[] pTt)
            {
                this.caption = pCaption;
                this.extension = ext;
                this.stream = pStream;
                this.tt = pTt;
            }
            /// <summary>
            /// Lets a Clip appear as its caption wherever it is turned into text.
            /// </summary>
            public override string ToString()
            {
                return Caption;
            }
        }
        
        /// <summary>
        /// The extension is stored beside the bytes: "wmv" for the first clip and "mp4" for the
        /// others.
        /// </summary>
        public static Clip[] Clips = new Clip[]{
            new Clip("Sensor Block","wmv",Resources.Sensor_Block_LQ, TTSensorBlock),
            new Clip("Tape Change","mp4",Resources.Tape_Change_Single_Sensor,TTTapeChange),
            new Clip("Archive Retrieval","mp4",Resources.Software_1d_Retrieve_Archive,null),
            new Clip("Archive Setup","mp4",Resources.Software_1d_Setup_Archives,null),
            new Clip("Analog Output Scaling","mp4",Resources.Software_1D_Scale_Analog_Outputs,null),
            new Clip("Log In","mp4",Resources.Software_1d_Log_In,null)    };


    }
}
