using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace PacketKeysGenerator.Tests
{
    public class UpdateFormTests
    {
        /// <summary>
        /// The tests expect the update to write the listed files to these paths next to the test
        /// binary, under names no other file there uses.
        /// </summary>
        private static readonly string s_FileA = Path.Combine(Application.StartupPath, "PacketKeysGenerator.Tests.a.txt");
        private static readonly string s_FileB = Path.Combine(Application.StartupPath, "PacketKeysGenerator.Tests.b.txt");
        /// <summary>
        /// Downloads go into this folder, and it is expected to be gone after a successful update.
        /// </summary>
        private static readonly string s_UpdateDir = Path.Combine(Application.StartupPath, "Update");

        [Fact]
        public void MainFormOpensUpdateFormWhenANewerVersionIsThere()
        {
            using (TestServer server = new TestServer()) {
                // The listed version is far above the executable's, so the check started in
                // MainForm_Load reports a newer version.
                server.SetUpdateXml("99.0.0.0", server.AddFile("x.txt", new byte[] { 1 }));
                Ui.Run(() => {
                    MainForm main = new MainForm();
                    main.Show();
                    // Waits for visibility because the form is opened through BeginInvoke after
                    // the check finishes, some time after Show.
                    Ui.PumpUntil(() => Application.OpenForms["UpdateForm"] != null && Application.OpenForms["UpdateForm"].Visible);
                    Form updateForm = Application.OpenForms["UpdateForm"];
                    Assert.Equal("最新版本为：99.0.0.0 是否更新？", ((Control)Ui.Field(updateForm, "lbStatus")).Text);
                    Assert.Equal("修正了一些问题", ((Control)Ui.Field(updateForm, "txtLastVersionDescription")).Text);
                });
            }
        }

        // 让 UpdateHelper 读取服务器上的 update.xml，打开更新窗口，点“立即更新”，回答弹出的消息框，返回消息框的文字
        private static string ClickUpdate(TestServer server, bool stopServer, DialogResult answer, out UpdateForm form)
        {
            UpdateHelper helper = new UpdateHelper("1.0.0.0", 0);
            Assert.True(TestServer.CheckUpdate(helper));
            if (stopServer) {
                // Disposing after the check means update.xml has already been read but the
                // downloads fail.
                server.Dispose();
            }
            string message = null;
            UpdateForm updateForm = null;
            Ui.Run(() => {
                updateForm = new UpdateForm();
                updateForm.UpdateHelper = helper;
                updateForm.Show();
                ((ProgressBar)Ui.Field(updateForm, "pBar")).Value = 50;
                // Matches the caption of the form's message boxes; disposing the timer when the
                // wait ends keeps it from answering a later box.
                using (Ui.Answer(f => f.Text == "提示", f => {
                    message = Ui.MessageText(f);
                    f.DialogResult = answer;
                })) {
                    Button btnUpdate = (Button)Ui.Field(updateForm, "btnUpdate");
                    btnUpdate.PerformClick();
                    // Either a box was answered, or the button came back enabled with no box,
                    // which is how a failed download ends.
                    Ui.PumpUntil(() => message != null || btnUpdate.Enabled);
                }
            });
            form = updateForm;
            return message;
        }

        [Fact]
        public void UpdateReplacesTheFilesAndAsksToRestart()
        {
            File.WriteAllText(s_FileA, "old a");
            File.WriteAllText(s_FileB, "old b");
            try {
                using (TestServer server = new TestServer()) {
                    server.SetUpdateXml("1.1.0.0", server.AddFile(Path.GetFileName(s_FileA), Encoding.UTF8.GetBytes("new a")), server.AddFile(Path.GetFileName(s_FileB), Encoding.UTF8.GetBytes("new b")));
                    // Answering No to the restart question keeps the process running so the files
                    // can be checked.
                    string message = ClickUpdate(server, false, DialogResult.No, out _);

                    Assert.StartsWith("更新完毕", message);
                    Assert.Equal("new a", File.ReadAllText(s_FileA));
                    Assert.Equal("new b", File.ReadAllText(s_FileB));
                    // The replaced file's old content remains beside it with a .delete suffix.
                    Assert.Equal("old a", File.ReadAllText(s_FileA + ".delete"));
                    Assert.False(Directory.Exists(s_UpdateDir));
                }
            } finally {
                // File.Delete does not throw for missing files, so paths that were never created
                // are harmless here.
                foreach (string path in new[] { s_FileA, s_FileB, s_FileA + ".delete", s_FileB + ".delete" }) {
                    File.Delete(path);
                }
            }
        }

        [Fact]
        public void WrongMD5LeavesTheProgramFileAsItWas()
        {
            File.WriteAllText(s_FileA, "old a");
            try {
                using (TestServer server = new TestServer()) {
                    // The given fingerprint replaces the real one, so the check after download
                    // fails.
                    server.SetUpdateXml("1.1.0.0", server.AddFile(Path.GetFileName(s_FileA), Encoding.UTF8.GetBytes("new a"), "00000000000000000000000000000000"));
                    string message = ClickUpdate(server, false, DialogResult.OK, out _);

                    Assert.Contains("指纹不正确", message);
                    Assert.Equal("old a", File.ReadAllText(s_FileA));
                }
            } finally {
                File.Delete(s_FileA);
                // The Update folder is expected to remain after a failed update and is removed
                // here with its contents.
                Directory.Delete(s_UpdateDir, true);
            }
        }

        [Fact]
        public void ServerGoneCancelsTheDownload()
        {
            using (TestServer server = new TestServer()) {
                server.SetUpdateXml("1.1.0.0", server.AddFile("x.txt", new byte[] { 1 }));
                UpdateForm form;
                string message = ClickUpdate(server, true, DialogResult.OK, out form);

                // A lost server shows no message box; instead the form resets its status text and
                // progress bar.
                Assert.Null(message);
                Assert.Equal("--", ((Control)Ui.Field(form, "lbStatus")).Text);
                Assert.Equal(0, ((ProgressBar)Ui.Field(form, "pBar")).Value);
            }
        }
    }
}
