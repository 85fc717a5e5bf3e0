/*
 * Encrypts text into DES cipher bytes and decrypts them back, sharing one provider and a fixed
 * 8-byte key and IV, so Decrypt reads only bytes made with those same values.
 */
using System.IO;
using System.Security.Cryptography;

namespace Mibedor.ICE.Core
{
    /// <summary>
    /// Encrypts and decrypts the user key file text (DES with the program's fixed key and IV).
    /// </summary>
    internal static class Encryption
    {
        private static DESCryptoServiceProvider encryptSvc = new DESCryptoServiceProvider();

        static byte[] encryptKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        static byte[] encryptIv = new byte[] { 0x08, 0x07, 0x06, 0x05, 0x04, 0x03, 0x02, 0x01 };

        public static byte[] Encrypt(string PlainText)
        {
            MemoryStream outSt = new MemoryStream();
            CryptoStream csEnc = new CryptoStream(outSt, encryptSvc.CreateEncryptor(encryptKey, encryptIv), CryptoStreamMode.Write);
            StreamWriter swEnc = new StreamWriter(csEnc);
            swEnc.Write(PlainText);
            // Closing the writer flushes the text into the crypto stream, which then writes the
            // final padded block; ToArray below still works after outSt has been closed this way.
            swEnc.Close();
            csEnc.Close();
            byte[] rtnVal = outSt.ToArray();
            outSt.Close();
            return rtnVal;
        }

        public static string Decrypt(byte[] CypherText)
        {
            MemoryStream outSt = new MemoryStream(CypherText);
            CryptoStream csDec = new CryptoStream(outSt, encryptSvc.CreateDecryptor(encryptKey, encryptIv), CryptoStreamMode.Read);
            StreamReader srDec = new StreamReader(csDec);
            // Reading to the end strips the padding; bytes made with another key or corrupted
            // bytes make this throw.
            string rtnVal = srDec.ReadToEnd();
            srDec.Close();
            csDec.Close();
            outSt.Close();
            return rtnVal;
        }
    }
}
