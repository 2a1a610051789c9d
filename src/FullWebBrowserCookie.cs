/*
 * Reads the cookie string stored for a URI through the native InternetGetCookieEx call, in two
 * passes: first it asks only for the needed size, then it fills a buffer of that size. On success
 * it demands read or connect permission for the URI before returning the text. On failure it turns
 * the last Win32 error into an exception or a null result. UriToString builds the URL string that
 * both native calls and the permission check use.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace RenleTia
{
    public class FullWebBrowserCookie
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [System.Security.SecurityCritical]
        public static string GetCookieInternal(Uri uri, bool throwIfNoCookie)
        {
            uint cookieSize = 0;

            // 先检索cookie数据所需的大小，以字符为单位。
            string url = UriToString(uri);
            // The same flag value goes to both native calls, so the size reported by the first
            // call matches the data the second call returns.
            uint flags = 8192;
            if (NativeMethods.InternetGetCookieEx(
                url,
                null,
                null,
                ref cookieSize,
                flags,
                IntPtr.Zero)
                )
            {
                //为数字分配足够的缓冲区
                // null terminator.
                cookieSize++; 
                // The capacity is the reported size after the increment, so a reported 40 gives
                // room for 41 characters.
                System.Text.StringBuilder cookieData
                    = new System.Text.StringBuilder((int)cookieSize);

                if (NativeMethods.InternetGetCookieEx(
                    url,
                    null, 
                    cookieData,
                    ref cookieSize,
                    flags,
                    IntPtr.Zero))
                {
                    // 如果我们正确地获取了cookie，我们应该检查
                    // 要求/执行适当的许可。
                    DemandWebPermission(uri);
                    return cookieData.ToString();
                }
            }

            int hr = Marshal.GetLastWin32Error();
            // Error 259 is tolerated only when throwIfNoCookie is false, and then the method
            // returns null; any other code, or any code when throwIfNoCookie is true, raises a
            // Win32Exception.
            if (throwIfNoCookie || (hr != 259))
            {
                throw new Win32Exception(hr);
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DemandWebPermission(Uri uri)
        {
            // 我们试着提出适当的要求。
            string url = UriToString(uri);
            // File URIs get a read demand on their local path; every other scheme gets a connect
            // demand on the serialized URL.
            if (uri.IsFile)
            {
                string filename = uri.LocalPath;
                new System.Security.Permissions.FileIOPermission(
                    System.Security.Permissions.FileIOPermissionAccess.Read,
                    filename).Demand();
            }
            else
            {
                new WebPermission(NetworkAccess.Connect, url).Demand();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string UriToString(Uri uri)
        {
            if (uri == null)
            {
                throw new ArgumentNullException("uri");
            }
            // A null uri has already thrown by this point. Relative URIs have no AbsoluteUri
            // component, so they fall back to the serialization form.
            UriComponents components = (uri.IsAbsoluteUri ?
                UriComponents.AbsoluteUri : UriComponents.SerializationInfoString);

            return uri.GetComponents(components, UriFormat.SafeUnescaped);
        }
    }
}
