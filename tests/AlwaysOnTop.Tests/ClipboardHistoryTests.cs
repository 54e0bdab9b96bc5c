using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BringItBackSuite;
using Xunit;

namespace AlwaysOnTop.Tests
{
    public class ClipboardHistoryTests
    {
        [Fact]
        public void ClearLastSecondsKeepsOlderItems()
        {
            var history = new ClipboardHistoryManager();
            history.AddText("old");
            Thread.Sleep(1100);
            history.AddText("new");
            history.ClearLastSeconds(1);
            Assert.Equal(new[] { "old" }, history.GetItems().Select(i => i.Text));
            Assert.Equal("old", history.GetLatest()!.Text);
        }

        [Fact]
        public void WatcherSkipsChangesMadeWhileSuspended()
        {
            using var watcher = new ClipboardWatcher();
            var captured = new List<string>();
            watcher.TextCaptured += (_, text) => captured.Add(text);
            watcher.Start();
            watcher.SuspendFor(1000);
            Ui.Copy("during");
            Ui.Pump(500);
            Ui.Copy("after");
            Assert.Equal(new[] { "after" }, captured);
        }
    }
}
