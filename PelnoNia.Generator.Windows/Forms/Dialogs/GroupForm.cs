/*
 * Modal dialog that creates or renames an object group. The ObjectGroup setter loads the group's
 * name into the text box, and OK writes the edited text back into that group before closing with
 * DialogResult.OK. Cancel leaves the group untouched, so the caller reads the result from the
 * object it supplied.
 */
using System;
using System.Windows.Forms;

namespace PelnoNia.Generator.Windows.Forms.Dialogs
{
    /// <summary>
    /// 新建或修改组的名称
    /// </summary>
    public class GroupForm : Form
    {
        private Label label1;
        private TextBox txtName;
        private Button btnOK;
        private Button btnCancel;
        private ObjectGroup mObjectGroup;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        public GroupForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 要编辑的组
        /// </summary>
        public ObjectGroup ObjectGroup
        {
            get { return mObjectGroup; }
            set
            {
                // Assign before showing; a null value throws on the next line.
                mObjectGroup = value;
                this.txtName.Text = mObjectGroup.Name;
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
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

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The name is copied untrimmed and unchecked, so an empty group name is accepted.
            mObjectGroup.Name = this.txtName.Text;
            this.DialogResult = DialogResult.OK;
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "组名称";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(64, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(200, 21);
            this.txtName.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(108, 44);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(189, 44);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            // 
            // GroupForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(280, 78);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GroupForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "组";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
