namespace PacketKeysGenerator {
    partial class AboutForm {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.lbName = new DevExpress.XtraEditors.LabelControl();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.lbMessageBox = new DevExpress.XtraEditors.LabelControl();
            this.lbAuthor = new DevExpress.XtraEditors.LabelControl();
            this.lbLink = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbName
            // 
            this.lbName.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbName.Location = new System.Drawing.Point(135, 12);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(130, 14);
            this.lbName.TabIndex = 0;
            this.lbName.Text = "MiRO Item Converter";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(307, 137);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "关闭(&C)";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.lbMessageBox);
            this.panelControl1.Location = new System.Drawing.Point(12, 66);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(370, 58);
            this.panelControl1.TabIndex = 3;
            // 
            // lbMessageBox
            // 
            this.lbMessageBox.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbMessageBox.Location = new System.Drawing.Point(12, 13);
            this.lbMessageBox.Name = "lbMessageBox";
            this.lbMessageBox.Size = new System.Drawing.Size(350, 28);
            this.lbMessageBox.TabIndex = 1;
            this.lbMessageBox.Text = "      此软件可以生成能防住WPE等封包重发器的PacketKeys（即封包密钥），也可以测算一组密钥是否能防住WPE封包重发器。";
            // 
            // lbAuthor
            // 
            this.lbAuthor.Location = new System.Drawing.Point(125, 37);
            this.lbAuthor.Name = "lbAuthor";
            this.lbAuthor.Size = new System.Drawing.Size(75, 14);
            this.lbAuthor.TabIndex = 0;
            this.lbAuthor.Text = "By Sample Author";
            // 
            // lbLink
            // 
            this.lbLink.AutoSize = true;
            this.lbLink.Font = new System.Drawing.Font("Tahoma", 9F);
            this.lbLink.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lbLink.LinkColor = System.Drawing.Color.DodgerBlue;
            this.lbLink.Location = new System.Drawing.Point(206, 37);
            this.lbLink.Name = "lbLink";
            this.lbLink.Size = new System.Drawing.Size(71, 14);
            this.lbLink.TabIndex = 5;
            this.lbLink.TabStop = true;
            this.lbLink.Text = "RO研究手记";
            this.lbLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbLink_LinkClicked);
            // 
            // AboutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(394, 172);
            this.Controls.Add(this.lbLink);
            this.Controls.Add(this.lbAuthor);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lbName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "关于";
            this.Shown += new System.EventHandler(this.AboutForm_Shown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AboutForm_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl lbName;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl lbAuthor;
        private DevExpress.XtraEditors.LabelControl lbMessageBox;
        private System.Windows.Forms.LinkLabel lbLink;

    }
}
