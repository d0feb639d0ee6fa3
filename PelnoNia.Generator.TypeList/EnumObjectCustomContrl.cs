/*
 * Lets the user pick one of the project's enums for an enum column and stores the choice in an
 * EnumObjectParameter as the enum's name and base type name. On Load the enum list is bound, and
 * then ReFreshFormValue puts the stored name into the combo box text. Selection changes write back
 * into the parameter.
 */
using System;

namespace PelnoNia.Generator.TypeList
{
    /// <summary>
    /// 枚举列的设置界面：从项目的枚举中选择一个
    /// </summary>
    public class EnumObjectCustomContrl : ColumnTypeUserControl
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbEnum;
        /// <summary>
        /// The parameter being edited; a default instance replaces null.
        /// </summary>
        private EnumObjectParameter _parameter;
        private System.ComponentModel.IContainer components = null;

        public EnumObjectCustomContrl()
        {
            InitializeComponent();

            _parameter = new EnumObjectParameter();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.cmbEnum = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "枚举类型";
            // 
            // cmbEnum
            // 
            this.cmbEnum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEnum.Location = new System.Drawing.Point(59, 0);
            this.cmbEnum.Name = "cmbEnum";
            this.cmbEnum.Size = new System.Drawing.Size(152, 20);
            this.cmbEnum.TabIndex = 1;
            this.cmbEnum.SelectedIndexChanged += new System.EventHandler(this.cmbEnum_SelectedIndexChanged);
            // 
            // EnumObjectCustomContrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmbEnum);
            this.Controls.Add(this.label1);
            this.Name = "EnumObjectCustomContrl";
            this.Size = new System.Drawing.Size(220, 30);
            this.Load += new System.EventHandler(this.EnumObjectCustomContrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public override ColumnTypeParameter ColumnTypeParameter
        {
            get { return _parameter; }
            set
            {
                // Throws InvalidCastException for any other parameter type.
                _parameter = (EnumObjectParameter)value;
                if (_parameter == null) _parameter = new EnumObjectParameter();
            }
        }

        public override void ReFreshFormValue()
        {
            // Only the name is shown; the base type name stays as stored until another enum is
            // picked.
            cmbEnum.Text = _parameter.EnumName;
        }

        private void EnumObjectCustomContrl_Load(object sender, EventArgs e)
        {
            cmbEnum.Items.Clear();
            EntityTools.BindEnumobject(cmbEnum, FrogContext.RootFrogs);
            ReFreshFormValue();
        }

        private void cmbEnum_SelectedIndexChanged(object sender, EventArgs e)
        {
            Enumspace.EnumObject enumObject = cmbEnum.SelectedItem as Enumspace.EnumObject;
            // A cleared selection is ignored, so the previously chosen enum stays in the
            // parameter.
            if (enumObject == null) return;
            _parameter.EnumName = enumObject.Name;
            _parameter.EnumBaseTypeName = enumObject.BaseTypeName;
        }
    }
}
