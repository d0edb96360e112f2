/*
 * Opens the main window on the shared UI thread and clicks About twice, answering each modal box
 * from a timer: first by reading the name label and pressing Escape, then by using the close
 * button. Finally, with no test server listening, it waits for the startup update check and
 * expects false and no update window.
 */
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PacketKeysGenerator.Tests
{
    public class AboutFormTests
    {
        [Fact]
        public void AboutOpensFromMainFormWithNameAndVersionAndCloses()
        {
            string version = FileVersionInfo.GetVersionInfo(Application.ExecutablePath).FileVersion;
            Ui.Run(() => {
                MainForm main = new MainForm();
                main.Show();
                Button btnAbout = (Button)Ui.Field(main, "btnAbout");
                bool? hasNewVersion = null;
                ((UpdateHelper)Ui.Field(main, "m_UpdateHelper")).CheckUpdateCompleted += (sender, bHasNewVersion) => hasNewVersion = bHasNewVersion;

                // Escape 关闭
                string name = null;
                bool centred = false;
                // Registered before the click because ShowDialog blocks until the box closes,
                // while the timer ticks inside its modal loop. Matching on "Ver." waits until the
                // label has been filled in. Centring uses integer division: a 300-pixel form and a
                // 101-pixel label need Left 99.
                Ui.Answer(f => f is AboutForm && ((Label)Ui.Field(f, "lbName")).Text.Contains("Ver."), f => {
                    Label lbName = (Label)Ui.Field(f, "lbName");
                    name = lbName.Text;
                    centred = lbName.Left == (f.Width - lbName.Width) / 2;
                    // The protected OnKeyUp is invoked through reflection to deliver an Escape key
                    // release to the form.
                    typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { new KeyEventArgs(Keys.Escape) });
                });
                btnAbout.PerformClick();
                Assert.StartsWith("dorvifen", name);
                Assert.EndsWith("Ver." + version, name);
                Assert.True(centred);

                // 关闭按钮
                bool closed = false;
                Ui.Answer(f => f is AboutForm, f => {
                    ((Button)Ui.Field(f, "btnClose")).PerformClick();
                    closed = true;
                });
                btnAbout.PerformClick();
                Assert.True(closed);

                // 没有更新服务器时启动检查不打开更新窗口
                Ui.PumpUntil(() => hasNewVersion.HasValue);
                Assert.False(hasNewVersion.Value);
                Assert.Null(Application.OpenForms["UpdateForm"]);
            });
        }
    }
}
