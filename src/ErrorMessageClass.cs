/*
 * Exports a stdcall entry point that shows a modal error box with an OK button and returns the
 * clicked button's DialogResult as a double.
 */
using RGiesecke.DllExport;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FlashbackDLL
{
    public class ErrorMessageClass
    {
        [DllExport("ErrorMessage", CallingConvention = CallingConvention.StdCall), STAThread]
        public static double ErrorMessage(string message, string title)
        {
            return (int)MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
