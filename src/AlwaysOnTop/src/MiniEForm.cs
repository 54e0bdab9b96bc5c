using System.Windows.Forms;

namespace BringItBackSuite
{
    public class MiniEForm : Form
    {
        private readonly ListBox lstHistory;
        private ClipboardHistoryManager? _history;

        public MiniEForm()
        {
            Text = "Mini-E";
            TopMost = true;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            Width = 300;
            Height = 260;

            lstHistory = new ListBox
            {
                Dock = DockStyle.Fill,
                DisplayMember = nameof(ClipboardItem.Text)
            };
            lstHistory.DoubleClick += (_, _) => RestoreSelected();
            lstHistory.KeyDown += (_, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    RestoreSelected();
                }
            };

            Controls.Add(lstHistory);
        }

        public void SetHistoryManager(ClipboardHistoryManager history)
        {
            _history = history;
            _history.HistoryChanged += (_, _) => RefreshList();
            RefreshList();
        }

        private void RefreshList()
        {
            lstHistory.BeginUpdate();
            lstHistory.Items.Clear();
            lstHistory.Items.AddRange(_history!.GetItems().ToArray());
            lstHistory.EndUpdate();
        }

        private void RestoreSelected()
        {
            _history?.RestoreToClipboard(lstHistory.SelectedItem as ClipboardItem);
        }

        // The tray keeps one Mini-E and shows it again: the close box only hides it
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }

            base.OnFormClosing(e);
        }
    }
}
