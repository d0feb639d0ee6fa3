/*
 * Defines column types, each of which maps a property to a type name, a .NET type name and a
 * document database type, and states whether it needs a length or can be a primary key. The file
 * also holds the ForbidEmpty string parameter and its editor. StringCustomControl edits a
 * StringParameter that must be supplied through ColumnTypeParameter before the control loads,
 * because ReFreshFormValue and the Load handler read it directly.
 */
using System.Windows.Forms;

namespace PelnoNia.Generator.TypeList
{
    /// <summary>
    /// Long Text Type
    /// </summary>
    public class LongText : ColumnType
    {
        public LongText()
        {
        }
        public override string TypeName
        {
            get { return "StringClob"; }
        }

        public override string DotNetTypeName
        {
            get { return "System.String"; }
        }

        /// <summary>
        /// Stored in the document database as ntext regardless of the property.
        /// </summary>
        public override string GetDocDbTypeName(MemberProperty pProperty)
        {
            return "ntext";
        }

        public override bool NeedLength
        {
            get { return true; }
        }
        /// <summary>
        /// Paired with NeedLength returning true, the type takes a length and supplies 5000 as its
        /// default.
        /// </summary>
        public override int DefaultLength
        {
            get
            {
                return 5000;
            }
        }
        public override bool CanPrimaryKey
        {
            get { return false; }
        }
    }

    public class Discriminator : ColumnType
    {
        public Discriminator()
        {
        }
        public override string TypeName
        {
            get { return "Discriminator"; }
        }
        /// <summary>
        /// Returns discriminator as the element prefix, and BuildHbmElement fills that element with
        /// column and type.
        /// </summary>
        public override string ElementPreFix
        {
            get
            {
                return "discriminator";
            }
        }

        public override string GetHbmTypeName(MemberProperty pProperty, bool pIsDotnet2)
        {
            return "String";
        }

        /// <summary>
        /// Writes only column and type attributes, e.g. column="Kind" type="String"; no name
        /// attribute is set.
        /// </summary>
        public override void BuildHbmElement(System.Xml.XmlElement pXmlElement, MemberProperty pProperty, bool pIsDotnet2)
        {
            pXmlElement.SetAttribute("column", pProperty.ColumnName);
            pXmlElement.SetAttribute("type", GetHbmTypeName(pProperty, pIsDotnet2));
        }

        public override string DotNetTypeName
        {
            get { return ""; }
        }

        public override bool NeedLength
        {
            get { return false; }
        }
        public override bool CanPrimaryKey
        {
            get { return false; }
        }
    }

    public class StringParameter : ColumnTypeParameter
    {
        private bool forbidEmpty;//指示不准接受Empty,也就是'',null值不通过

        public bool ForbidEmpty
        {
            get { return forbidEmpty; }
            set { forbidEmpty = value; }
        }
        /// <summary>
        /// Writes the flag through bool.ToString, i.e. "True" or "False", under the key
        /// ForbidEmpty.
        /// </summary>
        public override void Serial(ParameterStringManager manager)
        {
            manager.WriteAttibute("ForbidEmpty", ForbidEmpty.ToString());
        }

        /// <summary>
        /// A missing or empty value means false; any other text goes through bool.Parse, which
        /// accepts True or False in any letter case and throws FormatException for anything else.
        /// </summary>
        public override void DeSerial(ParameterStringManager manager)
        {
            string p = manager.ReadAttibute("ForbidEmpty");
            if (string.IsNullOrEmpty(p)) ForbidEmpty = false;
            else ForbidEmpty = bool.Parse(p);
        }
    }

    /// <summary>
    /// 32 Bit Integer
    /// </summary>
    public class Int32 : ColumnType
    {
        public Int32()
        {
        }
        public override string TypeName
        {
            get { return "Int32"; }
        }
        public override string DotNetTypeName
        {
            get { return "System.Int32"; }
        }

        /// <summary>
        /// Returns System.Int32 for every property and framework flag, unlike DateTime, which
        /// switches to a nullable type.
        /// </summary>
        public override string GetDotNetTypeName(MemberProperty pProperty, bool pIsDotnet2)
        {
            return "System.Int32";
        }

        public override string GetDocDbTypeName(MemberProperty pProperty)
        {
            return "int";
        }
        public override bool NeedLength
        {
            get { return false; }
        }
        public override bool CanPrimaryKey
        {
            get { return true; }
        }
    }

    /// <summary>
    /// 64 Bit Integer
    /// </summary>
    public class Int64 : ColumnType
    {
        public Int64()
        {
        }
        public override string TypeName
        {
            get { return "Int64"; }
        }
        public override string DotNetTypeName
        {
            get { return "System.Int64"; }
        }

        public override string GetDotNetTypeName(MemberProperty pProperty, bool pIsDotnet2)
        {
            return "System.Int64";
        }

        public override string GetDocDbTypeName(MemberProperty pProperty)
        {
            // Maps to bigint in the document database, matching the 64-bit .NET type.
            return "bigint";
        }
        public override bool NeedLength
        {
            get { return false; }
        }
        public override bool CanPrimaryKey
        {
            get { return true; }
        }
    }

    public class StringCustomControl : ColumnTypeUserControl
    {
        private System.Windows.Forms.CheckBox chkForbidEmpty;
        /// <summary>
        /// Null until the ColumnTypeParameter setter runs; ReFreshFormValue, the Load handler and
        /// the check box handler all dereference it.
        /// </summary>
        private StringParameter _parameter;
        private System.ComponentModel.IContainer components = null;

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
            this.chkForbidEmpty = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // chkForbidEmpty
            // 
            this.chkForbidEmpty.AutoSize = true;
            this.chkForbidEmpty.Location = new System.Drawing.Point(28, 14);
            this.chkForbidEmpty.Name = "chkForbidEmpty";
            this.chkForbidEmpty.Size = new System.Drawing.Size(90, 16);
            this.chkForbidEmpty.TabIndex = 0;
            this.chkForbidEmpty.Text = "不允许Empty";
            this.chkForbidEmpty.UseVisualStyleBackColor = true;
            this.chkForbidEmpty.CheckedChanged += new System.EventHandler(this.chkCanEmpty_CheckedChanged);
            // 
            // StringCustomControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkForbidEmpty);
            this.Name = "StringCustomControl";
            this.Size = new System.Drawing.Size(201, 62);
            this.Load += new System.EventHandler(this.StringCustomControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public StringCustomControl()
        {
            InitializeComponent();
        }
        public override ColumnTypeParameter ColumnTypeParameter
        {
            get { return _parameter; }
            set
            {
                // Accepts only a StringParameter or null; null becomes a default parameter with
                // ForbidEmpty false.
                _parameter = (StringParameter)value;
                if (_parameter == null) _parameter = new StringParameter();
            }
        }

        public override void ReFreshFormValue()
        {
            chkForbidEmpty.Checked = _parameter.ForbidEmpty;
        }

        private void chkCanEmpty_CheckedChanged(object sender, System.EventArgs e)
        {
            // Bound to chkForbidEmpty's CheckedChanged; it also fires when ReFreshFormValue or
            // Load sets Checked, writing back the same value.
            _parameter.ForbidEmpty = chkForbidEmpty.Checked;
        }

        private void StringCustomControl_Load(object sender, System.EventArgs e)
        {
            // Does the same as ReFreshFormValue, so the parameter's value shows when the control
            // first appears.
            chkForbidEmpty.Checked = _parameter.ForbidEmpty;
        }
    }
}
