namespace RenleTia
{
    /// <summary>
    /// One resolved video: its title, download address, quality and platform.
    /// </summary>
    public class VideoModel
    {
        public string Name { get; set; }
        public string DownUrl { get; set; }
        public string VideoType { get; set; }
        public string VideoFrom { get; set; }
    }

    /// <summary>
    /// 视频来源
    /// </summary>
    public enum VideoFrom
    {
        头条视频, 抖音, 微博, 快手, 微视, 火山, 映客, 陌陌, 小影, 美拍
    }

    /// <summary>
    /// 视频画质
    /// </summary>
    public enum VideoType
    {
        原始画质, 普通画质
    }
}
