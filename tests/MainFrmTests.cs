/*
 * Drives the real window: Parse shows a MainFrm, fills the text box, clicks 解析 and pumps messages
 * until the final report sets the state label, because rows arrive through Invoke from the worker
 * thread and appear only while messages run. The tests then read the list's columns and compare
 * saved files with a fresh download of each row's address.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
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

        /// <summary>Pumps the window's messages until read gives expected.</summary>
        static void WaitFor(Func<string> read, string expected)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // The wait gives up after 30 seconds, and the assert below then fails with the last
            // value read.
            while (read() != expected && watch.Elapsed < TimeSpan.FromSeconds(30))
            {
                // The test thread is the window's thread, so without DoEvents the worker's
                // blocking Invoke calls would never run.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.Equal(expected, read());
        }

        /// <summary>Shows a window, pastes links into it and presses 解析 until the batch ends.</summary>
        static MainFrm Parse(string links)
        {
            MainFrm frm = new MainFrm();
            frm.Show();
            // The controls are found by the Name each was given in InitializeComponent.
            frm.Controls["txtUrls"].Text = links;
            ((Button)frm.Controls["btnParse"]).PerformClick();
            WaitFor(() => frm.Controls["lblState"].Text, "解析完成");
            return frm;
        }

        [Fact]
        public void ParseListsARowPerLink()
        {
            using (MainFrm frm = Parse("https://v.douyin.com/x1/\r\nhttps://example.com/v/2\r\nhttps://www.ixigua.com/x3"))
            {
                ListView list = (ListView)frm.Controls["lvVideos"];
                string[] rows = list.Items.Cast<ListViewItem>().Select(item => item.SubItems[0].Text + "|" + item.SubItems[1].Text + "|" + item.SubItems[4].Text).ToArray();
                // The rows keep the links' order: column 0 is the title, 1 the source and 4 the
                // status, and the unrecognized middle link is a blank row marked 解析失败.
                Assert.Equal(new[] { "x1|抖音|", "||解析失败", "x3|头条视频|" }, rows);
                Assert.Equal("x1", ((VideoModel)list.Items[0].Tag).Name);
            }
        }

        [Fact]
        public void DownloadSavesEachResolvedVideo()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Video");
            // Old files are deleted so that the byte comparison below can only pass on files from
            // this run.
            Array.ForEach(new[] { "dl1", "dl2" }, name => File.Delete(Path.Combine(folder, name + ".mp4")));
            using (MainFrm frm = Parse("https://v.douyin.com/dl1\r\nhttps://example.com/v/0\r\nhttps://v.kuaishou.com/dl2"))
            {
                ListView list = (ListView)frm.Controls["lvVideos"];
                ((Button)frm.Controls["btnDown"]).PerformClick();
                // The failed row keeps 解析失败, because btnDown_Click skips rows without a model.
                WaitFor(() => string.Join("|", list.Items.Cast<ListViewItem>().Select(item => item.SubItems[4].Text)), "已下载|解析失败|已下载");
                foreach (VideoModel model in new[] { list.Items[0].Tag, list.Items[2].Tag })
                {
                    Assert.Equal(new WebClient().DownloadData(model.DownUrl), File.ReadAllBytes(Path.Combine(folder, model.Name + ".mp4")));
                }
            }
        }
    }
}
