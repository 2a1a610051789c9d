namespace RenleTia
{
    using System.Collections.Generic;

    /// <summary>
    /// 头条视频 answer: data.video.download holds the addresses.
    /// </summary>
    public class TTResult
    {
        public int retCode { get; set; }
        public TTData data { get; set; }
    }

    public class TTData
    {
        public string text { get; set; }
        public TTVideo video { get; set; }
    }

    public class TTVideo
    {
        public List<Video> download { get; set; }
    }

    public class Video
    {
        public string url { get; set; }
        public string buttonText { get; set; }
    }

    /// <summary>
    /// Answer of most platforms: data.video is the address.
    /// </summary>
    public class DyResult
    {
        public int retCode { get; set; }
        public DyData data { get; set; }
    }

    public class DyData
    {
        public string text { get; set; }
        public string video { get; set; }
    }

    /// <summary>
    /// 火山 answer: data.video is a list of addresses.
    /// </summary>
    public class HSResult
    {
        public int retCode { get; set; }
        public HSData data { get; set; }
    }

    public class HSData
    {
        public string text { get; set; }
        public List<string> video { get; set; }
    }
}
