/*
 * On Load, the main window starts an update check using the executable's file version. When the
 * check reports a newer version, it opens the update window owned by this form and hands it the
 * same UpdateHelper and a reference to itself. The About button shows the about box modally.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace PacketKeysGenerator
{
    public partial class MainForm : DevExpress.XtraEditors.XtraForm {
        private UpdateHelper m_UpdateHelper;

        public MainForm() {
            InitializeComponent();
        }

        private void MainForm_Load(object sender, EventArgs e) {
            // 启动时检查更新
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
            // Kept in a field so that the update window later works on this same instance, with
            // the version and files this check found.
            this.m_UpdateHelper = new UpdateHelper(versionInfo.FileVersion, 1000);
            this.m_UpdateHelper.CheckUpdateCompleted += new UpdateHelper.CheckUpdateCompletedEventHandler(this.m_UpdateHelper_CheckUpdateCompleted);
            this.m_UpdateHelper.CheckUpdate();
        }

        private void m_UpdateHelper_CheckUpdateCompleted(object sender, bool bHasNewVersion) {
            // 此事件在检查更新线程上引发，更新窗口要在界面线程上打开
            if (bHasNewVersion) {
                this.BeginInvoke(new MethodInvoker(this.ShowUpdateForm));
            }
        }

        // 以属于主窗口的非模态窗口打开：在 Mono 下从模态循环里调用 Application.Restart 会留下没有窗口的旧进程
        private void ShowUpdateForm() {
            UpdateForm updateForm = new UpdateForm();
            updateForm.UpdateHelper = this.m_UpdateHelper;
            updateForm.MainForm = this;
            updateForm.Show(this);
        }

        private void btnAbout_Click(object sender, EventArgs e) {
            using (AboutForm aboutForm = new AboutForm()) {
                // ShowDialog does not dispose the form when it closes, so the using block disposes
                // it.
                aboutForm.ShowDialog(this);
            }
        }
    }
}
