using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Net.Security;
using System.Text;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;

namespace Mibedor.ICE.MFC.Communications
{
    /// <summary>
    /// Test client that connects over TLS, sends a greeting and gathers status lines. All state is
    /// static, so each call resets and shares the same lists.
    /// </summary>
    class SslTcpClient
    {
        private static Hashtable certificateErrors = new Hashtable();
        private static X509Certificate2Collection certs = new X509Certificate2Collection();
        static List<string> messages = new List<string>();

        // The following method is invoked by the RemoteCertificateValidationCallback.
        public static bool ValidateRemote(object sender,
            X509Certificate certificate, X509Chain chain,
             SslPolicyErrors sslPolicyErrors)
        {
            // Any policy error rejects the server; the reason is recorded in the returned
            // messages.
            if (sslPolicyErrors == SslPolicyErrors.None)
                return true;

            messages.Add(string.Format("Certificate error: {0}", sslPolicyErrors));

            // Do not allow this client to communicate with unauthenticated servers.
            return false;
        }

        public static X509Certificate ValidateLocal(
            object sender,
            string targetHost,
            X509CertificateCollection localCertificates,
            X509Certificate remoteCertificate,
            string[] acceptableIssuers)
        {
            // Only the first issuer the server accepts is compared. Returning null means no client
            // certificate is offered.
            if (acceptableIssuers.Length > 0 && certs != null && certs.Count > 0)
            {
                // Use the first certificate that is from an acceptable issuer.
                for (int i = 0; i < certs.Count; i++)
                    if (certs[i].Issuer == acceptableIssuers[0])
                        return certs[i];
            }

            return null;
        }

        public static List<string> RunClient(string machineName, string serverName, X509Certificate[] pCerts)
        {
            // The returned list is the same static instance each time, so an earlier result is
            // overwritten by the next run.
            messages.Clear();
            certs.Clear();
            certs.AddRange(pCerts);

            TcpClient client = null;
            try
            {
                // The port is fixed; a connection failure is caught by the outer handler and
                // reported.
                client = new TcpClient(machineName, 8888);
                messages.Add("Client connected.");
                SslStream sslStream = new SslStream(
                    client.GetStream(),
                    false,
                    new RemoteCertificateValidationCallback(ValidateRemote),
                    new LocalCertificateSelectionCallback(ValidateLocal)
                    );

                // The server name must match the name on the server certificate.
                try
                {
                    // The final argument turns on certificate revocation checking; the name must
                    // match the server certificate.
                    sslStream.AuthenticateAsClient(serverName, certs, SslProtocols.None, true);
                }
                catch (AuthenticationException e)
                {
                    _parseException(e);
                    client.Close();
                    // When authentication fails, the connection is closed and the messages
                    // gathered so far are returned.
                    return messages;
                }

                // Encode a test message into a byte array.
                // Signal the end of the message using the "<EOF>".
                byte[] messsage = Encoding.UTF8.GetBytes("Hello from the client.<EOF>");
                // Send hello message to the server. 
                sslStream.Write(messsage);
                sslStream.Flush();
                // Read message from the server.
                string serverMessage = ReadMessage(sslStream);
                messages.Add(string.Format("Server says: {0}", serverMessage));
                // Close the client connection.
                client.Close();
                messages.Add("Client closed.");
            }
            catch (Exception e)
            {
                _parseException(e);
                if (client != null)
                {
                    try
                    {
                        client.Close();
                    }
                    catch
                    {
                    }
                }
            }

            return messages;
        }

        static string ReadMessage(SslStream sslStream)
        {
            // Read the  message sent by the server.
            // The end of the message is signaled using the
            // "<EOF>" marker.
            byte[] buffer = new byte[2048];
            StringBuilder messageData = new StringBuilder();
            // Use Decoder class to convert from bytes to UTF8
            // in case a character spans two buffers.
            Decoder decoder = Encoding.UTF8.GetDecoder();
            // The decoder keeps any partial character between reads.
            int bytes = -1;
            do
            {
                // Read the server's message.
                bytes = sslStream.Read(buffer, 0, buffer.Length);

                // When a read returns 0, no characters are appended and the loop ends.
                char[] chars = new char[decoder.GetCharCount(buffer, 0, bytes)];
                decoder.GetChars(buffer, 0, bytes, chars, 0);
                messageData.Append(chars);
                // Check for EOF. 
                if (messageData.ToString().IndexOf("<EOF>") != -1)
                {
                    break;
                }

            } while (bytes != 0);

            // The returned text still contains the <EOF> marker and any bytes that followed it in
            // the same read.
            return messageData.ToString();
        }

        private static void DisplayUsage()
        {
            Console.WriteLine("To start the client specify:");
            Console.WriteLine("clientSync machineName [serverName]");
            // Ends the whole process with exit code 1.
            Environment.Exit(1);
        }

        private static void _parseException(Exception e)
        {
            // The "Authentication failed" line is added for every exception, including failures
            // that are not about authentication.
            messages.Add(string.Format("Exception: {0}", e.Message));
            if (e.InnerException != null)
                messages.Add(string.Format("Inner exception: {0}", e.InnerException.Message));
            messages.Add("Authentication failed - closing the connection.");
        }
    }
}
