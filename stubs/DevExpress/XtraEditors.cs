// DevExpress 的替身（stand-in）：XtraEditors 的控件由对应的普通 Windows Forms 控件完成工作
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form {
    }

    public class SimpleButton : Button {
    }

    public class GroupControl : GroupBox, ISupportInitialize {
        void ISupportInitialize.BeginInit() {}
        void ISupportInitialize.EndInit() {}
    }

    public class PanelControl : Panel, ISupportInitialize {
        public PanelControl() {
            this.BorderStyle = BorderStyle.FixedSingle;
        }

        void ISupportInitialize.BeginInit() {}
        void ISupportInitialize.EndInit() {}
    }

    public class MemoEdit : TextBox {
        private Repository.RepositoryItem m_Properties = new Repository.RepositoryItem();

        public MemoEdit() {
            this.Multiline = true;
            this.ScrollBars = ScrollBars.Vertical;
        }

        public Repository.RepositoryItem Properties {
            get { return m_Properties; }
        }
    }

    public class ProgressBarControl : ProgressBar {
        private Repository.RepositoryItem m_Properties = new Repository.RepositoryItem();

        public Repository.RepositoryItem Properties {
            get { return m_Properties; }
        }

        public int Position {
            set { this.Value = value; }
            get { return this.Value; }
        }
    }

    public enum LabelAutoSizeMode {
        Default,
        None,
        Horizontal,
        Vertical
    }

    // 自动按文字调整大小的标签；Vertical 时保持宽度、文字自动换行
    public class LabelControl : Label {
        private Utils.AppearanceObject m_Appearance;
        private LabelAutoSizeMode m_AutoSizeMode = LabelAutoSizeMode.Default;

        public LabelControl() {
            this.AutoSize = true;
            this.m_Appearance = new Utils.AppearanceObject(this);
        }

        public Utils.AppearanceObject Appearance {
            get { return m_Appearance; }
        }

        public LabelAutoSizeMode AutoSizeMode {
            set {
                m_AutoSizeMode = value;
                this.AutoSize = (value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal);
            }
            get { return m_AutoSizeMode; }
        }

        protected override void OnTextChanged(EventArgs e) {
            base.OnTextChanged(e);
            FitHeight();
        }

        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
            FitHeight();
        }

        // Vertical：宽度不变，高度随换行后的文字调整
        private void FitHeight() {
            if (m_AutoSizeMode == LabelAutoSizeMode.Vertical) {
                this.Height = TextRenderer.MeasureText(this.Text, this.Font, new Size(this.Width, int.MaxValue), TextFormatFlags.WordBreak).Height;
            }
        }
    }

    public static class XtraMessageBox {
        /// <summary>
        /// Shows the platform's plain message box, unlike DevExpress, which shows its own skinned
        /// message form; Ui.MessageText depends on this when it reads Mono's message box form.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    // 编辑器的 Properties：替身里没有设置要保存
    public class RepositoryItem : ISupportInitialize {
        void ISupportInitialize.BeginInit() {}
        void ISupportInitialize.EndInit() {}
    }
}

namespace DevExpress.Utils
{
    public class AppearanceObject {
        private Control m_Owner;

        public AppearanceObject(Control owner) {
            this.m_Owner = owner;
        }

        public Font Font {
            set { m_Owner.Font = value; }
            get { return m_Owner.Font; }
        }
    }
}
