/*
 * Downloads a file from a URL and shows its progress in a small fixed dialog. The constructor
 * starts the download asynchronously, and WebClient events then drive the rest. ProgressChanged
 * updates the bar and labels. FileCompleted writes the bytes to fbupdate.dat in the temp folder,
 * starts updater.exe from the DLLs subfolder and exits the application.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace FlashbackDLL
{
    public class UpdateForm : Form
    {
        /// <summary>
        /// Shared by the constructor, which starts the download, and FileCompleted, which disposes
        /// it.
        /// </summary>
        WebClient wc;

        public UpdateForm(string url)
        {
            InitializeComponent();
            try
            {
                using (wc = new WebClient())
                {   
                    wc.DownloadDataCompleted += FileCompleted;
                    wc.DownloadProgressChanged += ProgressChanged;
                    wc.DownloadDataAsync(new Uri(url));
                }
            }
            catch (Exception e)
            {
                GeneralStuff.ErrorMessage(e);
            }
        }

        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs args)
        {
            progressBar.Value = args.ProgressPercentage;
            // Integer division truncates the sizes, so 1,536,000 bytes shows as 1500KB. An unknown
            // total is reported as -1, which shows as 0KB.
            sizeLabel.Text = (args.BytesReceived / 1024) + "KB / " + (args.TotalBytesToReceive / 1024) + "KB";
            percLabel.Text = args.ProgressPercentage + "%";
        }

        private void FileCompleted(object sender, DownloadDataCompletedEventArgs args)
        {
            try
            {
                // The temp file is written only on success and is replaced on each run, because
                // FileMode.Create truncates it.
                if (args.Error == null)
                {
                    using (FileStream fs = new FileStream(Path.GetTempPath() + "fbupdate.dat", FileMode.Create, FileAccess.Write))
                    {
                        fs.Write(args.Result, 0, args.Result.Length);
                    }
                }
                wc.Dispose();
                if (args.Error == null)Process.Start(Application.StartupPath + "\\DLLs\\updater.exe");
                else MessageBox.Show(args.Error.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception e)
            {
                GeneralStuff.ErrorMessage(e);
            }
            // This runs on success, on a download error and after any exception, so the
            // application always closes when the download ends.
            Application.Exit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vis Designer
        private System.ComponentModel.IContainer components;
        private ProgressBar progressBar;
        private Label sizeLabel;
        private Label percLabel;

        private void InitializeComponent()
        {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.sizeLabel = new System.Windows.Forms.Label();
            this.percLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(0, 0);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(256, 23);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar.TabIndex = 0;
            // 
            // sizeLabel
            // 
            this.sizeLabel.Location = new System.Drawing.Point(5, 28);
            this.sizeLabel.Name = "sizeLabel";
            this.sizeLabel.Size = new System.Drawing.Size(96, 13);
            this.sizeLabel.TabIndex = 1;
            // 
            // percLabel
            // 
            this.percLabel.Location = new System.Drawing.Point(155, 28);
            this.percLabel.Name = "percLabel";
            this.percLabel.Size = new System.Drawing.Size(96, 13);
            this.percLabel.TabIndex = 2;
            this.percLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // UpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(256, 46);
            this.ControlBox = false;
            this.Controls.Add(this.percLabel);
            this.Controls.Add(this.sizeLabel);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Flashback Updater";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
