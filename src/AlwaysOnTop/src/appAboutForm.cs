using System;
using System.Windows.Forms;

namespace BringItBackSuite
{
    public class appAboutForm : Form
    {
        public appAboutForm()
        {
            Text = "About BringItBack Suite";
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Width = 380;
            Height = 200;

            Label lblAbout = new Label
            {
                Left = 20,
                Top = 20,
                Width = 330,
                Height = 60,
                Text = "BringItBack Suite with Mini-E" + Environment.NewLine +
                       "Version " + typeof(appAboutForm).Assembly.GetName().Version
            };

            Button btnRegister = new Button
            {
                Text = "Register",
                Left = 20,
                Top = 100,
                Width = 100,
                Height = 30
            };
            btnRegister.Click += (_, _) =>
            {
                using var register = new RegisterForm();
                register.ShowDialog(this);
            };

            Button btnClose = new Button
            {
                Text = "Close",
                Left = 130,
                Top = 100,
                Width = 100,
                Height = 30
            };
            btnClose.Click += (_, _) => Close();

            Controls.Add(lblAbout);
            Controls.Add(btnRegister);
            Controls.Add(btnClose);
        }
    }
}
