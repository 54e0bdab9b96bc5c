using System.Linq;
using System.Windows.Forms;
using BringItBackSuite;
using Xunit;

namespace AlwaysOnTop.Tests
{
    public class RegistrationTests
    {
        public RegistrationTests() => Ui.FreshProfile();

        [Fact]
        public void AboutShowsTheVersionAndOpensRegisterForm()
        {
            using var about = new appAboutForm();
            about.Show();
            Assert.Contains(about.Controls.Cast<Control>(), c => c.Text.Contains("Version 1.0.0"));
            Assert.Equal(new[] { "Register Mini-E" }, Ui.CloseDialogs(() => Ui.Click(about, "Register")));
        }

        [Fact]
        public void RegistersOnlyWithTheCodeGeneratedForTheName()
        {
            using var form = new RegisterForm();
            form.Show();
            var name = Ui.Field<TextBox>(form, "txtName");
            var key = Ui.Field<TextBox>(form, "txtKey");
            var status = Ui.Field<Label>(form, "lblStatus");
            Assert.Equal("Trustware Edition — Not Yet Registered", status.Text);

            Assert.Equal(new[] { "Generate Code" }, Ui.CloseDialogs(() => Ui.Click(form, "Generate")));
            Assert.Equal(new[] { "Register" }, Ui.CloseDialogs(() => Ui.Click(form, "Register")));
            Assert.Equal("", key.Text);

            name.Text = "Jane Doe";
            Ui.Click(form, "Generate");
            string code = key.Text;
            key.Text = code + "0";
            Ui.CloseDialogs(() => Ui.Click(form, "Register"));
            Assert.Equal("Invalid registration code.", status.Text);

            key.Text = code;
            Ui.CloseDialogs(() => Ui.Click(form, "Register"));
            Ui.Restart();
            using var reopened = new RegisterForm();
            Assert.Equal($"Registered to Jane Doe [{code}]", Ui.Field<Label>(reopened, "lblStatus").Text);
        }
    }
}
