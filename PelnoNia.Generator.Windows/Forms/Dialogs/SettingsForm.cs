/*
 * Modal settings dialog with two checkboxes. The caller sets Framework2_0 and DefaultLazy before
 * showing it and reads them back afterwards. OK and Cancel only set DialogResult, so keeping or
 * discarding the values is up to the caller, based on ShowDialog's result.
 */
using System.Windows.Forms;

namespace PelnoNia.Generator.Windows.Forms.Dialogs
{
    /// <summary>
    /// 项目的生成设置：.net 2.0框架、默认延迟加载
    /// </summary>
    public class SettingsForm : Form
    {
        private CheckBox chkFramework2_0;
        private CheckBox chkDefaultLazy;
        private Button btnOK;
        private Button btnCancel;
        private System.ComponentModel.Container components = null;

        public SettingsForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 是否生成.net 2.0框架的代码
        /// </summary>
        public bool Framework2_0
        {
            // These properties read and write the checkbox state directly, with no backing field.
            // The values therefore reflect any clicks, even when the dialog was cancelled.
            get { return this.chkFramework2_0.Checked; }
            set { this.chkFramework2_0.Checked = value; }
        }

        /// <summary>
        /// 是否默认延迟加载
        /// </summary>
        public bool DefaultLazy
        {
            get { return this.chkDefaultLazy.Checked; }
            set { this.chkDefaultLazy.Checked = value; }
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.chkFramework2_0 = new System.Windows.Forms.CheckBox();
            this.chkDefaultLazy = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // chkFramework2_0
            // 
            this.chkFramework2_0.Location = new System.Drawing.Point(24, 16);
            this.chkFramework2_0.Name = "chkFramework2_0";
            this.chkFramework2_0.Size = new System.Drawing.Size(220, 24);
            this.chkFramework2_0.TabIndex = 0;
            this.chkFramework2_0.Text = "使用.net 2.0框架";
            // 
            // chkDefaultLazy
            // 
            this.chkDefaultLazy.Location = new System.Drawing.Point(24, 46);
            this.chkDefaultLazy.Name = "chkDefaultLazy";
            this.chkDefaultLazy.Size = new System.Drawing.Size(220, 24);
            this.chkDefaultLazy.TabIndex = 1;
            this.chkDefaultLazy.Text = "默认延迟加载（default-lazy）";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(88, 84);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确定";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(169, 84);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(264, 121);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkDefaultLazy);
            this.Controls.Add(this.chkFramework2_0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "设置";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
