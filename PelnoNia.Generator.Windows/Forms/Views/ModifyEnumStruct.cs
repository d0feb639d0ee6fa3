/*
 * Design view that edits an enum's name, base type, description and value list. RefreshFrogObject
 * copies the bound object into the controls, and setEnumInfo copies them back, rebuilding the
 * field list from the grid; both leaving the view and saving run that copy-back first. An enum
 * whose name is empty when first bound counts as new, and on its first save with a name it is
 * added to the current object list, after which the flag is cleared.
 */
using System;
using System.Windows.Forms;
using PelnoNia.Generator.Enumspace;

namespace PelnoNia.Generator.Windows.Forms.Views
{
    /// <summary>
    /// 枚举的设计视图：名称、基类型、说明及枚举值
    /// </summary>
    public class ModifyEnumStruct : EnumView
    {
        private Panel panel1;
        private Label label1;
        private TextBox txtName;
        private Label label2;
        private ComboBox cmbBaseType;
        private Label label3;
        private TextBox txtDoc;
        private DataGridView gridFields;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colValue;
        private DataGridViewTextBoxColumn colDoc;
        /// <summary>
        /// 是否是新建的枚举，保存时添加到当前对象列表
        /// </summary>
        private bool mIsNew;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        public ModifyEnumStruct()
        {
            InitializeComponent();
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

        /// <summary>
        /// View 类型
        /// </summary>
        public override string FrogKind
        {
            get { return "EnumStruct"; }
        }

        public override void RefreshFrogObject()
        {
            base.RefreshFrogObject();
            // The new-flag is recomputed only when a different object is bound; refreshing the
            // same enum keeps it, so once a save clears it a refresh does not set it again.
            if (EnumObject != FrogObject)
                mIsNew = ((EnumObject)FrogObject).Name == "";
            EnumObject = (EnumObject)FrogObject;
            this.txtName.Text = EnumObject.Name;
            this.cmbBaseType.SelectedItem = EnumObject.BaseTypeName;
            this.txtDoc.Text = EnumObject.DocDescription;
            this.gridFields.Rows.Clear();
            foreach (EnumField field in EnumObject.FieldList)
                this.gridFields.Rows.Add(field.Name, field.Value, field.DocDescription);
        }

        public override void BeforeLeave()
        {
            this.setEnumInfo();
        }

        public override void Save()
        {
            this.setEnumInfo();
            if (mIsNew)
            {
                // A new enum needs a name before it is added; the warning returns early without
                // calling base.Save, leaving the enum unsaved and still marked new.
                if (EnumObject.Name == "")
                {
                    MessageBox.Show("请输入枚举名称", "枚举名称", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                FrogContext.CurrentFrogs.Add(EnumObject);
                mIsNew = false;
            }
            base.Save();
        }

        /// <summary>
        /// 把界面的内容写到枚举
        /// </summary>
        private void setEnumInfo()
        {
            if (EnumObject == null)
                return;
            // Commits a cell still being edited so its value is in the row before the rows are
            // read.
            this.gridFields.EndEdit();
            EnumObject.Name = this.txtName.Text.Trim();
            EnumObject.BaseTypeName = this.cmbBaseType.Text;
            EnumObject.DocDescription = this.txtDoc.Text;
            // The list is cleared and rebuilt from the grid, so rows deleted in the grid disappear
            // from the enum.
            EnumObject.FieldList.Clear();
            foreach (DataGridViewRow row in this.gridFields.Rows)
            {
                // Rows with no name are skipped; a missing value becomes 0 and a missing
                // description an empty string through Convert, so a row named Open with an empty
                // value yields Open = 0.
                if (row.IsNewRow || row.Cells[0].Value == null)
                    continue;
                EnumField field = new EnumField();
                field.Name = row.Cells[0].Value.ToString();
                field.Value = Convert.ToInt32(row.Cells[1].Value);
                field.DocDescription = Convert.ToString(row.Cells[2].Value);
                EnumObject.FieldList.Add(field);
            }
            this.IsChanged = true;
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbBaseType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtDoc = new System.Windows.Forms.TextBox();
            this.gridFields = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDoc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFields)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtDoc);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.cmbBaseType);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.txtName);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(472, 92);
            this.panel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "名称";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(64, 8);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(200, 21);
            this.txtName.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "基类型";
            // 
            // cmbBaseType
            // 
            this.cmbBaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBaseType.Items.AddRange(new object[] {
            "System.Byte",
            "System.Int16",
            "System.Int32",
            "System.Int64",
            "System.String"});
            this.cmbBaseType.Location = new System.Drawing.Point(64, 35);
            this.cmbBaseType.Name = "cmbBaseType";
            this.cmbBaseType.Size = new System.Drawing.Size(200, 20);
            this.cmbBaseType.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 65);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "说明";
            // 
            // txtDoc
            // 
            this.txtDoc.Location = new System.Drawing.Point(64, 62);
            this.txtDoc.Name = "txtDoc";
            this.txtDoc.Size = new System.Drawing.Size(400, 21);
            this.txtDoc.TabIndex = 5;
            // 
            // gridFields
            // 
            this.gridFields.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colValue,
            this.colDoc});
            this.gridFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFields.Location = new System.Drawing.Point(0, 92);
            this.gridFields.Name = "gridFields";
            this.gridFields.Size = new System.Drawing.Size(472, 364);
            this.gridFields.TabIndex = 1;
            // 
            // colName
            // 
            this.colName.HeaderText = "名称";
            this.colName.Name = "colName";
            this.colName.Width = 120;
            // 
            // colValue
            // 
            this.colValue.HeaderText = "值";
            this.colValue.Name = "colValue";
            this.colValue.ValueType = typeof(int);
            this.colValue.Width = 60;
            // 
            // colDoc
            // 
            this.colDoc.HeaderText = "说明";
            this.colDoc.Name = "colDoc";
            this.colDoc.Width = 200;
            // 
            // ModifyEnumStruct
            // 
            this.Controls.Add(this.gridFields);
            this.Controls.Add(this.panel1);
            this.Name = "ModifyEnumStruct";
            this.Size = new System.Drawing.Size(472, 456);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFields)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
