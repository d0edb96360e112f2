/*
 * Checks what UpdateHelper.CheckUpdate reports against TestServer. A higher listed version gives
 * true, with the version, description and file entries parsed in document order. Each case of
 * NoNewVersionIsReported gives false, and the completed event is still raised.
 */
using System.Text;
using Xunit;

namespace PacketKeysGenerator.Tests
{
    public class UpdateHelperTests
    {
        [Fact]
        public void NewerVersionIsReportedWithItsFiles()
        {
            using (TestServer server = new TestServer()) {
                server.SetUpdateXml("1.2.0.0", server.AddFile("a.txt", Encoding.UTF8.GetBytes("aaa")), server.AddFile("b.txt", new byte[] { 1, 2 }));
                UpdateHelper helper = new UpdateHelper("1.0.0.0", 0);

                Assert.True(TestServer.CheckUpdate(helper));
                Assert.Equal("1.2.0.0", helper.LastVersion);
                Assert.Equal("修正了一些问题", helper.LastVersionDescription);
                Assert.Equal(2, helper.FileList.Count);
                // Index 1 is the second fragment passed to SetUpdateXml, so the list keeps
                // document order; Size 2 is the byte count AddFile served.
                UpdateFile file = (UpdateFile)helper.FileList[1];
                Assert.Equal("b.txt", file.FilePath);
                Assert.Equal(2, file.Size);
                Assert.Equal(TestServer.Url("files/b.txt"), file.DownloadUrl);
                // AddFile lists the real hash, 32 hex digits.
                Assert.Equal(32, file.MD5.Length);
            }
        }

        [Theory]
        [InlineData("1.0.0.0", "a.txt", true)]      // 版本相同
        [InlineData("1.2.0.0", "..\\x.txt", true)]  // 文件路径离开程序目录
        [InlineData("1.2.0.0", "/tmp/x.txt", true)] // 绝对路径
        [InlineData("1.2.0.0", "a.txt", false)]     // 没有服务器
        public void NoNewVersionIsReported(string lastVersion, string filePath, bool serverRunning)
        {
            using (TestServer server = new TestServer()) {
                server.SetUpdateXml(lastVersion, server.AddFile(filePath, new byte[] { 1 }));
                if (!serverRunning) {
                    // Disposed before the check, so the request for update.xml fails, and
                    // CheckUpdate must still complete with false.
                    server.Dispose();
                }

                Assert.False(TestServer.CheckUpdate(new UpdateHelper("1.0.0.0", 0)));
            }
        }
    }
}
