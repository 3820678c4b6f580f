using System.Windows.Forms;

namespace FlashbackDLL
{
    public class ScreenshotEditorClass
    {
        public static double ScreenshotEditor(string dir)
        {
            Application.EnableVisualStyles();
            new ScreenshotEditorForm(dir).ShowDialog();
            return 0;
        }
    }
}
