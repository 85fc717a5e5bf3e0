using System.IO;
using System.IO.Compression;

namespace Mibedor.ICE
{
	internal sealed class Compression
	{
		/// <summary>
		/// pass byte[] of data to return a MemoryStream of the comressed data,
		/// change the type in the 'using' line for different output.
		/// </summary>
		public static MemoryStream Compress(byte[] data)
		{
			MemoryStream outMemoryStream = new MemoryStream();

			using(GZipStream outZStream = new System.IO.Compression.GZipStream(outMemoryStream, CompressionMode.Compress, true))
			{
				outZStream.Write(data, 0, data.Length);
			}

			outMemoryStream.Position = 0;
			return outMemoryStream;
		}

		public static byte[] Decompress(Stream inStream)
		{
			MemoryStream memoryStream = new MemoryStream();
			byte[] ByteArr = null; 

			using (GZipStream zStream = new GZipStream(inStream, CompressionMode.Decompress) )
			{
				int value;
				while((value = zStream.ReadByte()) != -1)
					memoryStream.WriteByte((byte)value);
			}

			ByteArr = memoryStream.ToArray();
			memoryStream.Close();
			return ByteArr;
		}
	}
}
