namespace RenleTia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// The main window: share links, one a line, are resolved by VideoTools into the rows of the list.
    /// </summary>
    public partial class MainFrm : Form
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MainFrm()
        {
            InitializeComponent();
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
    }
}
