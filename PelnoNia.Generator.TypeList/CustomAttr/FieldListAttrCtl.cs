namespace PelnoNia.Generator.TypeList
{
    namespace CustomAttr
    {
        /// <summary>
        /// 列表显示信息（FieldList）的编辑界面：位置、标题、格式、列宽
        /// </summary>
        public class FieldListAttrCtl : CodeAttribute.GeneratorUserControl
        {
            private System.Windows.Forms.CheckBox chkUsed;
            private System.Windows.Forms.Label label1;
            private System.Windows.Forms.NumericUpDown numPosition;
            private System.Windows.Forms.Label label2;
            private System.Windows.Forms.TextBox txtCaption;
            private System.Windows.Forms.Label label3;
            private System.Windows.Forms.TextBox txtFormat;
            private System.Windows.Forms.Label label4;
            private System.Windows.Forms.TextBox txtWidth;
            private System.ComponentModel.IContainer components = null;

            public FieldListAttrCtl()
            {
                InitializeComponent();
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
                this.chkUsed = new System.Windows.Forms.CheckBox();
                this.label1 = new System.Windows.Forms.Label();
                this.numPosition = new System.Windows.Forms.NumericUpDown();
                this.label2 = new System.Windows.Forms.Label();
                this.txtCaption = new System.Windows.Forms.TextBox();
                this.label3 = new System.Windows.Forms.Label();
                this.txtFormat = new System.Windows.Forms.TextBox();
                this.label4 = new System.Windows.Forms.Label();
                this.txtWidth = new System.Windows.Forms.TextBox();
                ((System.ComponentModel.ISupportInitialize)(this.numPosition)).BeginInit();
                this.SuspendLayout();
                // 
                // chkUsed
                // 
                this.chkUsed.AutoSize = true;
                this.chkUsed.Location = new System.Drawing.Point(3, 3);
                this.chkUsed.Name = "chkUsed";
                this.chkUsed.Size = new System.Drawing.Size(48, 16);
                this.chkUsed.TabIndex = 0;
                this.chkUsed.Text = "启用";
                this.chkUsed.UseVisualStyleBackColor = true;
                // 
                // label1
                // 
                this.label1.AutoSize = true;
                this.label1.Location = new System.Drawing.Point(3, 29);
                this.label1.Name = "label1";
                this.label1.Size = new System.Drawing.Size(53, 12);
                this.label1.TabIndex = 1;
                this.label1.Text = "列表位置";
                // 
                // numPosition
                // 
                this.numPosition.Location = new System.Drawing.Point(59, 26);
                this.numPosition.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
                this.numPosition.Name = "numPosition";
                this.numPosition.Size = new System.Drawing.Size(60, 21);
                this.numPosition.TabIndex = 2;
                // 
                // label2
                // 
                this.label2.AutoSize = true;
                this.label2.Location = new System.Drawing.Point(3, 56);
                this.label2.Name = "label2";
                this.label2.Size = new System.Drawing.Size(29, 12);
                this.label2.TabIndex = 3;
                this.label2.Text = "标题";
                // 
                // txtCaption
                // 
                this.txtCaption.Location = new System.Drawing.Point(59, 53);
                this.txtCaption.Name = "txtCaption";
                this.txtCaption.Size = new System.Drawing.Size(152, 21);
                this.txtCaption.TabIndex = 4;
                // 
                // label3
                // 
                this.label3.AutoSize = true;
                this.label3.Location = new System.Drawing.Point(3, 83);
                this.label3.Name = "label3";
                this.label3.Size = new System.Drawing.Size(29, 12);
                this.label3.TabIndex = 5;
                this.label3.Text = "格式";
                // 
                // txtFormat
                // 
                this.txtFormat.Location = new System.Drawing.Point(59, 80);
                this.txtFormat.Name = "txtFormat";
                this.txtFormat.Size = new System.Drawing.Size(152, 21);
                this.txtFormat.TabIndex = 6;
                // 
                // label4
                // 
                this.label4.AutoSize = true;
                this.label4.Location = new System.Drawing.Point(3, 110);
                this.label4.Name = "label4";
                this.label4.Size = new System.Drawing.Size(29, 12);
                this.label4.TabIndex = 7;
                this.label4.Text = "列宽";
                // 
                // txtWidth
                // 
                this.txtWidth.Location = new System.Drawing.Point(59, 107);
                this.txtWidth.Name = "txtWidth";
                this.txtWidth.Size = new System.Drawing.Size(60, 21);
                this.txtWidth.TabIndex = 8;
                // 
                // FieldListAttrCtl
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.Controls.Add(this.txtWidth);
                this.Controls.Add(this.label4);
                this.Controls.Add(this.txtFormat);
                this.Controls.Add(this.label3);
                this.Controls.Add(this.txtCaption);
                this.Controls.Add(this.label2);
                this.Controls.Add(this.numPosition);
                this.Controls.Add(this.label1);
                this.Controls.Add(this.chkUsed);
                this.Name = "FieldListAttrCtl";
                this.Size = new System.Drawing.Size(220, 135);
                ((System.ComponentModel.ISupportInitialize)(this.numPosition)).EndInit();
                this.ResumeLayout(false);
                this.PerformLayout();
            }
            #endregion

            /// <summary>
            /// 参数字符串，格式见 FieldListParaString
            /// </summary>
            public override string ParameterString
            {
                get
                {
                    //什么都没填时为空，调用方据此去掉该属性
                    if (numPosition.Value == 0 && txtCaption.Text == "" && txtFormat.Text == "" && txtWidth.Text == "")
                        return "";
                    FieldListParaString para = new FieldListParaString(null);
                    para.Position = (int)numPosition.Value;
                    para.Caption = txtCaption.Text;
                    para.FormatString = txtFormat.Text;
                    para.PositionWidth = txtWidth.Text;
                    return para.ToString();
                }
                set
                {
                    FieldListParaString para = new FieldListParaString(value);
                    numPosition.Value = para.Position;
                    txtCaption.Text = para.Caption;
                    txtFormat.Text = para.FormatString;
                    txtWidth.Text = para.PositionWidth;
                }
            }

            /// <summary>
            /// 是否启用
            /// </summary>
            public override bool IsUsed
            {
                get { return chkUsed.Checked; }
                set { chkUsed.Checked = value; }
            }
        }
    }
}
