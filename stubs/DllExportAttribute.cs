// Stand-in for RGiesecke.DllExport (package UnmanagedExports), which NuGet does not serve here.
// It only marks the exports: there is no native export step on this machine, so the example
// host finds the marked methods by reflection instead.
using System;
using System.Runtime.InteropServices;

namespace RGiesecke.DllExport {

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class DllExportAttribute : Attribute {

        public DllExportAttribute(string exportName) {
            ExportName = exportName;
        }

        public string ExportName { get; set; }

        public CallingConvention CallingConvention { get; set; }
    }
}
