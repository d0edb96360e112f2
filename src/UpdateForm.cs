/*
 * Drives downloading and installing an update. The caller sets UpdateHelper before showing the
 * form. Load fills in the description and creates the downloader, and the button queues every
 * listed file into an Update folder under the startup directory. When the downloader reports
 * completion, each file is checked for presence, size and MD5, then copied over the installed
 * copy, the temporary folder is deleted and the user may restart. The downloader's queue and
 * UpdateHelper.FileList are matched by index, so their order must agree. A custom window message
 * starts the download again.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace PacketKeysGenerator
{
    public partial class UpdateForm : DevExpress.XtraEditors.XtraForm {
        /// <summary>
        /// WM_STOPDONE is in the user message range: 0x400 + 101 = 0x465, and when this window
        /// receives it DefWndProc queues the download again.
        /// </summary>
        public const int WM_USER = 0x400;   //0x0400
        public const int WM_STOPDONE = WM_USER + 101;       // 下载被终止的消息

        /// <summary>
        /// Null until the UpdateHelper setter runs; Load and btnUpdate_Click both check for that.
        /// </summary>
        private UpdateHelper m_UpdateHelper;
        private FileDownloader m_FileDownloader;
        private MainForm m_MainForm;

		public UpdateHelper UpdateHelper {
			set { m_UpdateHelper = value; }
		}
		public MainForm MainForm {
			set { m_MainForm = value; }
		}

        public UpdateForm() {
            InitializeComponent();
        }

        /// <summary>
        /// The downloader exists only after Load has run; btnUpdate_Click and DefWndProc use it
        /// without a null check.
        /// </summary>
        private void UpdateForm_Load(object sender, EventArgs e) {
            if (this.m_UpdateHelper != null) {
                this.txtLastVersionDescription.Text = this.m_UpdateHelper.LastVersionDescription;
                this.lbStatus.Text = string.Format("最新版本为：{0} 是否更新？", this.m_UpdateHelper.LastVersion);
            }

            // 设置文件下载器
            this.m_FileDownloader = new FileDownloader();
            this.m_FileDownloader.SupportsProgress = true;
            this.m_FileDownloader.Completed += new System.EventHandler(this.m_FileDownloader_Completed);
            this.m_FileDownloader.Canceled += new System.EventHandler(this.m_FileDownloader_Canceled);
            this.m_FileDownloader.ProgressChanged += new System.EventHandler(this.m_FileDownloader_ProgressChanged);
            this.m_FileDownloader.StateChanged += new System.EventHandler(this.m_FileDownloader_StateChanged);
        }

        private void m_FileDownloader_StateChanged(object sender, EventArgs e) {
            // The button follows CanStart, so it stays greyed out while the downloader cannot
            // start and comes back when it can.
            this.btnUpdate.Enabled = this.m_FileDownloader.CanStart;
        }

        private void m_FileDownloader_ProgressChanged(object sender, EventArgs e) {
            // Any exception while reading progress is swallowed, and the bar and label keep their
            // last values.
            try {
                this.pBar.Position = (int)this.m_FileDownloader.CurrentFilePercentage();
                this.lbStatus.Text = string.Format("{0} - {1}/{2}", this.m_FileDownloader.CurrentFile.Name, this.m_FileDownloader.CurrentFileProgress, this.m_FileDownloader.CurrentFileSize);
            } catch {}
        }

        private void m_FileDownloader_Canceled(object sender, EventArgs e) {
            this.pBar.Position = 0;
            this.lbStatus.Text = "--";
        }

        /// <summary>
        /// Downloads land under this folder, which must match the LocalDirectory set in
        /// Update_DownloadFiles.
        /// </summary>
        private void m_FileDownloader_Completed(object sender, EventArgs e) {
            string sztempdir = Application.StartupPath + "\\Update";

            // 首先检查文件完整性
            for (int i = 0; i < this.m_UpdateHelper.FileList.Count; i++) {
                string filepath = sztempdir + "\\" + (this.m_UpdateHelper.FileList[i] as UpdateFile).FilePath;
                if (File.Exists(filepath) == false) {
                    DevExpress.XtraEditors.XtraMessageBox.Show(this, string.Format("很抱歉，文件完整性校验失败，以下文件丢失：\r\n{0}", filepath), "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.btnUpdate.Enabled = true;
                    return;
                }

                FileInfo fi = new FileInfo(filepath);
                if (fi.Length != (this.m_UpdateHelper.FileList[i] as UpdateFile).Size) {
                    DevExpress.XtraEditors.XtraMessageBox.Show(this, string.Format("很抱歉，文件完整性校验失败，以下文件大小不正确：\r\n{0}", filepath), "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.btnUpdate.Enabled = true;
                    return;
                }

                // Files[i] is paired with FileList[i] by position, which relies on
                // Update_DownloadFiles adding them in list order; both hashes are lowercased
                // first, so hex in either case matches.
                if (((FileDownloader.DownFileInfo)this.m_FileDownloader.Files[i]).MD5.ToLower() != (this.m_UpdateHelper.FileList[i] as UpdateFile).MD5.ToLower()) {
                    DevExpress.XtraEditors.XtraMessageBox.Show(this, string.Format("很抱歉，文件完整性校验失败，以下文件指纹不正确：\r\n{0}", filepath), "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.btnUpdate.Enabled = true;
                    return;
                }
            }

            // 拷贝新文件到原目录
            for (int i = 0; i < this.m_UpdateHelper.FileList.Count; i++) {
                string srcfilepath = sztempdir + "\\" + (this.m_UpdateHelper.FileList[i] as UpdateFile).FilePath;
                if (File.Exists(srcfilepath) == false) {
                    DevExpress.XtraEditors.XtraMessageBox.Show(this, string.Format("很抱歉，文件更新失败，以下文件丢失：\r\n{0}", srcfilepath), "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.btnUpdate.Enabled = true;
                    return;
                }

                string dstfilepath = Application.StartupPath + "\\" + (this.m_UpdateHelper.FileList[i] as UpdateFile).FilePath;
                // A leftover .delete file from an earlier update is removed first, because
                // File.Move throws when its destination exists; the current file is then renamed
                // aside, which frees its name for File.Copy.
                File.Delete(dstfilepath + ".delete");
                if (File.Exists(dstfilepath)) {
                    File.Move(dstfilepath, dstfilepath + ".delete");
                }
                File.Copy(srcfilepath, dstfilepath);
            }

            // 删除临时下载文件夹
            DirectoryInfo di = new DirectoryInfo(sztempdir);
            // Recursive delete of the whole download folder, including anything else stored there.
            di.Delete(true);

            // 提示用户程序已经更新完毕，重新启动后生效
            this.Hide();
            // The form is hidden before asking; No closes it and keeps the running program, and
            // Yes restarts the application so it runs from the copied files.
            if (DevExpress.XtraEditors.XtraMessageBox.Show(this, "更新完毕，重新启动程序后生效，是否立刻重启程序？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No) {
                this.Close();
                return;
            }
            Application.Restart();
        }

        private void UpdateForm_KeyUp(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Escape) {
                this.Close();
            }
        }

        /// <summary>
        /// Refuses with an error when no helper is set or its file list is empty, since there would
        /// be nothing to queue.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e) {
            if (this.m_UpdateHelper == null) {
                DevExpress.XtraEditors.XtraMessageBox.Show(this, "很抱歉，信息不足无法进行更新，请联系作者...", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (this.m_UpdateHelper.FileList.Count <= 0) {
                DevExpress.XtraEditors.XtraMessageBox.Show(this, "很抱歉，信息不足无法进行更新，请联系作者...", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // 禁用更新按钮
            this.btnUpdate.Enabled = false;
            this.txtLastVersionDescription.SelectionLength = 0;

            // 检查并更新
            if (Update_CheckStatus() == false) {
                this.btnUpdate.Enabled = true;
            }
        }

        private bool Update_CheckStatus() {
            // 开始更新
            Update_DownloadFiles();
            return true;
        }

        /// <summary>
        /// Each call rebuilds the queue from the full file list, so a restart through WM_STOPDONE
        /// queues every file again.
        /// </summary>
        private void Update_DownloadFiles() {
            // 指定下载目录，如果目录不存在，那么创建该目录
            this.m_FileDownloader.LocalDirectory = Application.StartupPath + "\\Update";
            try {
                if (Directory.Exists(this.m_FileDownloader.LocalDirectory) == false) {
                    Directory.CreateDirectory(this.m_FileDownloader.LocalDirectory);
                }
            } catch {
                DevExpress.XtraEditors.XtraMessageBox.Show(this, string.Format("很抱歉，更新失败，因为无法创建更新目录：\r\n{0}", this.m_FileDownloader.LocalDirectory), "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.btnUpdate.Enabled = true;
                return;
            }

            // Clearing first prevents duplicate entries on a repeated call, which would break the
            // index pairing in the completion handler.
            this.m_FileDownloader.Files.Clear();

            for (int i = 0; i < this.m_UpdateHelper.FileList.Count; i++) {
                this.m_FileDownloader.Files.Add(new FileDownloader.DownFileInfo((this.m_UpdateHelper.FileList[i] as UpdateFile).FilePath, (this.m_UpdateHelper.FileList[i] as UpdateFile).DownloadUrl));
            }

            // 下载文件
            this.m_FileDownloader.Start();
        }

        /// <summary>
        /// WM_STOPDONE is handled here and not passed on; every other message goes to the base
        /// handler.
        /// </summary>
        protected override void DefWndProc(ref Message m) {
            if (m.Msg == WM_STOPDONE) {
                Update_DownloadFiles();         // 重新下载文件
                return;
            }

            base.DefWndProc(ref m);
        }
    }
}
