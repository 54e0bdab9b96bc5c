using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BringItBackSuite
{
    public sealed class ClipboardHistoryManager
    {
        // Newest first
        private readonly List<ClipboardItem> _items = new List<ClipboardItem>();

        public int MaxItems { get; set; } = 20;
        public bool DeduplicateText { get; set; } = true;

        public event EventHandler? HistoryChanged;

        public void AddText(string text)
        {
            if (DeduplicateText)
            {
                _items.RemoveAll(item => item.Text == text);
            }

            _items.Insert(0, new ClipboardItem(text));

            if (_items.Count > MaxItems)
            {
                _items.RemoveRange(MaxItems, _items.Count - MaxItems);
            }

            HistoryChanged?.Invoke(this, EventArgs.Empty);
        }

        public List<ClipboardItem> GetItems() => new List<ClipboardItem>(_items);

        public ClipboardItem? GetLatest() => _items.Count > 0 ? _items[0] : null;

        public void ClearLastSeconds(int seconds) => ClearSince(DateTime.Now.AddSeconds(-seconds));

        public void ClearLastMinutes(int minutes) => ClearSince(DateTime.Now.AddMinutes(-minutes));

        public void ClearAll() => ClearSince(DateTime.MinValue);

        private void ClearSince(DateTime since)
        {
            _items.RemoveAll(item => item.CapturedAt >= since);
            HistoryChanged?.Invoke(this, EventArgs.Empty);
        }

        public void RestoreToClipboard(ClipboardItem? item)
        {
            if (item == null)
            {
                return;
            }

            // SetDataObject rather than SetText: under Mono, SetText breaks reading what other programs copy later
            Clipboard.SetDataObject(item.Text, true);
        }
    }
}
