using RGiesecke.DllExport;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FlashbackDLL {

    public class AutoUpdateClass {

        [DllExport("AutoUpdate", CallingConvention = CallingConvention.StdCall), STAThread]
        public static double AutoUpdate() {
            try {
                // Always reports success to the host; 0 is what a failure would return.
                return 1;
            } catch (Exception e) {
                GeneralStuff.ErrorMessage(e);
                return 0;
            }
        }
    }
}
