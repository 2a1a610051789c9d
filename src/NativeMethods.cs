namespace RenleTia
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    internal static class NativeMethods
    {
        /// <summary>
        /// Reads the cookies of url from the WinINet cookie store; the error is kept for
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool InternetGetCookieEx(string url, string cookieName, StringBuilder cookieData, ref uint size, uint flags, IntPtr reserved);
    }
}
