/*
 * Opens the two editor windows through their exports on temporary folders and drives them with
 * Host.Drive. The act callback picks an item, edits text or presses tool buttons, and Drive then
 * closes the form so the export returns. The assertions check the export's result, the message box
 * titles Drive collected, and the files left on disk.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FlashbackDLL.Tests
{
    public class EditorTests
    {
        /// <summary>
        /// Returns a fresh empty folder under the temp path, so tests do not see each other's
        /// files.
        /// </summary>
        static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Each colour becomes one column two pixels tall, so n colours give an n×2 PNG.
        /// </summary>
        static void WritePng(string path, params Color[] pixels)
        {
            using (var image = new Bitmap(pixels.Length, 2))
            {
                for (int x = 0; x < pixels.Length; x++)
                {
                    image.SetPixel(x, 0, pixels[x]);
                    image.SetPixel(x, 1, pixels[x]);
                }
                image.Save(path, ImageFormat.Png);
            }
        }

        [Fact]
        public void CodeEditorSavesTheChosenScript()
        {
            string dir = NewFolder();
            File.WriteAllText(Path.Combine(dir, "one.lua"), "return 1");
            File.WriteAllText(Path.Combine(dir, "two.lua"), "return 2");
            // The *.lua filter must skip this file, which is why two entries are expected.
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "not a script");
            string chosen = null, loaded = null;
            int count = 0;
            double result = -1;
            List<string> boxes = Host.Drive(() => result = CodeEditorClass.CodeEditor(dir), form =>
            {
                var scripts = Host.Item<ToolStripComboBox>(form, "scriptBox");
                count = scripts.Items.Count;
                // Choosing index 1 fires the load handler. The directory listing order is not
                // fixed, so the test reads back the chosen name instead of assuming it.
                scripts.SelectedIndex = 1;
                chosen = (string)scripts.SelectedItem;
                TextBox code = form.Controls.OfType<TextBox>().Single();
                loaded = code.Text;
                code.Text = "return 3";
                Host.Item<ToolStripButton>(form, "saveButton").PerformClick();
            });
            string other = chosen == "one.lua" ? "two.lua" : "one.lua";
            Assert.Equal(0, result);
            Assert.Empty(boxes);
            Assert.Equal(2, count);
            Assert.Equal(chosen == "one.lua" ? "return 1" : "return 2", loaded);
            Assert.Equal("return 3", File.ReadAllText(Path.Combine(dir, chosen)));
            // The script that was not chosen must keep its own text, showing that Save wrote only
            // the selected file.
            Assert.Equal(other == "one.lua" ? "return 1" : "return 2", File.ReadAllText(Path.Combine(dir, other)));
        }

        [Fact]
        public void CodeEditorOnAMissingFolderShowsTheErrorAndOpensEmpty()
        {
            int count = -1;
            // The folder inside a fresh one does not exist, so listing it throws. The form must
            // still open empty, after one box titled with the exception type.
            List<string> boxes = Host.Drive(() => CodeEditorClass.CodeEditor(Path.Combine(NewFolder(), "missing")), form =>
                count = Host.Item<ToolStripComboBox>(form, "scriptBox").Items.Count);
            Assert.Equal(new[] { "System.IO.DirectoryNotFoundException" }, boxes);
            Assert.Equal(0, count);
        }

        [Fact]
        public void ScreenshotEditorGrayscalesAndSavesTheNewest()
        {
            string dir = NewFolder();
            Color colour = Color.FromArgb(200, 100, 50);
            WritePng(Path.Combine(dir, "old.png"), colour);
            // old.png is given an earlier write time so that new.png sorts first and is the
            // picture loaded on open.
            File.SetLastWriteTime(Path.Combine(dir, "old.png"), new System.DateTime(2020, 1, 1));
            WritePng(Path.Combine(dir, "new.png"), colour, colour);
            double result = -1;
            List<string> boxes = Host.Drive(() => result = ScreenshotEditorClass.ScreenshotEditor(dir), form =>
            {
                Host.Item<ToolStripButton>(form, "grayscaleButton").PerformClick();
                Host.Item<ToolStripButton>(form, "saveButton").PerformClick();
            });
            Assert.Equal(0, result);
            Assert.Empty(boxes);
            // new.png is two columns wide, so (1,1) exists only in it. old.png must stay
            // untouched, since only the selected file is saved.
            using (var saved = new Bitmap(Path.Combine(dir, "new.png")))
            using (var old = new Bitmap(Path.Combine(dir, "old.png")))
            {
                // 0.299 * 200 + 0.587 * 100 + 0.114 * 50 = 124.2
                Assert.Equal(Color.FromArgb(124, 124, 124).ToArgb(), saved.GetPixel(1, 1).ToArgb());
                Assert.Equal(colour.ToArgb(), old.GetPixel(0, 0).ToArgb());
            }
        }

        [Fact]
        public void ScreenshotEditorSepiaCapsAndResizeHalves()
        {
            string dir = NewFolder();
            WritePng(Path.Combine(dir, "shot.png"), Color.White, Color.FromArgb(200, 100, 50), Color.Black, Color.Black);
            Color white = Color.Empty, brown = Color.Empty;
            Size size = Size.Empty;
            Host.Drive(() => ScreenshotEditorClass.ScreenshotEditor(dir), form =>
            {
                PictureBox picture = form.Controls.OfType<PictureBox>().Single();
                Host.Item<ToolStripButton>(form, "sepiaButton").PerformClick();
                // Pixels are read right after Sepia, before Resize replaces the bitmap.
                white = ((Bitmap)picture.Image).GetPixel(0, 0);
                brown = ((Bitmap)picture.Image).GetPixel(1, 0);
                Host.Item<ToolStripButton>(form, "resizeButton").PerformClick();
                size = picture.Image.Size;
            });
            // White: 1.351, 1.203 and 0.937 times 255 give 344, 306 and 238, and the first two are
            // capped to 255.
            Assert.Equal(Color.FromArgb(255, 255, 238).ToArgb(), white.ToArgb());
            // For (200,100,50), the sums are 78.6 + 76.9 + 9.45 = 164.95, 69.8 + 68.6 + 8.4 =
            // 146.8 and 54.4 + 53.4 + 6.55 = 114.35, each truncated.
            Assert.Equal(Color.FromArgb(164, 146, 114).ToArgb(), brown.ToArgb());
            // WritePng made a 4×2 image, which halves to 2×1.
            Assert.Equal(new Size(2, 1), size);
        }

        [Fact]
        public void ScreenshotEditorOnAMissingFolderShowsTheErrorAndOpensEmpty()
        {
            int count = -1;
            List<string> boxes = Host.Drive(() => ScreenshotEditorClass.ScreenshotEditor(Path.Combine(NewFolder(), "missing")), form =>
                count = Host.Item<ToolStripComboBox>(form, "shotBox").Items.Count);
            Assert.Equal(new[] { "System.IO.DirectoryNotFoundException" }, boxes);
            Assert.Equal(0, count);
        }
    }
}
