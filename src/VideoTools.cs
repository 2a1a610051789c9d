/*
 * Turns video page links into downloadable video entries. Each link is matched to a platform by
 * substrings of its URL, then posted with a signed token and the cached cookie to that platform's
 * parse API. The JSON reply is decoded into a VideoModel with a file-safe name. AddTaskToLvAction
 * runs this for a batch of lines and raises AddTaskToLv once per http or https line, plus a final
 * time with a null model and true to mark the end. The cookie is read from the cache at
 * construction, so a cookie cached later is not seen by an existing instance.
 */
namespace RenleTia
{
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization.Json;
    using System.Text;
    using System.Threading;
    using System.Web;

    public class VideoTools
    {
        private string _cookieStr;
        private HttpItem httpItem;

        /// <summary>
        /// Subscribers receive each parsed model with false, then one last call with null and true;
        /// the event is raised without a null check, so a handler must be attached before
        /// AddTaskToLvAction runs.
        /// </summary>
        public event AddListTask AddTaskToLv;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VideoTools()
        {
            // A missing or non-string cache entry leaves the cookie null.
            _cookieStr = MemoryCacheHelper.Get<string>("cookie");
            httpItem = new HttpItem();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VideoModel GetVideo(string url)
        {
            string videoFrom = this.GetVideoFrom(url);
            // An unrecognised host gives an empty platform name, and the link is dropped before
            // any request is sent.
            if (videoFrom == "")
            {
                return null;
            }
            System.Collections.Generic.IDictionary<string, string> postParams = new System.Collections.Generic.Dictionary<string, string>();
            // The URL is encoded for the url parameter, while the sign below is computed over the
            // raw, unencoded URL.
            postParams.Add("url", System.Web.HttpUtility.UrlEncode(url));
            string token = "1724069027";
            postParams.Add("token", token);
            CRC32Cls c32c = new CRC32Cls();
            // The value sent as sign is GetCRC32Str over the URL and the token joined with
            // "--token--", so changing either the URL or the token changes the sign that is
            // posted.
            ulong crc32 = c32c.GetCRC32Str(url + "--token--" + token);
            postParams.Add("sign", crc32.ToString());
            string api = "";
            // Platforms are compared by their enum names as strings, so GetVideoFrom, this chain
            // and GetVideoModel must stay in step; a platform missing from this chain leaves api
            // empty and the method returns null.
            if (videoFrom == VideoFrom.头条视频.ToString())
            {
                api = Apis.XG_TT;
            }
            else if (videoFrom == VideoFrom.抖音.ToString())
            {
                api = Apis.DY_URL;
            }
            else if (videoFrom == VideoFrom.微博.ToString())
            {
                api = Apis.WB_URL;
            }
            else if (videoFrom == VideoFrom.快手.ToString())
            {
                api = Apis.KS_URL;
            }
            else if (videoFrom == VideoFrom.微视.ToString())
            {
                api = Apis.WS_URL;
            }
            else if (videoFrom == VideoFrom.火山.ToString())
            {
                api = Apis.HS_URL;
            }
            else if (videoFrom == VideoFrom.映客.ToString())
            {
                api = Apis.YK_URL;
            }
            else if (videoFrom == VideoFrom.陌陌.ToString())
            {
                api = Apis.MM_URL;
            }
            else if (videoFrom == VideoFrom.小影.ToString())
            {
                api = Apis.XX_URL;
            }
            else if (videoFrom == VideoFrom.美拍.ToString())
            {
                api = Apis.MP_URL;
            }
            if (api == "")
            {
                return null;
            }
            string resultData = Utils.HttpPost(api, postParams, httpItem, _cookieStr);
            VideoModel videoModel = this.GetVideoModel(videoFrom, resultData, url);
            // A blank name is replaced with a GUID-based one, so every returned model has a usable
            // file name.
            if (videoModel != null && string.IsNullOrWhiteSpace(videoModel.Name))
            {
                videoModel.Name = "视频--" + System.Guid.NewGuid().ToString();
            }
            // Every character that Path disallows in file names is stripped out, so "a/b:c"
            // becomes "abc".
            if (videoModel != null && videoModel.Name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
            {
                char[] charArray = System.IO.Path.GetInvalidFileNameChars();
                foreach (char c in charArray)
                {
                    videoModel.Name = videoModel.Name.Replace(c.ToString(), "");
                }
            }
            return videoModel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private VideoModel GetVideoModel(string videoFrom, string result, string url)
        {           
            try
            {
                // Three reply shapes are decoded: one for 头条视频, one shared by eight platforms, and
                // one for 火山; any other platform name returns null.
                if (videoFrom == VideoFrom.头条视频.ToString())
                {
                    TTResult resultJson;
                    using (MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(result)))
                    {
                        resultJson = (TTResult)new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(TTResult)).ReadObject(ms);
                    }
                    if (resultJson.retCode == 200)
                    {
                        VideoModel model = new VideoModel();
                        // The first download entry is used, and its buttonText becomes the quality
                        // label.
                        Video video = resultJson.data.video.download[0];
                        model.Name = resultJson.data.text;
                        model.DownUrl = video.url;
                        model.VideoType = video.buttonText;
                        model.VideoFrom = videoFrom;
                        return model;
                    }
                    LogHelper.WriteLog("解析链接:" + url + "#出错结果：" + result, "");
                    return null;
                }
                else if (videoFrom == VideoFrom.抖音.ToString() || videoFrom == VideoFrom.微博.ToString() || videoFrom == VideoFrom.快手.ToString() || videoFrom == VideoFrom.微视.ToString() || videoFrom == VideoFrom.美拍.ToString() || videoFrom == VideoFrom.映客.ToString() || videoFrom == VideoFrom.小影.ToString() || videoFrom == VideoFrom.陌陌.ToString())
                {
                    DyResult resultJson;
                    using (MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(result)))
                    {
                        resultJson = (DyResult)new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(DyResult)).ReadObject(ms);
                    }
                    // Any retCode other than 200 is logged together with the link and the raw
                    // reply, and the method yields null.
                    if (resultJson.retCode == 200)
                    {
                        VideoModel model = new VideoModel()
                        {
                            Name = resultJson.data.text,
                            DownUrl = resultJson.data.video,
                            VideoType = VideoType.原始画质.ToString(),
                            VideoFrom = videoFrom
                        };
                        return model;
                    }
                    LogHelper.WriteLog("解析链接:" + url + "#出错结果：" + result, "");
                    return null;
                }
                else if (videoFrom == VideoFrom.火山.ToString())
                {
                    HSResult resultJson;
                    using (MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(result)))
                    {
                        resultJson = (HSResult)new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(HSResult)).ReadObject(ms);
                    }
                    if (resultJson.retCode == 200)
                    {
                        VideoModel model = new VideoModel()
                        {
                            Name = resultJson.data.text,
                            DownUrl = resultJson.data.video[0],
                            VideoType = VideoType.普通画质.ToString(),
                            VideoFrom = videoFrom
                        };
                        return model;
                    }
                    LogHelper.WriteLog("解析链接:" + url + "#出错结果：" + result, "");
                    return null;
                }
                return null;
            }
            catch (Exception)
            {
                // Any decoding or access failure, such as malformed JSON or a missing data field,
                // is logged the same way as a bad retCode and gives null instead of throwing.
                LogHelper.WriteLog("解析链接:" + url + "#出错结果：" + result, "");
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddTaskToLvAction(string[] allLines)
        {
            foreach (string url in allLines) {
                if (url.StartsWith("http://") || url.StartsWith("https://"))
                { 
                    VideoModel model = this.GetVideo(url);
                    AddTaskToLv(model, false);
                    // A half-second pause follows each request and blocks the calling thread, so
                    // 100 links take at least 50 seconds.
                    Thread.Sleep(500);
                }
            }
            AddTaskToLv(null, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetVideoFrom(string url)
        {
            // Checks run top to bottom and the first case-sensitive substring match wins, so a URL
            // that contains both "toutiao" and "douyin" counts as 头条视频.
            if (url.IndexOf("m.365yg") > -1 ||  url.IndexOf("ixigua") > -1 || url.IndexOf("toutiao") > -1 || url.IndexOf("365yg") > -1 || url.IndexOf("toutiaocdn") > -1)
            {
                return VideoFrom.头条视频.ToString();
            }
            else if (url.IndexOf("douyin") > -1)
            {
                return VideoFrom.抖音.ToString();
            }
            else if (url.IndexOf("weibo") > -1 || url.IndexOf("sinaimg") > -1 || url.IndexOf("miaopai") > -1 || url.IndexOf("zuiying") > -1 || url.IndexOf("yizhibo") > -1 || url.IndexOf("vzan") > -1 || url.IndexOf("ixiaopu") > -1)
            {
                return VideoFrom.微博.ToString();
            }
            else if (url.IndexOf("kuaishou") > -1)
            {
                return VideoFrom.快手.ToString();
            }
            else if (url.IndexOf("weishi") > -1)
            {
                return VideoFrom.微视.ToString();
            }
            else if (url.IndexOf("huoshanzhibo") > -1)
            {
                return VideoFrom.火山.ToString();
            }
            else if (url.IndexOf("meipai") > -1)
            {
                return VideoFrom.美拍.ToString();
            }
            else if (url.IndexOf("inke") > -1)
            {
                return VideoFrom.映客.ToString();
            }
            else if (url.IndexOf("momo") > -1)
            {
                return VideoFrom.陌陌.ToString();
            }
            else if (url.IndexOf("miaopai") > -1)
            {
                return VideoFrom.小影.ToString();
            }
            return "";
        }
        /// <summary>
        /// Signature for AddTaskToLv: a model, or null, plus a flag that is true only for the
        /// closing call.
        /// </summary>
        public delegate void AddListTask(VideoModel model, bool state);
    }
}
