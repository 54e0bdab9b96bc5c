#nullable enable
using System.Windows.Forms;

namespace BringItBackSuite
{
    static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.SetHighDpiMode(HighDpiMode.SystemAware);
        }
    }

    public enum ClipboardItemType
    {
        Text,
        Image,
        Files
    }
}
