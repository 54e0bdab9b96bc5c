/*
 * Builds a small settings window in code. Each control starts from the current AppSettings value
 * and writes changes back through its own event handler. InitializeComponent sets the base form
 * properties first. ConfigureUi then replaces the title, size and controls. LoadFormIcon sets the
 * window icon from an assets folder beside the executable and reports any problem in a message
 * box. The window stays open after the icon fails to load.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace BringItBackSuite
{
    public class SettingsForm : Form
    {
        private IContainer? components = null;

        public SettingsForm()
        {
            // The order matters: ConfigureUi overrides the Text and size that InitializeComponent
            // sets, and LoadFormIcon runs last so the icon is applied to the finished form.
            InitializeComponent();
            ConfigureUi();
            LoadFormIcon();
        }

        private void ConfigureUi()
        {
            Text = "BringItBack Settings";
            StartPosition = FormStartPosition.CenterScreen;
            Width = 520;
            Height = 340;

            // Clears the form's control collection so that the form holds only the controls added
            // at the end of ConfigureUi.
            Controls.Clear();

            Label lblTitle = new Label
            {
                AutoSize = true,
                Left = 20,
                Top = 20,
                Text = "BringItBack Suite Settings"
            };

            CheckBox chkStartWithWindows = new CheckBox
            {
                Left = 20,
                Top = 60,
                Width = 260,
                Text = "Start with Windows",
                Checked = AppSettings.StartWithWindows
            };

            CheckBox chkDeduplicate = new CheckBox
            {
                Left = 20,
                Top = 90,
                Width = 260,
                Text = "Deduplicate identical text",
                Checked = AppSettings.DeduplicateText
            };

            Label lblMaxItems = new Label
            {
                Left = 20,
                Top = 130,
                Width = 140,
                Text = "Max history size:"
            };

            // AppSettings.MaxItems must already be between 5 and 200 here. The initializer assigns
            // Minimum and Maximum before Value, and NumericUpDown throws
            // ArgumentOutOfRangeException for a Value outside that range.
            NumericUpDown numMaxItems = new NumericUpDown
            {
                Left = 170,
                Top = 126,
                Width = 90,
                Minimum = 5,
                Maximum = 200,
                Value = AppSettings.MaxItems
            };

            // The window has only Close: each change is saved at once
            chkStartWithWindows.CheckedChanged += (_, _) => AppSettings.StartWithWindows = chkStartWithWindows.Checked;
            chkDeduplicate.CheckedChanged += (_, _) =>
            {
                // The new checkbox state is stored and saved straight away.
                AppSettings.DeduplicateText = chkDeduplicate.Checked;
                AppSettings.Save();
            };
            numMaxItems.ValueChanged += (_, _) =>
            {
                // The decimal value is cast to int; with the default of zero decimal places it is
                // always a whole number from 5 to 200.
                AppSettings.MaxItems = (int)numMaxItems.Value;
                AppSettings.Save();
            };

            Button btnClose = new Button
            {
                Left = 20,
                Top = 180,
                Width = 120,
                Height = 32,
                Text = "Close"
            };
            btnClose.Click += (_, _) => Close();

            Controls.Add(lblTitle);
            Controls.Add(chkStartWithWindows);
            Controls.Add(chkDeduplicate);
            Controls.Add(lblMaxItems);
            Controls.Add(numMaxItems);
            Controls.Add(btnClose);
        }

        private void LoadFormIcon()
        {
            // Resolved against the executable's folder, so the icon must ship in an assets
            // subfolder next to the program.
            string iconPath = Path.Combine(Application.StartupPath, "assets", "echo_e.ico");

            try
            {
                // A missing file is reported, and the form keeps its default icon.
                if (!File.Exists(iconPath))
                {
                    MessageBox.Show("Icon file not found:\r\n" + iconPath);
                    return;
                }

                using var icon = new Icon(iconPath);
                // Cloned because the using declaration disposes the loaded icon when the method
                // returns, while the form needs its own copy.
                Icon = (Icon)icon.Clone();
            }
            catch (Exception ex)
            {
                // Any load failure, such as a file that is not a valid icon, is shown as a
                // message, and the form still opens.
                MessageBox.Show("Failed to load icon:\r\n" + ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // SettingsForm
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(520, 340);
            Name = "SettingsForm";
            Text = "SettingsForm";
            ResumeLayout(false);
        }
    }
}
