using System;




using System.Windows.Forms;

using System.Runtime.InteropServices;

using System.Diagnostics;

using RGiesecke.DllExport;

namespace FlashbackDLL
{
    public class MaximizeClass
    {
        [DllImport("user32.dll")]
        static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        //0: Hides the window and activates another window.
        //1: Activates and displays a window. If the window is minimized or maximized, the system restores it to its original size and position. An application should specify this flag when displaying the window for the first time.
        //2: Activates the window and displays it as a minimized window.
        //3: Activates the window and displays it as a maximized window.
        //4: Displays a window in its most recent size and position. This value is similar to SW_SHOWNORMAL, except that the window is not activated.
        //5: Activates the window and displays it in its current size and position. 


        [DllExport("Maximize", CallingConvention = CallingConvention.StdCall), STAThread]
        public static double Maximize()
        {
            try
            {
                // Process.MainWindowHandle is zero when the process has no visible main window,
                // and ShowWindow then changes nothing. The result of ShowWindow is ignored, so 1
                // is returned whether or not the window was maximized.
                ShowWindow(Process.GetCurrentProcess().MainWindowHandle, 3);
                return 1;
            }
            catch (Exception e)
            {
                // Errors reach the host only as the 0 result; the message box blocks until
                // dismissed.
                MessageBox.Show(e.Message, "C# Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }
        }

    }
}
