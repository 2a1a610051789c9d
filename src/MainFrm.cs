namespace RenleTia
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// The main window: share links, one a line, are resolved by VideoTools into the rows of the list,
    /// and the listed videos are downloaded.
    /// </summary>
    public partial class MainFrm : Form
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MainFrm()
        {
            InitializeComponent();
            // The cookie of COOKIE_START is kept in the cache, where each VideoTools reads it.
            string cookie = FullWebBrowserCookie.GetCookieInternal(new Uri(Apis.COOKIE_START), false);
            if (cookie != null)
            {
                MemoryCacheHelper.Add("cookie", cookie);
            }
        }

        /// <summary>
        /// 解析: the batch runs on a worker thread, since AddTaskToLvAction blocks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnParse_Click(object sender, EventArgs e)
        {
            btnParse.Enabled = false;
            lblState.Text = "解析中...";
            string[] lines = txtUrls.Lines;
            VideoTools videoTools = new VideoTools();
            videoTools.AddTaskToLv += (model, state) => Invoke((Action)(() => AddRow(model, state)));
            new Thread(() => videoTools.AddTaskToLvAction(lines)) { IsBackground = true }.Start();
        }

        /// <summary>
        /// One row a report, keeping its model; the final report (state true) ends the batch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddRow(VideoModel model, bool state)
        {
            if (state)
            {
                btnParse.Enabled = true;
                lblState.Text = "解析完成";
                return;
            }
            ListViewItem item = model == null
                ? new ListViewItem(new[] { "", "", "", "", "解析失败" })
                : new ListViewItem(new[] { model.Name, model.VideoFrom, model.VideoType, model.DownUrl, "" });
            item.Tag = model;
            lvVideos.Items.Add(item);
        }

        /// <summary>
        /// 下载: saves each resolved row's video to the Video folder beside the program, named after its
        /// title, on a worker thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnDown_Click(object sender, EventArgs e)
        {
            string dicPath = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "Video");
            Directory.CreateDirectory(dicPath);
            // Failed rows have no model and are passed over.
            List<ListViewItem> items = lvVideos.Items.Cast<ListViewItem>().Where(item => item.Tag != null).ToList();
            new Thread(() =>
            {
                foreach (ListViewItem item in items)
                {
                    VideoModel model = (VideoModel)item.Tag;
                    string state = "已下载";
                    try
                    {
                        using (WebClient client = new WebClient())
                        {
                            File.WriteAllBytes(Path.Combine(dicPath, model.Name + ".mp4"), client.DownloadData(model.DownUrl));
                        }
                    }
                    catch (Exception ex)
                    {
                        state = "下载失败";
                        LogHelper.WriteLog("下载视频:" + model.DownUrl + "#出错结果：" + ex.Message, "");
                    }
                    Invoke((Action)(() => item.SubItems[4].Text = state));
                }
            }) { IsBackground = true }.Start();
        }
    }
}
