// Stand-in for the PdfiumViewer library that 002_iClass calls. A PDF renderer is not rebuilt:
// PdfDocument.Load reads the document and counts its pages, and PdfViewer shows that count.
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PdfiumViewer
{
    public enum PdfViewerZoomMode
    {
    }

    public enum PdfPrintMode
    {
        AdjustForMargin
    }

    public class PdfDocument
    {
        internal int PageCount { get; private set; }

        public static PdfDocument Load(Stream stream)
        {
            var bytes = new MemoryStream();
            stream.CopyTo(bytes);
            string text = Encoding.GetEncoding("ISO-8859-1").GetString(bytes.ToArray());
            if (!text.StartsWith("%PDF-"))
            {
                throw new InvalidDataException("Not a PDF document.");
            }
            return new PdfDocument { PageCount = Regex.Matches(text, @"/Type\s*/Page(?![A-Za-z])").Count };
        }
    }

    public class PdfViewer : UserControl
    {
        private readonly Label lblPages = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private PdfDocument document;

        public PdfViewer()
        {
            Controls.Add(lblPages);
        }

        /// <summary>
        /// ZoomMode, DefaultPrintMode, ShowBookmarks and ShowToolbar are only stored in this stub,
        /// unlike PdfiumViewer, where they change how the document is shown.
        /// </summary>
        public PdfViewerZoomMode ZoomMode { get; set; }

        public PdfPrintMode DefaultPrintMode { get; set; }

        public bool ShowBookmarks { get; set; }

        public bool ShowToolbar { get; set; }

        public PdfDocument Document
        {
            get => document;
            set
            {
                document = value;
                lblPages.Text = value == null ? string.Empty : value.PageCount + " pages";
            }
        }
    }
}
