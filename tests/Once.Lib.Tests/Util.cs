using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Once.Lib.Tests
{
    /// <summary>Helpers shared by the tests.</summary>
    static class Util
    {
        /// <summary>The checkout's root, found above the test's output folder.</summary>
        public static string RepoRoot
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
                return dir;
            }
        }

        /// <summary>
        /// Runs show, which opens a modal form, and hands that form to act from a timer while it is
        /// open; act must close it. Returns the form.
        /// </summary>
        public static Form Modal(Action show, Action<Form> act)
        {
            Form shown = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible);
                if (f == null) return;
                timer.Stop();
                shown = f;
                act(f);
            };
            timer.Start();
            try { show(); }
            finally { timer.Dispose(); }
            return shown;
        }

        /// <summary>Answers a message box with result; returns its title and its text.</summary>
        public static string[] Answer(Action show, DialogResult result)
        {
            Form box = Modal(show, f => f.DialogResult = result);
            return new[] { box.Text, (string)Field(box, "msgbox_text") };
        }

        public static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>Calls a protected method, such as OnKeyDown, as the framework would.</summary>
        public static void Raise(object o, string method, EventArgs e)
        {
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(o, new object[] { e });
        }

        public static void InCulture(string name, Action action)
        {
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
            try { action(); }
            finally { Thread.CurrentThread.CurrentCulture = before; }
        }
    }
}
