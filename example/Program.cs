// Does the game's part on this machine: loads FlashbackDLL.dll from this folder, calls the
// export named by the first argument with the other arguments as strings, and prints its result.
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace FlashbackDLL.Example
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            Assembly dll = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FlashbackDLL.dll"));
            MethodInfo export = dll.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static))
                .FirstOrDefault(m => m.GetCustomAttributesData().Any(a =>
                    a.AttributeType.Name == "DllExportAttribute" && args.Length > 0 && (string)a.ConstructorArguments[0].Value == args[0]));
            if (export == null)
            {
                Console.Error.WriteLine("No export is named \"" + (args.Length > 0 ? args[0] : "") + "\".");
                return 1;
            }
            Console.WriteLine(export.Invoke(null, args.Skip(1).ToArray<object>()));
            return 0;
        }
    }
}
