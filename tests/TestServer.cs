using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PacketKeysGenerator.Tests
{
    // 测试自己起的更新服务器：在 App.config 的 UpdateXML 所指的 127.0.0.1 端口上提供 Files 里的内容
    public sealed class TestServer : IDisposable
    {
        public static readonly Uri UpdateXmlUri = new Uri(ConfigurationManager.AppSettings["UpdateXML"]);

        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        private readonly HttpListener m_Listener = new HttpListener();

        public TestServer()
        {
            // Url("") is the root prefix, so the listener receives every path on that port.
            m_Listener.Prefixes.Add(Url(""));
            m_Listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public static string Url(string path)
        {
            return "http://127.0.0.1:" + UpdateXmlUri.Port + "/" + path;
        }

        private void Serve()
        {
            try {
                while (true) {
                    // GetContext blocks until a request arrives; once Dispose closes the listener
                    // it throws, which ends the loop and the thread.
                    HttpListenerContext context = m_Listener.GetContext();
                    byte[] data;
                    // Keys are absolute paths such as "/files/a.txt"; any other path gets 404 with
                    // an empty body.
                    if (Files.TryGetValue(context.Request.Url.AbsolutePath, out data)) {
                        context.Response.ContentLength64 = data.Length;
                        context.Response.OutputStream.Write(data, 0, data.Length);
                    } else {
                        context.Response.StatusCode = 404;
                    }
                    context.Response.Close();
                }
            } catch (Exception) {
                // 监听已关闭
            }
        }

        // 在 update.xml 里登记一个文件并提供它；md5 为 null 时写真实的 MD5
        public string AddFile(string filePath, byte[] data, string md5 = null)
        {
            Files["/files/" + filePath] = data;
            using (MD5 hash = MD5.Create()) {
                // By default this is the real hash as 32 uppercase hex digits; passing a string
                // lets a test list a wrong fingerprint. Example: AddFile("b.txt", {1, 2}) serves
                // two bytes at /files/b.txt and returns a fragment with Size 2 and that URL.
                md5 = md5 ?? BitConverter.ToString(hash.ComputeHash(data)).Replace("-", "");
            }
            return "<File><FilePath>" + filePath + "</FilePath><Version>1</Version><Size>" + data.Length + "</Size>"
                + "<DownloadUrl>" + Url("files/" + filePath) + "</DownloadUrl><MD5>" + md5 + "</MD5></File>";
        }

        public void SetUpdateXml(string lastVersion, params string[] files)
        {
            // Stored under the UpdateXML path, where UpdateHelper looks for it; the fragments go
            // inside FilesInfo in the order given.
            Files[UpdateXmlUri.AbsolutePath] = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><UpdateConfig>"
                + "<LastVersion>" + lastVersion + "</LastVersion><LastDate>2026-12-13</LastDate>"
                + "<LastVersionDescription>修正了一些问题</LastVersionDescription>"
                + "<FilesInfo>" + string.Concat(files) + "</FilesInfo></UpdateConfig>");
        }

        public void Dispose()
        {
            m_Listener.Close();
        }

        // 用 UpdateHelper 检查更新，返回 CheckUpdateCompleted 给出的结果
        public static bool CheckUpdate(UpdateHelper helper)
        {
            bool? result = null;
            helper.CheckUpdateCompleted += (sender, bHasNewVersion) => result = bHasNewVersion;
            helper.CheckUpdate();
            // Waits up to 20 seconds without pumping messages; the handler records the result on
            // whatever thread raises the event.
            SpinWait.SpinUntil(() => result.HasValue, 20000);
            Assert.True(result.HasValue, "CheckUpdateCompleted was not raised");
            return result.Value;
        }
    }
}
