namespace iClass.UC
{
    partial class ClassUpdater
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ClassRoomUpdater.uc_Updater uc_Updater1;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.uc_Updater1 = new ClassRoomUpdater.uc_Updater();
            this.SuspendLayout();
            // 
            // uc_Updater1
            // 
            this.uc_Updater1.BackColor = System.Drawing.Color.White;
            this.uc_Updater1.IsUpdateAvailable = false;
            this.uc_Updater1.Location = new System.Drawing.Point(0, 0);
            this.uc_Updater1.Name = "uc_Updater1";
            this.uc_Updater1.Size = new System.Drawing.Size(952, 602);
            this.uc_Updater1.TabIndex = 0;
            // 
            // ClassUpdater
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uc_Updater1);
            this.Name = "ClassUpdater";
            this.Size = new System.Drawing.Size(954, 604);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
