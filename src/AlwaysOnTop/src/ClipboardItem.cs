using System;

namespace BringItBackSuite
{
    public sealed class ClipboardItem
    {
        public ClipboardItem(string text)
        {
            Text = text;
        }

        public ClipboardItemType Type { get; } = ClipboardItemType.Text;
        public string Text { get; }
        public DateTime CapturedAt { get; } = DateTime.Now;
    }
}
