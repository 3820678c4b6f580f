/*
 * Exports a stdcall entry point that enables visual styles, shows ScreenshotEditorForm for the
 * given directory as a modal dialog, disposes it on close and returns 0.
 */
using RGiesecke.DllExport;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FlashbackDLL
{
    public class ScreenshotEditorClass
    {
        [DllExport("ScreenshotEditor", CallingConvention = CallingConvention.StdCall), STAThread]
        public static double ScreenshotEditor(string dir)
        {
            Application.EnableVisualStyles();
            using (ScreenshotEditorForm form = new ScreenshotEditorForm(dir))
                form.ShowDialog();
            return 0;
        }
    }
}
