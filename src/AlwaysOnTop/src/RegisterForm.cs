/*
 * Shows a fixed-size dialog where the user types a name and a registration code, checks the pair
 * with LicenseHelper.ValidateKey, and stores it in AppSettings only when it passes. When the
 * dialog opens, both boxes are filled from the stored settings and the status line says whether
 * that stored pair validates. Generate asks LicenseHelper for a code for the typed name and only
 * places it in the code box. Nothing is stored until Register is clicked, and Close leaves the
 * settings as they were.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BringItBackSuite
{
    public class RegisterForm : Form
    {
        /// <summary>
        /// Every control field is declared with null! and assigned in BuildUi, which the
        /// constructor runs before anything else, so no handler or loader sees them unset.
        /// </summary>
        private Label lblTitle = null!;
        private Label lblMessage = null!;
        private Label lblName = null!;
        private Label lblKey = null!;
        private TextBox txtName = null!;
        private TextBox txtKey = null!;
        private Button btnGenerate = null!;
        private Button btnValidateSave = null!;
        private Button btnClose = null!;
        private Label lblStatus = null!;

        public RegisterForm()
        {
            // BuildUi must run first: LoadCurrentRegistration writes into txtName, txtKey and
            // lblStatus, which are still null until BuildUi creates them, so swapping the two
            // calls throws NullReferenceException.
            BuildUi();
            LoadCurrentRegistration();
        }

        private void BuildUi()
        {
            Text = "Register Mini-E";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Width = 560;
            Height = 360;
            BackColor = Color.WhiteSmoke;

            // Clears the form's control collection so that the form holds only the controls added
            // at the end of this method.
            Controls.Clear();

            lblTitle = new Label
            {
                Text = "Register Your Copy",
                Left = 20,
                Top = 20,
                Width = 500,
                Font = new Font("Segoe UI", 12, FontStyle.Bold)
            };

            lblMessage = new Label
            {
                Left = 20,
                Top = 55,
                Width = 500,
                Height = 50,
                Font = new Font("Segoe UI", 9),
                ForeColor = Color.Black,
                Text =
                    "Mini-E is trustware." + Environment.NewLine +
                    "If you find it useful, please support the creators by registering your copy."
            };

            lblName = new Label
            {
                Text = "Name",
                Left = 20,
                Top = 125,
                Width = 120
            };

            txtName = new TextBox
            {
                Left = 150,
                Top = 121,
                Width = 350
            };

            lblKey = new Label
            {
                Text = "Registration Code",
                Left = 20,
                Top = 165,
                Width = 120
            };

            txtKey = new TextBox
            {
                Left = 150,
                Top = 161,
                Width = 350
            };

            btnGenerate = new Button
            {
                Text = "Generate",
                Left = 150,
                Top = 210,
                Width = 100,
                Height = 30
            };
            btnGenerate.Click += BtnGenerate_Click;

            btnValidateSave = new Button
            {
                Text = "Register",
                Left = 260,
                Top = 210,
                Width = 100,
                Height = 30
            };
            btnValidateSave.Click += BtnValidateSave_Click;

            btnClose = new Button
            {
                Text = "Close",
                Left = 370,
                Top = 210,
                Width = 100,
                Height = 30
            };
            // The discards ignore sender and event args; closing the dialog saves nothing.
            btnClose.Click += (_, _) => Close();

            lblStatus = new Label
            {
                Left = 20,
                Top = 260,
                Width = 500,
                Height = 45,
                ForeColor = Color.SteelBlue,
                Font = new Font("Segoe UI", 9)
            };

            Controls.Add(lblTitle);
            Controls.Add(lblMessage);
            Controls.Add(lblName);
            Controls.Add(txtName);
            Controls.Add(lblKey);
            Controls.Add(txtKey);
            Controls.Add(btnGenerate);
            Controls.Add(btnValidateSave);
            Controls.Add(btnClose);
            Controls.Add(lblStatus);
        }

        private void LoadCurrentRegistration()
        {
            // The stored values are shown even when they fail validation, so the user can correct
            // the pair and register again.
            txtName.Text = AppSettings.RegisteredName;
            txtKey.Text = AppSettings.LicenseKey;

            // Validates the stored settings rather than the text boxes; the boxes hold the same
            // values at this point but are not trimmed or edited yet.
            if (LicenseHelper.ValidateKey(AppSettings.RegisteredName, AppSettings.LicenseKey))
            {
                lblStatus.Text = $"Registered to {AppSettings.RegisteredName} [{AppSettings.LicenseKey}]";
            }
            else
            {
                lblStatus.Text = "Trustware Edition — Not Yet Registered";
            }
        }

        private void BtnGenerate_Click(object? sender, EventArgs e)
        {
            // Trimmed so that surrounding spaces do not change the generated code, for example "
            // Ann " becomes "Ann"; Register trims the same way, so a generated code is checked
            // against the same name it was made from.
            var name = txtName.Text.Trim();

            // A blank or whitespace-only name leaves the code box unchanged and moves focus back
            // to the name box.
            if (string.IsNullOrWhiteSpace(name))
            {
                MessageBox.Show("Please enter a name first.", "Generate Code",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtName.Focus();
                return;
            }

            // The code is only written into the box and the status line; AppSettings is untouched
            // until Register is clicked.
            var key = LicenseHelper.GenerateKey(name);
            txtKey.Text = key;
            lblStatus.Text = "Code generated. Click Register to save it.";
        }

        private void BtnValidateSave_Click(object? sender, EventArgs e)
        {
            var name = txtName.Text.Trim();
            // Both inputs are trimmed, so a code pasted with trailing spaces or a newline still
            // validates.
            var key = txtKey.Text.Trim();

            // If either box is empty after trimming, nothing is validated and the stored
            // registration stays as it was.
            if (string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(key))
            {
                MessageBox.Show("Please enter both name and registration code.", "Register",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            bool valid = LicenseHelper.ValidateKey(name, key);
            if (valid)
            {
                // Both properties are set before Save is called, and the status line shows the
                // same trimmed name and code that were stored.
                AppSettings.RegisteredName = name;
                AppSettings.LicenseKey = key;
                AppSettings.Save();
                lblStatus.Text = $"Registered to {name} [{key}]";

                MessageBox.Show(
                    "Thank you for supporting Mini-E.\r\nYour copy has been registered successfully.",
                    "Register",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            else
            {
                // On a mismatch the stored registration is left unchanged; only the status line
                // and the error box report the failure.
                lblStatus.Text = "Invalid registration code.";
                MessageBox.Show(
                    "That registration code does not match the name entered.",
                    "Register",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
    }
}
