/*
 * Shows a fixed About dialog. On first display it writes the executable's file version into the
 * title label and recenters it, and it closes on the button or Escape. The link label tries to
 * open a web page and falls back to a message box showing the address when launching fails.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace PacketKeysGenerator
{
    public partial class AboutForm : DevExpress.XtraEditors.XtraForm {
        public AboutForm() {
			DevExpress.Skins.SkinManager.EnableFormSkins();
			DevExpress.UserSkins.BonusSkins.Register();
            InitializeComponent();
        }

        /// <summary>
        /// Runs on Shown, when layout is done, and centers the label against the form's outer
        /// width, for example a width of 400 and a label width of 260 give Left = 70.
        /// </summary>
        private void AboutForm_Shown(object sender, EventArgs e) {
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
            this.lbName.Text = "dorvifen - 高强度封包密钥生成器 Ver." + versionInfo.FileVersion;
            this.lbName.Left = (this.Width - this.lbName.Width) / 2;
        }

        private void btnClose_Click(object sender, EventArgs e) {
            this.Close();
        }

        private void lbLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // If starting the default handler throws, the address is shown in a message box
            // instead.
            try {
                Process.Start("http://blog.sample-site.example/?src=PacketKeysGenerator");
            } catch (Exception) {
                DevExpress.XtraEditors.XtraMessageBox.Show("http://blog.sample-site.example", "博客地址", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// KeyPreview is set in the designer, so Escape reaches the form and closes it even when a
        /// child control has focus.
        /// </summary>
        private void AboutForm_KeyUp(object sender, KeyEventArgs e) {
            if (e.KeyData == Keys.Escape) {
                this.Close();
            }
        }
    }
}
