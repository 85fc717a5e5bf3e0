/*
 * Writes and reads files whose content is first GZip-compressed and then DES-encrypted with the
 * fixed key and IV held in two static arrays. Saving runs ToEncryptedStream and overwrites the
 * file; loading reverses the steps by decrypting and then decompressing. A decryption failure
 * yields null, while a decompression failure is reported through Program.PostException and returns
 * whatever bytes were read so far.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.UserForms.Editors
{

	internal sealed class Mangle
	{

		private static DESCryptoServiceProvider key = new DESCryptoServiceProvider();
		/// <summary>
		/// localBin1 is passed as the key and localBin2 as the IV on both sides; data written with
		/// one pair decrypts only with the same pair.
		/// </summary>
		static byte[] localBin1 = new byte[]{ 1, 2, 3, 4, 5, 6, 7, 8 };
		static byte[] localBin2 = new byte[]{ 8, 7, 6, 5, 4, 3, 2, 1 };

		internal static void SaveEncrypted(string fileName, MemoryStream stream)
		{
			stream = ToEncryptedStream(stream);

			byte[] bytes = stream.ToArray();
			
			using (FileStream outStream = new FileStream(fileName, FileMode.OpenOrCreate))
			{
				// OpenOrCreate does not truncate, so the length is reset to drop old bytes when
				// the new content is shorter.
				outStream.SetLength(0);
				outStream.Write(bytes, 0, bytes.Length);
				outStream.Close();
			}

			stream.Close();
		}


		internal static MemoryStream ToEncryptedStream(MemoryStream data)
		{
			byte[] bytes = data.ToArray();
			
			MemoryStream gzipedStream = new MemoryStream();
			GZipStream gzStream = new GZipStream( gzipedStream, CompressionMode.Compress);
			gzStream.Write(bytes, 0, bytes.Length);
			// Closing the GZip stream flushes its last block and footer before the bytes are
			// taken.
			gzStream.Close();

			byte[] gbytes = gzipedStream.ToArray();
			
			MemoryStream mangledStream = new MemoryStream();
			CryptoStream cryptoStream = new CryptoStream(mangledStream, key.CreateEncryptor(localBin1, localBin2),CryptoStreamMode.Write);
			cryptoStream.Write(gbytes, 0, gbytes.Length);
			// Closing the crypto stream writes the final padded block; without it the output would
			// be incomplete.
			cryptoStream.Close();
			byte[] ebytes = mangledStream.ToArray();
			return new MemoryStream(ebytes);
		}

		internal static MemoryStream LoadEncrypted(string fileName)
		{		
			try
			{
				// A missing file returns null without reporting anything.
				if(File.Exists(fileName))
				{
					using(FileStream inStream = new FileStream(fileName,FileMode.Open))
					{
						MemoryStream ms  = FromEncryptedStream(inStream);
						inStream.Close();
						return ms;
					}
				}
			}
			catch(Exception e )
			{
				Program.PostException(e, true);
				return null;
			}
			return null;
		}

		internal static MemoryStream FromEncryptedStream(Stream inStream)
		{
			MemoryStream mangledStream = new MemoryStream();
			GZipStream gzStream = null;
			MemoryStream outMemoryStream;
			int res;
			try
			{
				// Decryption always starts from the beginning, so the input must be seekable.
				inStream.Seek(0, SeekOrigin.Begin);
				CryptoStream cryptoStream = new CryptoStream(inStream, key.CreateDecryptor( localBin1, localBin2 ), CryptoStreamMode.Read );

				while(!((res = cryptoStream.ReadByte())==-1))
					mangledStream.WriteByte( (byte)res);
			}
			catch
			{
				// Bad padding or a wrong key ends here as null, not as a reported error.
				return null;
			}

			mangledStream.Seek(0, SeekOrigin.Begin);
			gzStream = new GZipStream(mangledStream, CompressionMode.Decompress );
			outMemoryStream = new MemoryStream();

			try
			{
				while(!((res = gzStream.ReadByte()) < 0))
					outMemoryStream.WriteByte((byte)res);
			}
			catch(Exception e)
			{
				// After a decompression error the bytes already decoded are still returned.
				Program.PostException( e , true);
			}

			outMemoryStream.Seek(0, SeekOrigin.Begin);
			return outMemoryStream;
		}

	}
}
