/*
 * Exposes native StdCall entry points for a host process: one opens a modal code editor on a
 * directory, and one runs a Lua chunk in a fresh NLua state and converts its first return value to
 * a double. Failures on the Lua path go through GeneralStuff.ErrorMessage as a message box and
 * come back to the host as 0. ColorTable is a ProfessionalColorTable whose overrides read a few
 * shared colour fields or named system colours.
 */
using NLua;
using RGiesecke.DllExport;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FlashbackDLL {

    public class CodeEditorClass {

        /// <summary>
        /// The DllExport attribute publishes this static method as an unmanaged export named
        /// CodeEditor with the StdCall convention.
        /// </summary>
        [DllExport("CodeEditor", CallingConvention = CallingConvention.StdCall), STAThread]
        public static double CodeEditor(string dir) {
            // Visual styles apply only to controls created after this call, so it has to come
            // before the form is constructed.
            Application.EnableVisualStyles();
            // ShowDialog blocks until the editor closes, so the export returns to the host only
            // after the editor is dismissed.
            new CodeEditorForm(dir).ShowDialog();
            // The result is 0 on every path, and there is no catch here, so an exception raised by
            // the form leaves the export unhandled.
            return 0;
        }
    }

    public class NLuaCallDoubleClass {

        [DllExport("NLuaCallDouble", CallingConvention = CallingConvention.StdCall), STAThread]
        public static double NLuaCallDouble(string code) {
            try {
                // A new Lua state is created for each call and disposed by the using block, so
                // globals from one call are gone by the next.
                using (Lua lua = new Lua()) {
                    // Loading the CLR package lets the script use import to reach .NET namespaces
                    // and types.
                    lua.LoadCLRPackage();
                    return Convert.ToDouble(lua.DoString(code, "chunk")[0]);
                }
            } catch (Exception e) {
                // The message box is modal, so the host call does not return until the user clicks
                // OK.
                GeneralStuff.ErrorMessage(e);
                // This 0 looks the same to the host as a script that really returned 0.
                return 0;
            }
        }
    }

    /// <summary>
    /// Shared error reporter for the catch blocks of the exported methods.
    /// </summary>
    class GeneralStuff {
        public static void ErrorMessage(Exception e) {
            string errorMessage = e.Message;
            string errorType = e.GetType().ToString();
            // Only one level of inner exception is reported. For example, the title might read
            // "System.Reflection.TargetInvocationException | System.NullReferenceException".
            if (e.InnerException != null) {
                errorMessage += Environment.NewLine + "Inner exception: " + e.InnerException.Message;
                errorType += " | " + e.InnerException.GetType();
            }
            MessageBox.Show(errorMessage, errorType, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    #region ColorThings
    /// <summary>
    /// Each getter reads a field or named colour every time it is called, so changing a public
    /// field changes any colours read after that. Several overrides chain through one another
    /// instead of reading fields directly.
    /// </summary>
    public class ColorTable : ProfessionalColorTable {

        /// <summary>
        /// The four ARGB colours are fully opaque (alpha 255). The selected gradient runs from
        /// selectedBegin to selectedEnd, and pressed states end at pressedEnd.
        /// </summary>
        public System.Drawing.Color selectedBegin = System.Drawing.Color.FromArgb(255, 255, 251, 216);
        public System.Drawing.Color selectedEnd = System.Drawing.Color.FromArgb(255, 253, 245, 204);
        public System.Drawing.Color pressedEnd = System.Drawing.Color.FromArgb(255, 250, 237, 179);
        public System.Drawing.Color itemBorder = System.Drawing.Color.FromArgb(255, 232, 193, 116);
        /// <summary>
        /// FromName looks up the known system colour "Control".
        /// </summary>
        public System.Drawing.Color toolColor = System.Drawing.Color.FromName("Control");

        /// <summary>
        /// The chain resolves as ButtonSelectedGradientMiddle, then selectedEnd, so the highlight
        /// matches the middle of the gradient.
        /// </summary>
        public override System.Drawing.Color ButtonSelectedHighlight {
            get { return this.ButtonSelectedGradientMiddle; }
        }

        public override System.Drawing.Color ButtonSelectedHighlightBorder {
            get { return this.ButtonSelectedBorder; }
        }

        /// <summary>
        /// The chain resolves as ButtonPressedGradientMiddle, then pressedEnd.
        /// </summary>
        public override System.Drawing.Color ButtonPressedHighlight {
            get { return this.ButtonPressedGradientMiddle; }
        }

        public override System.Drawing.Color ButtonPressedHighlightBorder {
            get { return this.ButtonPressedBorder; }
        }

        public override System.Drawing.Color ButtonCheckedHighlight {
            get { return this.ButtonCheckedGradientMiddle; }
        }

        /// <summary>
        /// Checked, pressed and selected button borders all go through ButtonSelectedBorder and end
        /// at itemBorder.
        /// </summary>
        public override System.Drawing.Color ButtonCheckedHighlightBorder {
            get { return this.ButtonSelectedBorder; }
        }

        public override System.Drawing.Color ButtonPressedBorder {
            get { return this.ButtonSelectedBorder; }
        }

        public override System.Drawing.Color ButtonSelectedBorder {
            get { return this.itemBorder; }
        }

        /// <summary>
        /// Checked buttons use the same gradient colours as selected buttons, so a checked button
        /// looks like a hovered one.
        /// </summary>
        public override System.Drawing.Color ButtonCheckedGradientBegin {
            get { return this.selectedBegin; }
        }

        public override System.Drawing.Color ButtonCheckedGradientMiddle {
            get { return this.selectedEnd; }
        }

        public override System.Drawing.Color ButtonCheckedGradientEnd {
            get { return this.selectedEnd; }
        }

        public override System.Drawing.Color ButtonSelectedGradientBegin {
            get { return this.selectedBegin; }
        }

        public override System.Drawing.Color ButtonSelectedGradientMiddle {
            get { return this.selectedEnd; }
        }

        public override System.Drawing.Color ButtonSelectedGradientEnd {
            get { return this.selectedEnd; }
        }

        /// <summary>
        /// The pressed gradient starts where the selected gradient ends (selectedEnd) and then
        /// holds pressedEnd.
        /// </summary>
        public override System.Drawing.Color ButtonPressedGradientBegin {
            get { return this.selectedEnd; }
        }

        public override System.Drawing.Color ButtonPressedGradientMiddle {
            get { return this.pressedEnd; }
        }

        public override System.Drawing.Color ButtonPressedGradientEnd {
            get { return this.pressedEnd; }
        }

        public override System.Drawing.Color CheckBackground {
            get { return this.selectedEnd; }
        }

        public override System.Drawing.Color CheckSelectedBackground {
            get { return this.pressedEnd; }
        }

        public override System.Drawing.Color CheckPressedBackground {
            get { return this.pressedEnd; }
        }

        /// <summary>
        /// Grips and separators use a dark ScrollBar line paired with a transparent light side,
        /// which gives a single-line look.
        /// </summary>
        public override System.Drawing.Color GripDark {
            get { return System.Drawing.Color.FromName("ScrollBar"); }
        }

        public override System.Drawing.Color GripLight {
            get { return System.Drawing.Color.Transparent; }
        }

        /// <summary>
        /// Giving the same colour to every image-margin gradient stop draws a flat margin in the
        /// system control colour.
        /// </summary>
        public override System.Drawing.Color ImageMarginGradientBegin {
            get { return this.toolColor; }
        }

        public override System.Drawing.Color ImageMarginGradientMiddle {
            get { return this.toolColor; }
        }

        public override System.Drawing.Color ImageMarginGradientEnd {
            get { return this.toolColor; }
        }

        public override System.Drawing.Color ImageMarginRevealedGradientBegin {
            get { return this.toolColor; }
        }

        public override System.Drawing.Color ImageMarginRevealedGradientMiddle {
            get { return this.toolColor; }
        }

        public override System.Drawing.Color ImageMarginRevealedGradientEnd {
            get { return this.toolColor; }
        }

        public override System.Drawing.Color MenuStripGradientBegin {
            get { return this.toolColor; }
        }

        public override System.Drawing.Color MenuStripGradientEnd {
            get { return this.toolColor; }
        }

        public override System.Drawing.Color MenuItemSelected {
            get { return this.selectedEnd; }
        }

        public override System.Drawing.Color MenuItemBorder {
            get { return this.itemBorder; }
        }

        public override System.Drawing.Color MenuBorder {
            get { return System.Drawing.Color.FromName("ScrollBar"); }
        }

        public override System.Drawing.Color MenuItemSelectedGradientBegin {
            get { return this.selectedBegin; }
        }

        public override System.Drawing.Color MenuItemSelectedGradientEnd {
            get { return this.selectedEnd; }
        }

        public override System.Drawing.Color MenuItemPressedGradientBegin {
            get { return this.toolColor; }
        }

        public override System.Drawing.Color MenuItemPressedGradientMiddle {
            get { return this.toolColor; }
        }

        public override System.Drawing.Color MenuItemPressedGradientEnd {
            get { return this.toolColor; }
        }

        /// <summary>
        /// Begin and end are the same, so rafting containers are a flat ControlDark.
        /// </summary>
        public override System.Drawing.Color RaftingContainerGradientBegin {
            get { return System.Drawing.Color.FromName("ControlDark"); }
        }

        public override System.Drawing.Color RaftingContainerGradientEnd {
            get { return System.Drawing.Color.FromName("ControlDark"); }
        }

        public override System.Drawing.Color SeparatorDark {
            get { return System.Drawing.Color.FromName("ScrollBar"); }
        }

        public override System.Drawing.Color SeparatorLight {
            get { return System.Drawing.Color.Transparent; }
        }

        public override System.Drawing.Color StatusStripGradientBegin {
            get { return System.Drawing.Color.FromName("Window"); }
        }

        public override System.Drawing.Color StatusStripGradientEnd {
            get { return System.Drawing.Color.FromName("Window"); }
        }

        /// <summary>
        /// The named colour "Transparent" hides the tool strip border.
        /// </summary>
        public override System.Drawing.Color ToolStripBorder {
            get { return System.Drawing.Color.FromName("Transparent"); }
        }

        public override System.Drawing.Color ToolStripDropDownBackground {
            get { return this.toolColor; }
        }

        /// <summary>
        /// The tool strip gradient collapses to one flat toolColor.
        /// </summary>
        public override System.Drawing.Color ToolStripGradientBegin {
            get { return this.toolColor; }
        }

        public override System.Drawing.Color ToolStripGradientMiddle {
            get { return this.toolColor; }
        }

        public override System.Drawing.Color ToolStripGradientEnd {
            get { return this.toolColor; }
        }

        /// <summary>
        /// Content panels, tool strip panels, status strips and overflow buttons all use the system
        /// Window colour.
        /// </summary>
        public override System.Drawing.Color ToolStripContentPanelGradientBegin {
            get { return System.Drawing.Color.FromName("Window"); }
        }

        public override System.Drawing.Color ToolStripContentPanelGradientEnd {
            get { return System.Drawing.Color.FromName("Window"); }
        }

        public override System.Drawing.Color ToolStripPanelGradientBegin {
            get { return System.Drawing.Color.FromName("Window"); }
        }

        public override System.Drawing.Color ToolStripPanelGradientEnd {
            get { return System.Drawing.Color.FromName("Window"); }
        }

        public override System.Drawing.Color OverflowButtonGradientBegin {
            get { return System.Drawing.Color.FromName("Window"); }
        }

        public override System.Drawing.Color OverflowButtonGradientMiddle {
            get { return System.Drawing.Color.FromName("Window"); }
        }

        public override System.Drawing.Color OverflowButtonGradientEnd {
            get { return System.Drawing.Color.FromName("Window"); }
        }
    }
    #endregion ColorThings
}
