using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Veltetec.Tests
{
    /// <summary>
    /// Starts the program the way a user does: Program.Main of Veltetec.exe, in an application
    /// domain whose entry assembly is Veltetec.exe (so ProductName and StartupPath are the
    /// program's), with the working directory a fresh folder (the program's C:\ paths land there).
    /// Once the main window is up and no message box is open, <c>check</c> runs on the window's
    /// thread; message boxes are answered with their first button and their texts recorded.
    /// The window is then disposed without closing it (closing ends the process).
    /// </summary>
    public sealed class AppRun : MarshalByRefObject
    {
        public delegate void Check(MainForm form, List<string> report);

        /// <summary>Runs the program with <paramref name="check"/> (a static method of a test class).</summary>
        public static string[] Start(string workDir, Check check, params string[] environment)
        {
            string exe = typeof(MainForm).Assembly.Location;
            AppDomainSetup setup = new AppDomainSetup
            {
                ApplicationBase = Path.GetDirectoryName(exe),
                ConfigurationFile = exe + ".config",
            };
            string oldDir = Environment.CurrentDirectory;
            Directory.CreateDirectory(workDir);
            Environment.CurrentDirectory = workDir;
            for (int i = 0; i + 1 < environment.Length; i += 2)
                Environment.SetEnvironmentVariable(environment[i], environment[i + 1]);
            AppDomain domain = AppDomain.CreateDomain("Veltetec", null, setup);
            try
            {
                domain.SetData("check.type", check.Method.DeclaringType.AssemblyQualifiedName);
                domain.SetData("check.method", check.Method.Name);
                Exception error = null;
                Thread ui = new Thread(() =>
                {
                    try
                    {
                        domain.DoCallBack(Install);
                        domain.ExecuteAssembly(exe);
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                });
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();
                if (!ui.Join(120000)) throw new TimeoutException("the program did not finish its start");
                string[] report = (string[])domain.GetData("report");
                if (report == null) throw new InvalidOperationException("the program ended before the check ran", error);
                return report;
            }
            finally
            {
                for (int i = 0; i + 1 < environment.Length; i += 2)
                    Environment.SetEnvironmentVariable(environment[i], null);
                Environment.CurrentDirectory = oldDir;
            }
        }

        // ---- inside the program's domain ----

        static readonly List<string> report = new List<string>();
        static int quietIdles;

        static void Install()
        {
            Application.Idle += OnIdle;
        }

        static void OnIdle(object sender, EventArgs e)
        {
            MainForm main = null;
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (form is MsgBox && form.Visible)
                {
                    Control[] texts = form.Controls.Cast<Control>().Where(c => c is Label).ToArray();
                    report.Add("message: " + string.Join(" ", texts.Select(c => c.Text)));
                    form.Controls.OfType<Button>().OrderBy(b => b.Left).First().PerformClick();
                    quietIdles = 0;
                    return;
                }
                if (form is MainForm) main = (MainForm)form;
            }
            if (main == null || !main.Visible || ++quietIdles < 20) return;
            Application.Idle -= OnIdle;
            try
            {
                Type type = Type.GetType((string)AppDomain.CurrentDomain.GetData("check.type"));
                MethodInfo method = type.GetMethod((string)AppDomain.CurrentDomain.GetData("check.method"),
                    BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                method.Invoke(null, new object[] { main, report });
            }
            catch (Exception ex)
            {
                report.Add("error: " + (ex.InnerException ?? ex));
            }
            AppDomain.CurrentDomain.SetData("report", report.ToArray());
            // The camera library stays loaded for the next start in this process: close the
            // cameras as the end of the program's process would.
            FrameClass frame = Get<FrameClass>(main, "frame");
            if (frame != null && frame.listCams != null)
                foreach (CamUi cam in frame.listCams) cam.Dispose();
            main.Dispose();
            Application.ExitThread();
        }

        /// <summary>A MainForm field or property, by name.</summary>
        public static T Get<T>(MainForm form, string name)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = form.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, all);
                if (f != null) return (T)f.GetValue(form);
                PropertyInfo p = t.GetProperty(name, all);
                if (p != null) return (T)p.GetValue(form, null);
            }
            throw new MissingMemberException(name);
        }

        /// <summary>Calls a MainForm method (an event handler) by name.</summary>
        public static object Call(MainForm form, string name, params object[] args)
        {
            MethodInfo m = typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m.Invoke(form, args);
        }

        /// <summary>Lets the window handle what is queued (timers, messages, file events).</summary>
        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }

    /// <summary>
    /// A test class whose checks run in a fresh working folder of their own (the program's C:\
    /// paths land there); the folder goes when the test ends.
    /// </summary>
    public abstract class WorkFolder : IDisposable
    {
        protected readonly string dir = Path.Combine(Path.GetTempPath(), "Veltetec" + Guid.NewGuid().ToString("N"));

        public virtual void Dispose()
        {
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        /// <summary>A file or folder of the program's C:\Users\Public\Documents under the working folder.</summary>
        protected string Documents(string path)
        {
            return Path.Combine(dir, "C:", "Users", "Public", "Documents", path);
        }

        /// <summary><see cref="Documents"/> of a folder, made if it is not there yet.</summary>
        protected string MadeDocuments(string folder)
        {
            string path = Documents(folder);
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
