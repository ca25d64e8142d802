using iClass.Data;
using iClass.Lib;
using iClass.Models;
using PdfiumViewer;
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;

namespace iClass.UC
{
    /// <summary>
    /// Shows the PDF of one file category (planner, paper style, board paper, answer key,
    /// i-notebook, i-mentor, question paper, model answers) of a subject, or else of a chapter,
    /// decrypted from the content folder.
    /// </summary>
    public class PDFViewer : Form
    {
        private readonly UserControlPDF pdfControl = new UserControlPDF { Dock = DockStyle.Fill };
        private readonly AnalyticRecord analyticRecord = new AnalyticRecord();
        private int recordId;

        public int FileType { get; set; }
        public int SubjectID { get; set; }
        public int ChapterID { get; set; }

        /// <summary>
        /// True when a PDF of the category was found and loaded.
        /// </summary>
        public bool isData { get; private set; }

        public PDFViewer()
        {
            Text = "iClass";
            WindowState = FormWindowState.Maximized;
            Controls.Add(pdfControl);
        }

        /// <summary>
        /// Loads the first PDF (FileType 3) of the category, in MFSequence order, that is on this
        /// computer: the subject's when subjectId is given, else the chapter's.
        /// </summary>
        public PDFViewer(int subjectId, int chapterId, int fileType) : this()
        {
            SubjectID = subjectId;
            ChapterID = chapterId;
            FileType = fileType;
            string column = subjectId > 0 ? "StandardSubjectMapID" : "MFChapterID";
            DataTable files = new SQLiteHelper().GetData(
                $"Select MFID, MFPath From mediafilemaster Where FileType = 3 And FileCategory = @category And {column} = @id Order By MFSequence",
                new SQLiteParameter("@category", fileType),
                new SQLiteParameter("@id", subjectId > 0 ? subjectId : chapterId));
            foreach (DataRow row in files.Rows)
            {
                string path = ImageViewerWindow.checkPath(Convert.ToString(row["MFPath"]).Trim()).Replace("/", "\\");
                MemoryStream pdf = File.Exists(path) ? new AES4ALL().DecryptMemStream(new string[] { path }) : null;
                if (pdf != null)
                {
                    pdf.Position = 0;
                    pdfControl.LoadPDF(PdfDocument.Load(pdf));
                    recordId = Convert.ToInt32(row["MFID"]);
                    isData = true;
                    break;
                }
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            analyticRecord.BeginLogging((RecordType)FileType, recordId, SubjectID, ChapterID);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            analyticRecord.EndLogging();
            base.OnFormClosed(e);
        }
    }
}
