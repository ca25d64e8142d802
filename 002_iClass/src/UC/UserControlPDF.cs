/*
 * Wraps a PdfiumViewer PdfViewer in a WinForms user control that fills it with the toolbar and
 * bookmarks hidden. Callers can set a document, change the zoom mode and repaint through three
 * small members.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using PdfiumViewer;

namespace iClass.UC
{
    public class UserControlPDF : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        private PdfViewer pdfViewer1;

        public UserControlPDF()
        {
            // The viewer must exist before zoommode, LoadPDF or refreshview touch pdfViewer1.
            InitializeComponent();
        }

        public PdfViewerZoomMode zoommode
        {
            get
            {
                return pdfViewer1.ZoomMode;
            }
            set
            {
                this.pdfViewer1.ZoomMode = value;
            }
        }

        public void LoadPDF(PdfiumViewer.PdfDocument PdfDoc)
        {
            // This hands the given PdfDocument to the viewer, which then displays it.
            pdfViewer1.Document = PdfDoc;
        }

        public void refreshview()
        {
            pdfViewer1.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pdfViewer1 = new PdfiumViewer.PdfViewer();
            this.SuspendLayout();
            // pdfViewer1
            this.pdfViewer1.DefaultPrintMode = PdfPrintMode.AdjustForMargin;
            this.pdfViewer1.Dock = DockStyle.Fill;
            this.pdfViewer1.Location = new System.Drawing.Point(0, 0);
            this.pdfViewer1.Name = "pdfViewer1";
            this.pdfViewer1.ShowBookmarks = false;
            this.pdfViewer1.ShowToolbar = false;
            this.pdfViewer1.Size = new System.Drawing.Size(600, 450);
            this.pdfViewer1.TabIndex = 0;
            // UserControlPDF
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pdfViewer1);
            this.Name = "UserControlPDF";
            this.Size = new System.Drawing.Size(600, 450);
            this.ResumeLayout(false);
        }
    }
}
