/*
 * Edits an entity's name, table name, description, memo, kind, inheritance method and base
 * entities. The caller sets Entity, and optionally ParentEntity, before showing the dialog. Load
 * fills the controls from the entity. OK checks that the name is not blank, writes every field
 * back, and attaches the entity to the parent if one is given. Base entities are stored as a
 * comma-terminated list of names.
 */
using System;
using System.Windows.Forms;

namespace PelnoNia.Generator.Windows.Forms.Dialogs
{
    /// <summary>
    /// 实体的名称、表名、说明、类别、继承方式及基础实体
    /// </summary>
    public class TableNameDialog : Form
    {
        private Label label1;
        private TextBox txtEntityName;
        private Label label2;
        private TextBox txtTableName;
        private Label label3;
        private TextBox txtDoc;
        private Label label4;
        private TextBox txtMemo;
        private Label label5;
        private ComboBox cmbKind;
        private Label label6;
        private ComboBox cmbInheritMethod;
        private Label label7;
        private CheckedListBox lstBaseEntities;
        private Button btnOK;
        private Button btnCancel;
        /// <summary>
        /// Must be set before the form loads; both Load and OK dereference it.
        /// </summary>
        private Entity mEntity;
        /// <summary>
        /// Optional. When set, OK adds the edited entity as its child after the fields are saved.
        /// </summary>
        private Entity mParentEntity;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        public TableNameDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 要编辑的实体
        /// </summary>
        public Entity Entity
        {
            get { return mEntity; }
            set { mEntity = value; }
        }

        /// <summary>
        /// 父实体；不为空时，确定后实体作为它的子实体
        /// </summary>
        public Entity ParentEntity
        {
            get { return mParentEntity; }
            set { mParentEntity = value; }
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

        private void TableNameDialog_Load(object sender, EventArgs e)
        {
            this.txtEntityName.Text = mEntity.EntityName;
            this.txtTableName.Text = mEntity.TableName;
            this.txtDoc.Text = mEntity.DocDescription;
            this.txtMemo.Text = mEntity.Memo;
            // The Kind value is used as the combo index, so EntityKinds values must line up with
            // the three item positions.
            this.cmbKind.SelectedIndex = (int)mEntity.Kind;
            // This combo keeps the default editable style, so its Text can hold a value that is
            // not in its list.
            this.cmbInheritMethod.Text = mEntity.InheritMethod;
            // Refreshes the container's base-entity dictionary before its keys are listed.
            FrogContext.FrogContainer.InitBaseEntities();
            foreach (string name in FrogContext.FrogContainer.BaseEntities.Keys)
            {
                // The entity's own name is skipped, so it cannot pick itself as a base.
                if (name == mEntity.EntityName)
                    continue;
                // A leading comma lets every stored name, including the first, match as ",name,".
                // For example, stored "A,B," becomes ",A,B,", so A and B are checked while Ab is
                // not. A null list checks nothing.
                this.lstBaseEntities.Items.Add(name, mEntity.InheritBaseEntities != null
                    && ("," + mEntity.InheritBaseEntities).IndexOf("," + name + ",") != -1);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only name shows a warning, focuses the box and returns with
            // nothing written and the dialog still open.
            if (this.txtEntityName.Text.Trim() == "")
            {
                MessageBox.Show("请输入实体名称", "实体名称", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.txtEntityName.Focus();
                return;
            }
            // Entity and table names are trimmed; the description and memo keep their whitespace.
            mEntity.EntityName = this.txtEntityName.Text.Trim();
            mEntity.TableName = this.txtTableName.Text.Trim();
            mEntity.DocDescription = this.txtDoc.Text;
            mEntity.Memo = this.txtMemo.Text;
            mEntity.Kind = (EntityKinds)this.cmbKind.SelectedIndex;
            mEntity.InheritMethod = this.cmbInheritMethod.Text;
            // Each checked name gets a trailing comma, so A and B give "A,B,", the same format
            // Load parses. With nothing checked, an empty string is stored.
            string baseEntities = "";
            foreach (string name in this.lstBaseEntities.CheckedItems)
                baseEntities += name + ",";
            mEntity.InheritBaseEntities = baseEntities;
            // Fields are written before AddChild, so the parent receives the entity with its new
            // values already set.
            if (mParentEntity != null)
                mParentEntity.AddChild(mEntity);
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
            this.txtEntityName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtTableName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtDoc = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtMemo = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbKind = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbInheritMethod = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.lstBaseEntities = new System.Windows.Forms.CheckedListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "实体名称";
            // 
            // txtEntityName
            // 
            this.txtEntityName.Location = new System.Drawing.Point(80, 12);
            this.txtEntityName.Name = "txtEntityName";
            this.txtEntityName.Size = new System.Drawing.Size(220, 21);
            this.txtEntityName.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "数据表名";
            // 
            // txtTableName
            // 
            this.txtTableName.Location = new System.Drawing.Point(80, 39);
            this.txtTableName.Name = "txtTableName";
            this.txtTableName.Size = new System.Drawing.Size(220, 21);
            this.txtTableName.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 69);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "说明";
            // 
            // txtDoc
            // 
            this.txtDoc.Location = new System.Drawing.Point(80, 66);
            this.txtDoc.Name = "txtDoc";
            this.txtDoc.Size = new System.Drawing.Size(220, 21);
            this.txtDoc.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 96);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "备注";
            // 
            // txtMemo
            // 
            this.txtMemo.Location = new System.Drawing.Point(80, 93);
            this.txtMemo.Multiline = true;
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.Size = new System.Drawing.Size(220, 48);
            this.txtMemo.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 153);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "类别";
            // 
            // cmbKind
            // 
            this.cmbKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbKind.Items.AddRange(new object[] {
            "实体",
            "基础实体",
            "接口"});
            this.cmbKind.Location = new System.Drawing.Point(80, 150);
            this.cmbKind.Name = "cmbKind";
            this.cmbKind.Size = new System.Drawing.Size(220, 20);
            this.cmbKind.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 179);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "继承方式";
            // 
            // cmbInheritMethod
            // 
            this.cmbInheritMethod.Items.AddRange(new object[] {
            "",
            PelnoNia.Generator.InheritMethod.SUB_CLASS,
            PelnoNia.Generator.InheritMethod.HEAVY_WEIGHT});
            this.cmbInheritMethod.Location = new System.Drawing.Point(80, 176);
            this.cmbInheritMethod.Name = "cmbInheritMethod";
            this.cmbInheritMethod.Size = new System.Drawing.Size(220, 20);
            this.cmbInheritMethod.TabIndex = 11;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 205);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "基础实体";
            // 
            // lstBaseEntities
            // 
            this.lstBaseEntities.CheckOnClick = true;
            this.lstBaseEntities.Location = new System.Drawing.Point(80, 202);
            this.lstBaseEntities.Name = "lstBaseEntities";
            this.lstBaseEntities.Size = new System.Drawing.Size(220, 84);
            this.lstBaseEntities.TabIndex = 13;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(144, 296);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 14;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(225, 296);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "取消";
            // 
            // TableNameDialog
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(316, 331);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lstBaseEntities);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cmbInheritMethod);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cmbKind);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtMemo);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtDoc);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtTableName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtEntityName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TableNameDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "实体";
            this.Load += new System.EventHandler(this.TableNameDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
