using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BringItBackSuite
{
    // Polls the clipboard so it works under Mono as well as on Windows
    public sealed class ClipboardWatcher : IDisposable
    {
        private readonly Timer _timer = new Timer { Interval = 500 };
        private string? _lastText;
        private DateTime _suspendedUntil = DateTime.MinValue;

        public event EventHandler<string>? TextCaptured;

        public ClipboardWatcher()
        {
            _timer.Tick += (_, _) => Poll();
        }

        public void Start()
        {
            _lastText = ReadText();
            _timer.Start();
        }

        public void SuspendFor(int milliseconds)
        {
            _suspendedUntil = DateTime.Now.AddMilliseconds(milliseconds);
        }

        private void Poll()
        {
            string? text = ReadText();
            if (text == null || text == _lastText)
            {
                return;
            }

            _lastText = text;
            if (DateTime.Now >= _suspendedUntil)
            {
                TextCaptured?.Invoke(this, text);
            }
        }

        private static string? ReadText()
        {
            try
            {
                return Clipboard.ContainsText() ? Clipboard.GetText() : null;
            }
            catch (ExternalException)
            {
                // Another program holds the clipboard open: try again on the next poll
                return null;
            }
        }

        public void Dispose()
        {
            _timer.Stop();
            _timer.Dispose();
        }
    }
}
