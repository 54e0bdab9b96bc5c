using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BringItBackSuite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlwaysOnTop.Tests
{
    // Drives the program's own forms: private fields by name, a fresh profile per test, dialogs closed from a timer
    static class Ui
    {
        public static void FreshProfile()
        {
            string profile = Path.Combine(Path.GetTempPath(), "BringItBackTests");
            if (Directory.Exists(profile))
            {
                Directory.Delete(profile, true);
            }

            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", profile);
            Restart();
        }

        // Reads the settings file again, as a new start of the program does
        public static void Restart() => typeof(AppSettings).TypeInitializer!.Invoke(null, null);

        public static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(owner)!;

        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        public static void Copy(string text)
        {
            Clipboard.SetDataObject(text, true);
            Pump(700);
        }

        public static void Click(ContextMenuStrip menu, string item) =>
            menu.Items.Cast<ToolStripItem>().First(i => i.Text == item).PerformClick();

        public static void Click(Form form, string button) =>
            form.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();

        // Runs the action, closing each modal dialog it opens; returns their titles
        public static List<string> CloseDialogs(Action action)
        {
            var titles = new List<string>();
            using var timer = new Timer { Interval = 100 };
            timer.Tick += (_, _) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    titles.Add(dialog.Text);
                    dialog.Close();
                }
            };
            timer.Start();
            action();
            return titles;
        }

        public static void Exit(TrayAppContext app) =>
            typeof(TrayAppContext).GetMethod("ExitApp", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(app, null);
    }
}
