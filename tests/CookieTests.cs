/*
 * Checks the cookie lookup end to end: before each test the constructor writes a two-entry cookie
 * store to the temp folder and points WININET_COOKIES at it. One test queries FullWebBrowserCookie
 * directly, and the other follows the value from MainFrm's constructor through the cache into
 * VideoTools.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using Xunit;

namespace RenleTia.Tests
{
    /// <summary>Reads cookies through stubs/libwininet.so, from a store file of the test's own.</summary>
    public class CookieTests
    {
        public CookieTests()
        {
            string store = Path.Combine(Path.GetTempPath(), "renletia-cookies.txt");
            File.WriteAllText(store, "http://127.0.0.1:8600/COOKIE_START\tsid=test\nhttp://other.example/\tx=1\n");
            Environment.SetEnvironmentVariable("WININET_COOKIES", store);
        }

        [Fact]
        public void GetCookieInternalReadsTheStore()
        {
            Assert.Equal("sid=test", FullWebBrowserCookie.GetCookieInternal(new Uri("http://127.0.0.1:8600/COOKIE_START?a=1"), false));
            Assert.Null(FullWebBrowserCookie.GetCookieInternal(new Uri("http://127.0.0.1:8600/"), false));
            // The query string is ignored when matching. With false, a stored host whose path has
            // no entry gives null; with true, an unknown host throws Win32Exception carrying
            // native code 259.
            Assert.Equal(259, Assert.Throws<Win32Exception>(() => FullWebBrowserCookie.GetCookieInternal(new Uri("http://none.example/"), true)).NativeErrorCode);
        }

        [Fact]
        public void MainFrmKeepsTheCookieForVideoTools()
        {
            // Clearing the entry first matters because MemoryCacheHelper.Add keeps an older value,
            // so _cookieStr can only come from this constructor's lookup.
            MemoryCacheHelper.Remove<string>("cookie");
            new MainFrm().Dispose();
            FieldInfo cookieStr = typeof(VideoTools).GetField("_cookieStr", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.Equal("sid=test", cookieStr.GetValue(new VideoTools()));
        }
    }
}
