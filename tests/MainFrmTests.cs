using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace RenleTia.Tests
{
    /// <summary>The window under Xvfb, against the parse stand-in.</summary>
    public class MainFrmTests
    {
        /// <summary>
        /// Under Mono, System.Web hides the settings from a runner's domain once it loads, so Apis reads them first.
        /// </summary>
        public MainFrmTests() => RuntimeHelpers.RunClassConstructor(typeof(Apis).TypeHandle);

        /// <summary>Pumps the window's messages until the label says text.</summary>
        static void WaitFor(Control label, string text)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (label.Text != text && watch.Elapsed < TimeSpan.FromSeconds(30))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.Equal(text, label.Text);
        }

        [Fact]
        public void ParseListsARowPerLink()
        {
            using (MainFrm frm = new MainFrm())
            {
                frm.Show();
                frm.Controls["txtUrls"].Text = "https://v.douyin.com/x1/\r\nhttps://example.com/v/2\r\nhttps://www.ixigua.com/x3";
                ((Button)frm.Controls["btnParse"]).PerformClick();
                WaitFor(frm.Controls["lblState"], "解析完成");
                ListView list = (ListView)frm.Controls["lvVideos"];
                string[] rows = list.Items.Cast<ListViewItem>().Select(item => item.SubItems[0].Text + "|" + item.SubItems[1].Text + "|" + item.SubItems[4].Text).ToArray();
                Assert.Equal(new[] { "x1|抖音|", "||解析失败", "x3|头条视频|" }, rows);
                Assert.Equal("x1", ((VideoModel)list.Items[0].Tag).Name);
            }
        }
    }
}
