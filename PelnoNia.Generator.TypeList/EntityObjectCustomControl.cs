/*
 * Edits the settings of a column that references another entity: which entity is referenced,
 * whether the reference points to its primary key or to one chosen property, and the lazy-loading
 * mode. Each control event writes straight into the held EntityObjectParameter, and
 * ReFreshFormValue copies that parameter back into the controls. On Load the entity list is bound
 * first and the form is refreshed afterwards. Setting the entity text then selects the matching
 * item and fires cmbEntity_SelectedIndexChanged, which fills the property list that the property
 * text needs.
 */
using System;

namespace PelnoNia.Generator.TypeList
{
    /// <summary>
    /// 实体引用列的设置界面：关联实体、关联属性(property-ref)、延迟加载
    /// </summary>
    public class EntityObjectCustomControl : ColumnTypeUserControl
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbEntity;
        private System.Windows.Forms.CheckBox chkRefPrimaryKey;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbProperty;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbLazy;
        /// <summary>
        /// The parameter being edited; never null after construction or after the
        /// ColumnTypeParameter setter runs.
        /// </summary>
        private EntityObjectParameter _parameter;
        private System.ComponentModel.IContainer components = null;

        public EntityObjectCustomControl()
        {
            InitializeComponent();

            _parameter = new EntityObjectParameter();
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
            this.cmbEntity = new System.Windows.Forms.ComboBox();
            this.chkRefPrimaryKey = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbProperty = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbLazy = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "关联实体";
            // 
            // cmbEntity
            // 
            this.cmbEntity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEntity.Location = new System.Drawing.Point(59, 0);
            this.cmbEntity.Name = "cmbEntity";
            this.cmbEntity.Size = new System.Drawing.Size(152, 20);
            this.cmbEntity.TabIndex = 1;
            this.cmbEntity.SelectedIndexChanged += new System.EventHandler(this.cmbEntity_SelectedIndexChanged);
            // 
            // chkRefPrimaryKey
            // 
            this.chkRefPrimaryKey.AutoSize = true;
            this.chkRefPrimaryKey.Location = new System.Drawing.Point(0, 26);
            this.chkRefPrimaryKey.Name = "chkRefPrimaryKey";
            this.chkRefPrimaryKey.Size = new System.Drawing.Size(72, 16);
            this.chkRefPrimaryKey.TabIndex = 2;
            this.chkRefPrimaryKey.Text = "关联主键";
            this.chkRefPrimaryKey.UseVisualStyleBackColor = true;
            this.chkRefPrimaryKey.CheckedChanged += new System.EventHandler(this.chkRefPrimaryKey_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "关联属性";
            // 
            // cmbProperty
            // 
            this.cmbProperty.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProperty.Location = new System.Drawing.Point(59, 48);
            this.cmbProperty.Name = "cmbProperty";
            this.cmbProperty.Size = new System.Drawing.Size(152, 20);
            this.cmbProperty.TabIndex = 4;
            this.cmbProperty.SelectedIndexChanged += new System.EventHandler(this.cmbProperty_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 77);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "延迟加载";
            // 
            // cmbLazy
            // 
            this.cmbLazy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLazy.Items.AddRange(new object[] {
            "default",
            "false",
            "proxy",
            "no-proxy"});
            this.cmbLazy.Location = new System.Drawing.Point(59, 74);
            this.cmbLazy.Name = "cmbLazy";
            this.cmbLazy.Size = new System.Drawing.Size(152, 20);
            this.cmbLazy.TabIndex = 6;
            this.cmbLazy.SelectedIndexChanged += new System.EventHandler(this.cmbLazy_SelectedIndexChanged);
            // 
            // EntityObjectCustomControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmbLazy);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbProperty);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.chkRefPrimaryKey);
            this.Controls.Add(this.cmbEntity);
            this.Controls.Add(this.label1);
            this.Name = "EntityObjectCustomControl";
            this.Size = new System.Drawing.Size(220, 100);
            this.Load += new System.EventHandler(this.EntityObjectCustomControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public override ColumnTypeParameter ColumnTypeParameter
        {
            get { return _parameter; }
            set
            {
                // A parameter of any other type throws InvalidCastException here; null is replaced
                // by a fresh default parameter.
                _parameter = (EntityObjectParameter)value;
                if (_parameter == null) _parameter = new EntityObjectParameter();
            }
        }

        public override void ReFreshFormValue()
        {
            // The values are read into locals first because the assignments below fire events that
            // write back into _parameter. For example, a checked box makes
            // chkRefPrimaryKey_CheckedChanged clear PropertyRef.
            string propertyRef = _parameter.PropertyRef;
            bool isRefPrimaryKey = _parameter.IsRefPrimaryKey;
            cmbEntity.Text = _parameter.EntityName;
            // This must come after cmbEntity.Text, whose selection handler refills cmbProperty's
            // items; before that there are no items to match.
            cmbProperty.Text = propertyRef;
            chkRefPrimaryKey.Checked = isRefPrimaryKey;
            cmbProperty.Enabled = !isRefPrimaryKey;
            // A null or empty LazyMethod is shown as "default".
            cmbLazy.Text = string.IsNullOrEmpty(_parameter.LazyMethod) ? "default" : _parameter.LazyMethod;
        }

        private void EntityObjectCustomControl_Load(object sender, EventArgs e)
        {
            // The list is cleared first so that it holds only what BindEntity adds.
            cmbEntity.Items.Clear();
            EntityTools.BindEntity(cmbEntity, FrogContext.RootFrogs);
            ReFreshFormValue();
        }

        private void cmbEntity_SelectedIndexChanged(object sender, EventArgs e)
        {
            // No selection, or an item that isn't an Entity, gives null; the property list is
            // still cleared first.
            Entity entity = cmbEntity.SelectedItem as Entity;
            cmbProperty.Items.Clear();
            if (entity == null) return;
            //换了关联实体：原实体的关联属性不再有效
            if (_parameter.EntityName != entity.EntityName)
            {
                _parameter.PropertyRef = "";
                _parameter.PropertyRefType = "";
            }
            _parameter.EntityName = entity.EntityName;
            EntityTools.BindEntityNotPrimaryKeyProperties(cmbProperty, entity);
            // Passes the target's primary key column name to RaiseSuffixChanged; nothing is raised
            // when the entity has no primary key.
            if (entity.PrimaryKey != null) RaiseSuffixChanged(entity.PrimaryKey.ColumnName);
        }

        private void chkRefPrimaryKey_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the box disables the property list and empties PropertyRef and
            // PropertyRefType; unchecking leaves them empty until a property is chosen again.
            _parameter.IsRefPrimaryKey = chkRefPrimaryKey.Checked;
            cmbProperty.Enabled = !chkRefPrimaryKey.Checked;
            if (chkRefPrimaryKey.Checked)
            {
                _parameter.PropertyRef = "";
                _parameter.PropertyRefType = "";
            }
        }

        private void cmbProperty_SelectedIndexChanged(object sender, EventArgs e)
        {
            MemberProperty property = cmbProperty.SelectedItem as MemberProperty;
            if (property == null) return;
            // The name and column type name are always set together here, and the other handlers
            // also clear them together.
            _parameter.PropertyRef = property.PropertyName;
            _parameter.PropertyRefType = property.ColumnTypeName;
        }

        private void cmbLazy_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the shown text as is, so picking "default" saves the literal string
            // "default", not an empty value.
            _parameter.LazyMethod = cmbLazy.Text;
        }
    }
}
