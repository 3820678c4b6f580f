using RGiesecke.DllExport;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FlashbackDLL {

    public class AutoUpdateClass {

        [DllExport("AutoUpdate", CallingConvention = CallingConvention.StdCall), STAThread]
        public static double AutoUpdate(string url) {
            try {
                // UpdateForm shows its own download errors and closes, so once the dialog is
                // closed this reports success to the host; 0 is what a failure here would return.
                new UpdateForm(url).ShowDialog();
                return 1;
            } catch (Exception e) {
                GeneralStuff.ErrorMessage(e);
                return 0;
            }
        }
    }
}
