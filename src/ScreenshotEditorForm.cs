/*
 * Loads the .png files of one folder, newest first, lets the user recolour or halve the selected
 * picture in memory and writes it back over its file as PNG. Selecting a name puts a detached
 * Bitmap copy into the PictureBox, and Recolor and ResizeClicked work only on that in-memory
 * image, so nothing reaches disk until SaveClicked. Each step catches its exception and reports it
 * through GeneralStuff.ErrorMessage.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace FlashbackDLL
{
    public class ScreenshotEditorForm : Form
    {
        string dir;

        public ScreenshotEditorForm(string dir)
        {
            InitializeComponent();
            this.dir = dir;
            try
            {
                FileInfo[] files = new DirectoryInfo(dir).GetFiles("*.png");
                // Comparing b to a sorts by last write time in descending order, so index 0,
                // picked just below, is the most recently written file.
                Array.Sort(files, (a, b) => b.LastWriteTime.CompareTo(a.LastWriteTime));
                foreach (FileInfo file in files)
                {
                    shotBox.Items.Add(file.Name);
                }
                if (shotBox.Items.Count > 0) shotBox.SelectedIndex = 0;
            }
            catch (Exception e)
            {
                GeneralStuff.ErrorMessage(e);
            }
        }

        private void ShotChanged(object sender, EventArgs args)
        {
            try
            {
                // A copy, so the file is closed again and Save can write over it.
                using (Image image = Image.FromFile(Path.Combine(dir, (string)shotBox.SelectedItem)))
                {
                    pictureBox.Image = new Bitmap(image);
                }
            }
            catch (Exception e)
            {
                GeneralStuff.ErrorMessage(e);
            }
        }

        private void SaveClicked(object sender, EventArgs args)
        {
            try
            {
                // Writes the current in-memory image, with the recolours and resizes applied so
                // far, over the file it was loaded from.
                pictureBox.Image.Save(Path.Combine(dir, (string)shotBox.SelectedItem), ImageFormat.Png);
            }
            catch (Exception e)
            {
                GeneralStuff.ErrorMessage(e);
            }
        }

        private void GrayscaleClicked(object sender, EventArgs args)
        {
            Recolor(c =>
            {
                // Weighted luminance: the weights add up to 1, so l stays within 0 to 255 and
                // needs no cap. Pure blue (0,0,255) gives 0.114 * 255 = 29.07, truncated to 29.
                int l = (int)(0.299 * c.R + 0.587 * c.G + 0.114 * c.B);
                return Color.FromArgb(c.A, l, l, l);
            });
        }

        private void SepiaClicked(object sender, EventArgs args)
        {
            // Each channel is a weighted sum of all three inputs, and the sums can pass 255, hence
            // the caps: for white, red is 1.351 * 255 ≈ 344 and is capped to 255, while blue is
            // 0.937 * 255 ≈ 238 and stays.
            Recolor(c => Color.FromArgb(c.A,
                Math.Min(255, (int)(0.393 * c.R + 0.769 * c.G + 0.189 * c.B)),
                Math.Min(255, (int)(0.349 * c.R + 0.686 * c.G + 0.168 * c.B)),
                Math.Min(255, (int)(0.272 * c.R + 0.534 * c.G + 0.131 * c.B))));
        }

        private void Recolor(Func<Color, Color> change)
        {
            try
            {
                // Changes the displayed bitmap in place; the cast holds because ShotChanged and
                // ResizeClicked put only Bitmap objects into the box.
                Bitmap image = (Bitmap)pictureBox.Image;
                for (int y = 0; y < image.Height; y++)
                {
                    for (int x = 0; x < image.Width; x++)
                    {
                        image.SetPixel(x, y, change(image.GetPixel(x, y)));
                    }
                }
                // The PictureBox is not told when pixels change, so it shows the new colours only
                // after this repaint.
                pictureBox.Invalidate();
            }
            catch (Exception e)
            {
                GeneralStuff.ErrorMessage(e);
            }
        }

        private void ResizeClicked(object sender, EventArgs args)
        {
            try
            {
                Image image = pictureBox.Image;
                // Halves both sides with integer division, so 4×2 becomes 2×1. The old image is
                // disposed only after the box has let go of it.
                pictureBox.Image = new Bitmap(image, image.Width / 2, image.Height / 2);
                image.Dispose();
            }
            catch (Exception e)
            {
                GeneralStuff.ErrorMessage(e);
            }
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
        private ToolStrip toolStrip;
        private ToolStripComboBox shotBox;
        private ToolStripButton saveButton;
        private ToolStripButton grayscaleButton;
        private ToolStripButton sepiaButton;
        private ToolStripButton resizeButton;
        private PictureBox pictureBox;

        private void InitializeComponent()
        {
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.shotBox = new System.Windows.Forms.ToolStripComboBox();
            this.saveButton = new System.Windows.Forms.ToolStripButton();
            this.grayscaleButton = new System.Windows.Forms.ToolStripButton();
            this.sepiaButton = new System.Windows.Forms.ToolStripButton();
            this.resizeButton = new System.Windows.Forms.ToolStripButton();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.shotBox,
            this.saveButton,
            this.grayscaleButton,
            this.sepiaButton,
            this.resizeButton});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Renderer = new FlashbackDLL.Renderer();
            this.toolStrip.Size = new System.Drawing.Size(584, 25);
            this.toolStrip.TabIndex = 0;
            // 
            // shotBox
            // 
            this.shotBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.shotBox.Name = "shotBox";
            this.shotBox.Size = new System.Drawing.Size(200, 25);
            this.shotBox.SelectedIndexChanged += new System.EventHandler(this.ShotChanged);
            // 
            // saveButton
            // 
            this.saveButton.Image = global::FlashbackDLL.Properties.Resources.disk;
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(51, 22);
            this.saveButton.Text = "Save";
            this.saveButton.Click += new System.EventHandler(this.SaveClicked);
            // 
            // grayscaleButton
            // 
            this.grayscaleButton.Image = global::FlashbackDLL.Properties.Resources.image_grayscale;
            this.grayscaleButton.Name = "grayscaleButton";
            this.grayscaleButton.Size = new System.Drawing.Size(77, 22);
            this.grayscaleButton.Text = "Grayscale";
            this.grayscaleButton.Click += new System.EventHandler(this.GrayscaleClicked);
            // 
            // sepiaButton
            // 
            this.sepiaButton.Image = global::FlashbackDLL.Properties.Resources.image_sepia;
            this.sepiaButton.Name = "sepiaButton";
            this.sepiaButton.Size = new System.Drawing.Size(55, 22);
            this.sepiaButton.Text = "Sepia";
            this.sepiaButton.Click += new System.EventHandler(this.SepiaClicked);
            // 
            // resizeButton
            // 
            this.resizeButton.Image = global::FlashbackDLL.Properties.Resources.selection_resize;
            this.resizeButton.Name = "resizeButton";
            this.resizeButton.Size = new System.Drawing.Size(59, 22);
            this.resizeButton.Text = "Resize";
            this.resizeButton.Click += new System.EventHandler(this.ResizeClicked);
            // 
            // pictureBox
            // 
            this.pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox.Location = new System.Drawing.Point(0, 25);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(584, 336);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox.TabIndex = 1;
            this.pictureBox.TabStop = false;
            // 
            // ScreenshotEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 361);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.toolStrip);
            this.Name = "ScreenshotEditorForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Flashback Screenshot Editor";
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
