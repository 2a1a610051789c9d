/*
 * Exercises VideoTools against the local parse server, and Utils.HttpPost against an HttpListener
 * of its own. GetVideo is checked on three answer shapes and on two links that give null, while
 * AddTaskToLvAction is checked on a mixed batch whose reports are collected in order.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace RenleTia.Tests
{
    /// <summary>Runs against the parse stand-in that the README's test command starts.</summary>
    public class VideoToolsTests
    {
        /// <summary>
        /// Under Mono, System.Web hides the settings from a runner's domain once it loads, so Apis reads them first.
        /// </summary>
        public VideoToolsTests() => RuntimeHelpers.RunClassConstructor(typeof(Apis).TypeHandle);

        [Fact]
        public void ResolvesEachAnswerShape()
        {
            VideoTools tools = new VideoTools();
            VideoModel dy = tools.GetVideo("https://v.douyin.com/a%2Fb/");
            VideoModel tt = tools.GetVideo("https://m.toutiao.com/i123/");
            VideoModel hs = tools.GetVideo("https://share.huoshanzhibo.com/hotsoon/s/猫");
            // The escaped segment comes back as "ab", and 火山, whose answer lists several
            // addresses, is the one rated 普通画质.
            Assert.Equal(new[] { "ab", "抖音", "原始画质" }, new[] { dy.Name, dy.VideoFrom, dy.VideoType });
            Assert.Equal(new[] { "i123", "头条视频", "原始画质" }, new[] { tt.Name, tt.VideoFrom, tt.VideoType });
            Assert.Equal(new[] { "猫", "火山", "普通画质" }, new[] { hs.Name, hs.VideoFrom, hs.VideoType });
            // Every address points at the local server's video path with a numeric file name.
            Assert.All(new[] { dy, tt, hs }, model => Assert.Matches(@"^http://127\.0\.0\.1:8600/video/\d+\.mp4$", model.DownUrl));
        }

        [Fact]
        public void UnknownLinkAndRefusedAnswerGiveNull()
        {
            VideoTools tools = new VideoTools();
            // There are two ways to get null: a host that is not recognized, and a recognized one
            // whose answer has retCode 404, which also goes to the date-only log.
            Assert.Null(tools.GetVideo("https://example.com/v/1"));
            Assert.Null(tools.GetVideo("https://www.kuaishou.com/"));
            Assert.Contains("解析链接:https://www.kuaishou.com/#出错结果：{\"retCode\": 404", CoreTests.ReadLog(""));
        }

        [Fact]
        public void BatchReportsEachLinkThenEnds()
        {
            VideoTools tools = new VideoTools();
            List<string> reports = new List<string>();
            tools.AddTaskToLv += (model, state) => reports.Add(model == null ? "null " + state : model.Name);
            tools.AddTaskToLvAction(new[] { "https://weibo.com/tv/1", "说明文字", "https://www.kuaishou.com/", "http://www.meipai.com/media/2" });
            // Four lines give three reports before the closing null True. Only one failure report
            // falls between the two names, so of the text line and the refused link, one is
            // reported and the other gives nothing.
            Assert.Equal(new[] { "1", "null False", "2", "null True" }, reports);
        }

        [Fact]
        public void HttpPostSendsFormAndCookieAndReturnsErrorText()
        {
            HttpListener listener = new HttpListener();
            // It uses its own port, apart from the parse server's.
            listener.Prefixes.Add("http://127.0.0.1:8699/");
            listener.Start();
            Task<string> seen = Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                string request = context.Request.Headers["Cookie"] + "|" + new StreamReader(context.Request.InputStream).ReadToEnd();
                byte[] answer = Encoding.UTF8.GetBytes("答复");
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
                return request;
            });
            // The value is already escaped, and the expected body shows it is sent unchanged, with
            // the pairs joined by & in the dictionary's order.
            Dictionary<string, string> form = new Dictionary<string, string> { { "url", "a%2Fb" }, { "token", "1" } };
            Assert.Equal("答复", Utils.HttpPost("http://127.0.0.1:8699/", form, new HttpItem(), "sid=1"));
            Assert.Equal("sid=1|url=a%2Fb&token=1", seen.Result);
            listener.Stop();
            // Once the listener has stopped, the request fails, and HttpPost returns the exception
            // message instead of throwing.
            Assert.NotEmpty(Utils.HttpPost("http://127.0.0.1:8699/", form, new HttpItem(), null));
        }
    }
}
