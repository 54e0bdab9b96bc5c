/*
 * Runs the app from a tray icon with no main window. The context owns the clipboard watcher, the
 * shared history, the MiniEForm window and a settings window. Captured text goes from
 * ClipboardWatcher.TextCaptured into the history, and each HistoryChanged event refreshes the tray
 * tooltip with the item count. The tray menu and a double-click on the icon open the windows,
 * restore or clear history, or exit. ExitApp releases the watcher and icon, then ends the message
 * loop with ExitThread.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace BringItBackSuite
{
    public sealed class TrayAppContext : ApplicationContext
    {
        private readonly NotifyIcon _trayIcon;
        private readonly ClipboardHistoryManager _history;
        private readonly ClipboardWatcher _watcher;
        private readonly MiniEForm _miniEForm;
        /// <summary>
        /// Not readonly because ShowSettings replaces it with a new instance once the previous
        /// window has been closed and disposed.
        /// </summary>
        private SettingsForm _settingsForm;

        public TrayAppContext()
        {
            // Seeded from AppSettings here and refreshed on every capture, so changes made in the
            // settings window take effect with the next copied text.
            _history = new ClipboardHistoryManager
            {
                MaxItems = AppSettings.MaxItems,
                DeduplicateText = AppSettings.DeduplicateText
            };

            _watcher = new ClipboardWatcher();
            _miniEForm = new MiniEForm();
            _settingsForm = new SettingsForm();

            // Give Mini-E access to the shared clipboard history
            _miniEForm.SetHistoryManager(_history);

            // Both handlers are attached before the watcher starts, so the first capture already
            // reaches the history and the tooltip.
            _watcher.TextCaptured += Watcher_TextCaptured;
            _history.HistoryChanged += History_HistoryChanged;

            var contextMenu = new ContextMenuStrip();
            contextMenu.Items.Add("Open Mini-E", null, (_, _) => ShowMiniE());
            contextMenu.Items.Add("Restore Latest", null, (_, _) => RestoreLatest());
            contextMenu.Items.Add(new ToolStripSeparator());
            contextMenu.Items.Add("Clear Last 10 Seconds", null, (_, _) => _history.ClearLastSeconds(10));
            contextMenu.Items.Add("Clear Last 10 Minutes", null, (_, _) => _history.ClearLastMinutes(10));
            contextMenu.Items.Add("Clear All", null, (_, _) => _history.ClearAll());
            contextMenu.Items.Add("About", null, (_, _) =>
            {
                // Shown modally and disposed as soon as it closes, so a new About window is
                // created each time.
                using var about = new appAboutForm();
                about.ShowDialog();
            });
            contextMenu.Items.Add(new ToolStripSeparator());
            contextMenu.Items.Add("Settings", null, (_, _) => ShowSettings());
            contextMenu.Items.Add("Exit", null, (_, _) => ExitApp());

            // Relative path - works anywhere the EXE is installed
            string iconPath = Path.Combine(Application.StartupPath, "assets", "echo_e.ico");

            // Falls back to the system Information icon when the icon file is missing, so the tray
            // icon is never left without an image.
            _trayIcon = new NotifyIcon
            {
                Text = "BringItBack Suite",
                Visible = true,
                ContextMenuStrip = contextMenu,
                Icon = File.Exists(iconPath)
                    ? new System.Drawing.Icon(iconPath)
                    : System.Drawing.SystemIcons.Information
            };

            _trayIcon.DoubleClick += (_, _) => ShowMiniE();

            // Started only after the handlers and tray icon exist. UpdateTrayText then sets the
            // first tooltip, for example "BringItBack Suite - 0 items saved" with an empty
            // history.
            _watcher.Start();
            UpdateTrayText();
        }

        private void Watcher_TextCaptured(object? sender, string text)
        {
            // Picks up what Settings changed since
            _history.MaxItems = AppSettings.MaxItems;
            _history.DeduplicateText = AppSettings.DeduplicateText;
            _history.AddText(text);
        }

        private void History_HistoryChanged(object? sender, EventArgs e)
        {
            UpdateTrayText();
        }

        private void UpdateTrayText()
        {
            int count = _history.GetItems().Count;
            // Singular wording only for exactly one item; 0 and 2 or more give, for example, "0
            // items saved" and "2 items saved".
            string suffix = count == 1 ? "1 item saved" : $"{count} items saved";
            _trayIcon.Text = "BringItBack Suite - " + suffix;
        }

        private void ShowMiniE()
        {
            // An already visible window is only activated and keeps wherever the user moved it.
            if (_miniEForm.Visible)
            {
                _miniEForm.Activate();
                return;
            }

            // Places the window 20 pixels in from the bottom-right of the primary screen's work
            // area. With a 1920x1040 work area and a 400x500 form, Left is 1920-400-20 = 1500 and
            // Top is 1040-500-20 = 520. The 1200x800 rectangle is used when there is no primary
            // screen.
            var workArea = Screen.PrimaryScreen?.WorkingArea ?? new System.Drawing.Rectangle(0, 0, 1200, 800);
            _miniEForm.Left = workArea.Right - _miniEForm.Width - 20;
            _miniEForm.Top = workArea.Bottom - _miniEForm.Height - 20;
            _miniEForm.Show();
            _miniEForm.BringToFront();
            _miniEForm.Activate();
        }

        private void ShowSettings()
        {
            // A modeless form is disposed when it is closed, so a closed settings window must be
            // recreated before it can be shown again.
            if (_settingsForm.IsDisposed)
            {
                _settingsForm = new SettingsForm();
            }

            if (_settingsForm.Visible)
            {
                _settingsForm.Activate();
                return;
            }

            _settingsForm.Show();
            _settingsForm.BringToFront();
            _settingsForm.Activate();
        }

        private void RestoreLatest()
        {
            // The watcher is suspended before RestoreToClipboard runs, so the suspension is
            // already in effect when the latest item is written back.
            _watcher.SuspendFor(2000);
            _history.RestoreToClipboard(_history.GetLatest());
        }

        private void ExitApp()
        {
            // The watcher is disposed first so no capture arrives during shutdown. The icon is
            // hidden before it is disposed so it leaves the tray at once. ExitThread then ends the
            // Application.Run loop that Main started.
            _watcher.Dispose();
            _trayIcon.Visible = false;
            _trayIcon.Dispose();
            _miniEForm.Close();
            _settingsForm.Close();
            ExitThread();
        }
    }
}
