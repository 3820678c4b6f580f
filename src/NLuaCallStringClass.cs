/*
 * Runs a Lua chunk in a fresh NLua state like NLuaCallDouble does, but returns the first result as
 * a string, or "" after showing an error box.
 */
using NLua;
using RGiesecke.DllExport;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FlashbackDLL {

    public class NLuaCallStringClass {

        [DllExport("NLuaCallString", CallingConvention = CallingConvention.StdCall), STAThread]
        public static string NLuaCallString(string code) {
            try {
                using (Lua lua = new Lua()) {
                    lua.LoadCLRPackage();
                    // The as cast gives null when the first result is not a string, for example a
                    // number, rather than converting it.
                    return lua.DoString(code, "chunk")[0] as string;
                }
            } catch (Exception e) {
                GeneralStuff.ErrorMessage(e);
                return "";
            }
        }
    }
}
