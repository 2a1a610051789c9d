namespace RenleTia
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Runtime.CompilerServices;
    using System.Text;

    /// <summary>
    /// How Utils sends a request: the body's content type, the timeout and the text encoding.
    /// </summary>
    public class HttpItem
    {
        public string ContentType = "application/x-www-form-urlencoded";
        public int Timeout = 30000;
        public Encoding Encoding = Encoding.UTF8;
    }

    public static class Utils
    {
        /// <summary>
        /// Posts postParams as a form body, joined as they are, with the cookie when there is one,
        /// and returns the answer's text. A failed request returns its error text instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string HttpPost(string url, IDictionary<string, string> postParams, HttpItem item, string cookie)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = item.ContentType;
                request.Timeout = item.Timeout;
                if (!string.IsNullOrEmpty(cookie))
                {
                    request.Headers[HttpRequestHeader.Cookie] = cookie;
                }
                byte[] body = item.Encoding.GetBytes(string.Join("&", postParams.Select(p => p.Key + "=" + p.Value)));
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), item.Encoding))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
