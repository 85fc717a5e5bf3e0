// Stand-in for PdfiumViewer (a PDF renderer over the native pdfium library): PdfDocument.Load reads
// the file and checks that it is a PDF, failing as the real load does; the PdfViewer control holds
// the document and draws nothing. Only the members the program calls.
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace PdfiumViewer
{
    public class PdfException : Exception
    {
        public PdfException(string message) : base(message) { }
    }

    public class PdfDocument : IDisposable
    {
        private PdfDocument() { }

        /// <summary>
        /// Opens the file (a missing file throws FileNotFoundException) and throws PdfException when
        /// it does not start with the PDF header.
        /// </summary>
        public static PdfDocument Load(string path)
        {
            byte[] header = new byte[5];
            int read;
            using (FileStream stream = File.OpenRead(path))
                read = stream.Read(header, 0, header.Length);
            if (read < header.Length || Encoding.ASCII.GetString(header) != "%PDF-")
                throw new PdfException("Unable to load PDF document: bad format");
            return new PdfDocument();
        }

        public void Dispose() { }
    }

    public class PdfViewer : UserControl
    {
        public PdfDocument Document { get; set; }
    }
}
