/*
 * Thin wrappers over HttpWebRequest: one sends a GET and returns the raw response, the other reads
 * a response body as text in the charset named by its Content-Type.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace PacketKeysGenerator
{
    public static class HttpHelper
    {
        /// <summary>
        /// 发出 GET 请求并返回响应；timeout 为毫秒，userAgent 和 cookies 可为 null
        /// </summary>
        public static HttpWebResponse CreateGetHttpResponse(string url, int timeout, string userAgent, CookieCollection cookies)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            request.Timeout = timeout;
            if (!string.IsNullOrEmpty(userAgent)) {
                request.UserAgent = userAgent;
            }
            if (cookies != null) {
                request.CookieContainer = new CookieContainer();
                request.CookieContainer.Add(request.RequestUri, cookies);
            }
            // GetResponse throws WebException on a failed connection, a timeout or an error status
            // such as 404, so callers see an exception rather than an error response.
            return (HttpWebResponse)request.GetResponse();
        }

        /// <summary>
        /// 按响应的字符集（没有时用 UTF-8）读出响应内容
        /// </summary>
        public static string GetResponseString(HttpWebResponse response)
        {
            // 取 Content-Type 里的 charset，因为 CharacterSet 在没写 charset 时给出 ISO-8859-1
            string contentType = response.ContentType ?? "";
            int index = contentType.IndexOf("charset=", StringComparison.OrdinalIgnoreCase);
            Encoding encoding = Encoding.UTF8;
            if (index >= 0) {
                // Example: "text/xml; charset=\"utf-8\"; q=1" leaves "\"utf-8\"; q=1" after the 8
                // characters of "charset=", and the split and trim reduce it to "utf-8". An
                // unknown name makes GetEncoding throw.
                encoding = Encoding.GetEncoding(contentType.Substring(index + 8).Split(';')[0].Trim(' ', '"'));
            }
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), encoding)) {
                return reader.ReadToEnd();
            }
        }
    }
}
