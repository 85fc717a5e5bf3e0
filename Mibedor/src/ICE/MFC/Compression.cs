// 압축관련
using System;
using System.IO;
using System.IO.Compression;

namespace Mibedor.ICE.MFC
{
	internal sealed class Compression
	{
		
		/// <summary>
		/// The using block must end before the stream is returned, because disposing the GZip
		/// writer flushes the footer. compMemory is left open and returned at its start.
		/// </summary>
		public static MemoryStream Compress(byte[] data)
		{
			MemoryStream compMemory = new MemoryStream();
			using (GZipStream Zip = new GZipStream(compMemory, CompressionMode.Compress, true))
			{
				Zip.Write(data, 0, data.Length);
			}
			compMemory.Position = 0;
			return compMemory;
		}

		public static byte[] Decompress( Stream inStream)
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream();

			// Disposing the GZip reader also closes inStream, so callers cannot reuse it
			// afterwards.
			using ( GZipStream Zip = new GZipStream( inStream, CompressionMode.Decompress ) )
			{
				Zip.CopyTo(ms);
			}

            var lastDecompress = ms.ToArray();
            ms.Close();
            return lastDecompress;
        }
    }
}
