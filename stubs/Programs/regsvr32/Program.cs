// Stand-in for Windows' regsvr32.exe, which the program starts to register WirelessCam.dll
// (MainForm.InitVariable, ckWireless_CheckedChanged) and OCR\VisualComponentsX.dll (OcrStart).
// "regsvr32 [/u] [/s] <module>": loads the module and registers (or with /u removes) its COM
// classes under HKEY_CLASSES_ROOT\CLSID, through Microsoft.Win32.Registry (under Mono that is
// Mono's own registry store). The module must be a .NET assembly; its public COM-visible classes
// with a Guid are its classes. Exit codes are those of regsvr32: 0 done, 1 bad arguments,
// 3 module not loaded, 4 no classes to register, 5 registry write failed. /s: no messages.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Regsvr32
{
    internal static class Program
    {
        private static bool silent;

        private static int Main(string[] args)
        {
            bool unregister = false;
            string module = null;
            foreach (string a in args)
            {
                // A switch is "/x" or "-x"; anything longer is the module (a Linux path also starts
                // with '/').
                if (a.Length == 2 && (a[0] == '/' || a[0] == '-'))
                {
                    switch (char.ToLowerInvariant(a[1]))
                    {
                        case 's':
                            silent = true;
                            continue;
                        case 'u':
                            unregister = true;
                            continue;
                    }
                    return Fail(1, "Unrecognized flag: " + a);
                }
                module = a;
            }
            if (module == null)
            {
                return Fail(1, "No module name specified.");
            }

            Type[] classes;
            try
            {
                Assembly asm = Assembly.LoadFrom(UnixPath(module));
                // ComVisible on the class, else on the assembly, else visible (as in .NET).
                var assemblyVisible = asm.GetCustomAttribute<ComVisibleAttribute>();
                var found = new List<Type>();
                foreach (Type t in asm.GetExportedTypes())
                {
                    var visible = t.GetCustomAttribute<ComVisibleAttribute>(false) ?? assemblyVisible;
                    if (t.IsClass && t.IsDefined(typeof(GuidAttribute), false) && (visible == null || visible.Value))
                    {
                        found.Add(t);
                    }
                }
                classes = found.ToArray();
            }
            catch (Exception e)
            {
                return Fail(3, "LoadLibrary(\"" + module + "\") failed: " + e.Message);
            }
            string entry = unregister ? "DllUnregisterServer" : "DllRegisterServer";
            if (classes.Length == 0)
            {
                return Fail(4, "The module \"" + module + "\" was loaded but the entry-point " + entry + " was not found.");
            }

            try
            {
                foreach (Type t in classes)
                {
                    string key = @"CLSID\" + t.GUID.ToString("B").ToUpperInvariant();
                    if (unregister)
                    {
                        Registry.ClassesRoot.DeleteSubKeyTree(key, false);
                        continue;
                    }
                    using (RegistryKey k = Registry.ClassesRoot.CreateSubKey(key))
                    {
                        k.SetValue("", t.FullName);
                        using (RegistryKey server = k.CreateSubKey("InprocServer32"))
                        {
                            server.SetValue("", module);
                            server.SetValue("ThreadingModel", "Both");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                return Fail(5, "The module \"" + module + "\" was loaded but the call to " + entry + " failed: " + e.Message);
            }
            if (!silent)
            {
                Console.WriteLine(entry + " in " + module + " succeeded.");
            }
            return 0;
        }

        private static int Fail(int code, string message)
        {
            if (!silent)
            {
                Console.Error.WriteLine(message);
            }
            return code;
        }

        /// <summary>
        /// The program names files the Windows way ("<StartupPath>\x.dll"): '\' becomes '/', and as on
        /// Windows a folder name loses its trailing dots.
        /// </summary>
        private static string UnixPath(string path)
        {
            string[] parts = path.Replace('\\', '/').Split('/');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                if (parts[i] != "." && parts[i] != "..")
                {
                    parts[i] = parts[i].TrimEnd('.');
                }
            }
            return string.Join("/", parts);
        }
    }
}
