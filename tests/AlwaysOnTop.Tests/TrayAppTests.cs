using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BringItBackSuite;
using Microsoft.Win32;
using Xunit;

namespace AlwaysOnTop.Tests
{
    public class TrayAppTests
    {
        private readonly TrayAppContext _app;
        private readonly NotifyIcon _tray;

        public TrayAppTests()
        {
            Ui.FreshProfile();
            // The test host starts from another folder than the exe, where SettingsForm finds no icon and says so
            TrayAppContext? app = null;
            Ui.CloseDialogs(() => app = new TrayAppContext());
            _app = app!;
            _tray = Ui.Field<NotifyIcon>(_app, "_trayIcon");
        }

        [Fact]
        public void StartsInTheTrayWithItsMenu()
        {
            Assert.Equal("BringItBack Suite - 0 items saved", _tray.Text);
            Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "assets", "echo_e.ico")));
            Assert.Equal(
                new[] { "Open Mini-E", "Restore Latest", "Clear Last 10 Seconds", "Clear Last 10 Minutes", "Clear All", "About", "Settings", "Exit" },
                _tray.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().Select(i => i.Text));
            Ui.Exit(_app);
        }

        [Fact]
        public void KeepsCopiedTextRestoresLatestAndClears()
        {
            foreach (string text in new[] { "one", "two", "three", "one" })
            {
                Ui.Copy(text);
            }
            Assert.Equal("BringItBack Suite - 3 items saved", _tray.Text);

            Clipboard.SetDataObject("unsaved", true);
            Ui.Click(_tray.ContextMenuStrip, "Restore Latest");
            Ui.Pump(700);
            Assert.Equal("one", Clipboard.GetText());
            Assert.Equal("BringItBack Suite - 3 items saved", _tray.Text);

            Ui.Click(_tray.ContextMenuStrip, "Clear All");
            Ui.Click(_tray.ContextMenuStrip, "Restore Latest");
            Assert.Equal("BringItBack Suite - 0 items saved", _tray.Text);
            Assert.Equal("one", Clipboard.GetText());
            Ui.Exit(_app);
        }

        [Fact]
        public void MiniEListsNewestFirstRestoresTheChosenTextAndHidesOnClose()
        {
            Ui.Copy("first");
            Ui.Copy("second");
            Ui.Click(_tray.ContextMenuStrip, "Open Mini-E");
            var miniE = Ui.Field<MiniEForm>(_app, "_miniEForm");
            var list = Ui.Field<ListBox>(miniE, "lstHistory");
            Ui.Copy("third");
            Assert.True(miniE.Visible && miniE.TopMost);
            Assert.Equal(new[] { "third", "second", "first" }, list.Items.Cast<ClipboardItem>().Select(i => i.Text));

            list.SelectedIndex = 2;
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)!
                .Invoke(list, new object[] { EventArgs.Empty });
            Assert.Equal("first", Clipboard.GetText());

            miniE.Close();
            Assert.False(miniE.Visible || miniE.IsDisposed);
            Ui.Click(_tray.ContextMenuStrip, "Open Mini-E");
            Assert.True(miniE.Visible);
            Ui.Exit(_app);
        }

        [Fact]
        public void SettingsAreShownSavedAndTakeEffect()
        {
            var settings = Ui.Field<SettingsForm>(_app, "_settingsForm");
            var startWithWindows = settings.Controls.OfType<CheckBox>().First();
            var deduplicate = settings.Controls.OfType<CheckBox>().Last();
            var maxItems = settings.Controls.OfType<NumericUpDown>().Single();
            Assert.Equal((20m, true, false), (maxItems.Value, deduplicate.Checked, startWithWindows.Checked));

            maxItems.Value = 5;
            deduplicate.Checked = false;
            foreach (string text in new[] { "a", "b", "a" })
            {
                Ui.Copy(text);
            }
            Assert.Equal("BringItBack Suite - 3 items saved", _tray.Text);
            foreach (string text in new[] { "c", "d", "e", "f" })
            {
                Ui.Copy(text);
            }
            Assert.Equal(new[] { "f", "e", "d", "c", "a" }, Ui.Field<ClipboardHistoryManager>(_app, "_history").GetItems().Select(i => i.Text));
            Ui.Restart();
            Assert.Equal((5, false), (AppSettings.MaxItems, AppSettings.DeduplicateText));

            startWithWindows.Checked = true;
            using (var run = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
            {
                Assert.Equal("\"" + Application.ExecutablePath + "\"", run!.GetValue("BringItBack Suite"));
            }
            startWithWindows.Checked = false;
            Assert.False(AppSettings.StartWithWindows);
            Ui.Exit(_app);
        }
    }
}
