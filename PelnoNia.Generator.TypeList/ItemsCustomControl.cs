/*
 * Provides the editor panel for a collection (items) column type: it lists entities, their columns
 * and cascade modes, and keeps an ItemsParameter in step with the controls. The combo and check
 * box handlers write each change into the held parameter as it happens. The three many-to-many
 * text boxes and the many-to-many check box are copied across only when ColumnTypeParameter is
 * read. On load the lists are filled first, and ReFreshFormValue then pushes the parameter's
 * values into the controls. UserControl1 is a bare designer control holding only a component
 * container.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.CodeDom;

namespace PelnoNia.Generator.TypeList
{
    /// <summary>
    /// Summary description for UserControl1.
    /// </summary>
    public class UserControl1 : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public UserControl1()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }

    public class ItemsCustomControl : ColumnTypeUserControl
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbEntity;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbProperty;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbCascade;
        private System.Windows.Forms.CheckBox chkInverse;
        private System.Windows.Forms.CheckBox chkCustomCollection;
        private System.Windows.Forms.CheckBox chkMany2Many;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtManyKeyField;
        private System.Windows.Forms.TextBox txtManyItemField;
        private System.Windows.Forms.TextBox txtManyTable;
        /// <summary>
        /// The parameter being edited; it starts as a default ItemsParameter and is replaced
        /// through the ColumnTypeParameter setter.
        /// </summary>
        private ItemsParameter _parameter;
        private System.ComponentModel.Container components = null;

        public ItemsCustomControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            _parameter = new ItemsParameter();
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

        public override ColumnTypeParameter ColumnTypeParameter
        {
            get
            {
                // The many-to-many fields have no change handlers, so their current values are
                // copied into _parameter here on each read; reading the property is what commits
                // them.
                _parameter.ManyTable = txtManyTable.Text;
                _parameter.ManyItemField = txtManyItemField.Text;
                _parameter.ManyKeyField = txtManyKeyField.Text;
                _parameter.ByMany = chkMany2Many.Checked;
                return _parameter;
            }
            set
            {
                // Only an ItemsParameter or null passes the cast, and null is replaced by a
                // default ItemsParameter. Storing does not touch the controls, so ReFreshFormValue
                // must be called to show the new values.
                _parameter = (ItemsParameter)value;
                if (_parameter == null) _parameter = new ItemsParameter();
            }
        }
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.cmbEntity = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbProperty = new System.Windows.Forms.ComboBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbCascade = new System.Windows.Forms.ComboBox();
            this.chkInverse = new System.Windows.Forms.CheckBox();
            this.chkCustomCollection = new System.Windows.Forms.CheckBox();
            this.chkMany2Many = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtManyTable = new System.Windows.Forms.TextBox();
            this.txtManyItemField = new System.Windows.Forms.TextBox();
            this.txtManyKeyField = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "集合类型";
            // 
            // cmbEntity
            // 
            this.cmbEntity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEntity.Location = new System.Drawing.Point(59, 0);
            this.cmbEntity.Name = "cmbEntity";
            this.cmbEntity.Size = new System.Drawing.Size(152, 20);
            this.cmbEntity.TabIndex = 3;
            this.cmbEntity.SelectedIndexChanged += new System.EventHandler(this.cmbEntity_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "关联字段";
            // 
            // cmbProperty
            // 
            this.cmbProperty.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProperty.Location = new System.Drawing.Point(59, 26);
            this.cmbProperty.Name = "cmbProperty";
            this.cmbProperty.Size = new System.Drawing.Size(152, 20);
            this.cmbProperty.TabIndex = 5;
            this.cmbProperty.SelectedIndexChanged += new System.EventHandler(this.cmbProperty_SelectedIndexChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new System.Drawing.Point(0, 83);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(136, 18);
            this.checkBox1.TabIndex = 7;
            this.checkBox1.Text = "使用延迟加载(lazy)";
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 25);
            this.label3.TabIndex = 8;
            this.label3.Text = "级连操作cascade";
            // 
            // cmbCascade
            // 
            this.cmbCascade.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCascade.Location = new System.Drawing.Point(59, 52);
            this.cmbCascade.Name = "cmbCascade";
            this.cmbCascade.Size = new System.Drawing.Size(152, 20);
            this.cmbCascade.TabIndex = 9;
            this.cmbCascade.SelectedIndexChanged += new System.EventHandler(this.cmbCascade_SelectedIndexChanged);
            // 
            // chkInverse
            // 
            this.chkInverse.Location = new System.Drawing.Point(0, 105);
            this.chkInverse.Name = "chkInverse";
            this.chkInverse.Size = new System.Drawing.Size(208, 18);
            this.chkInverse.TabIndex = 10;
            this.chkInverse.Text = "由集合的项来维护关系(inverse)";
            this.chkInverse.CheckedChanged += new System.EventHandler(this.chkInverse_CheckedChanged);
            // 
            // chkCustomCollection
            // 
            this.chkCustomCollection.Location = new System.Drawing.Point(142, 83);
            this.chkCustomCollection.Name = "chkCustomCollection";
            this.chkCustomCollection.Size = new System.Drawing.Size(106, 18);
            this.chkCustomCollection.TabIndex = 11;
            this.chkCustomCollection.Text = "使用集合类型";
            this.chkCustomCollection.CheckedChanged += new System.EventHandler(this.chkCustomCollection_CheckedChanged);
            // 
            // chkMany2Many
            // 
            this.chkMany2Many.AutoSize = true;
            this.chkMany2Many.Location = new System.Drawing.Point(0, 127);
            this.chkMany2Many.Name = "chkMany2Many";
            this.chkMany2Many.Size = new System.Drawing.Size(120, 16);
            this.chkMany2Many.TabIndex = 12;
            this.chkMany2Many.Text = "通过多对多表关联";
            this.chkMany2Many.UseVisualStyleBackColor = true;
            this.chkMany2Many.CheckedChanged += new System.EventHandler(this.chkMany2Many_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 13;
            this.label4.Text = "多对多表名";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 40);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 12);
            this.label5.TabIndex = 14;
            this.label5.Text = "关联主表字段";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 65);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 12);
            this.label6.TabIndex = 15;
            this.label6.Text = "关联子项字段";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtManyKeyField);
            this.panel1.Controls.Add(this.txtManyItemField);
            this.panel1.Controls.Add(this.txtManyTable);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Location = new System.Drawing.Point(0, 149);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(286, 93);
            this.panel1.TabIndex = 16;
            this.panel1.Visible = false;
            // 
            // txtManyTable
            // 
            this.txtManyTable.Location = new System.Drawing.Point(79, 8);
            this.txtManyTable.Name = "txtManyTable";
            this.txtManyTable.Size = new System.Drawing.Size(132, 21);
            this.txtManyTable.TabIndex = 16;
            // 
            // txtManyItemField
            // 
            this.txtManyItemField.Location = new System.Drawing.Point(79, 62);
            this.txtManyItemField.Name = "txtManyItemField";
            this.txtManyItemField.Size = new System.Drawing.Size(132, 21);
            this.txtManyItemField.TabIndex = 17;
            // 
            // txtManyKeyField
            // 
            this.txtManyKeyField.Location = new System.Drawing.Point(79, 35);
            this.txtManyKeyField.Name = "txtManyKeyField";
            this.txtManyKeyField.Size = new System.Drawing.Size(132, 21);
            this.txtManyKeyField.TabIndex = 18;
            // 
            // ItemsCustomControl
            // 
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.chkMany2Many);
            this.Controls.Add(this.chkCustomCollection);
            this.Controls.Add(this.chkInverse);
            this.Controls.Add(this.cmbCascade);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbProperty);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbEntity);
            this.Name = "ItemsCustomControl";
            this.Size = new System.Drawing.Size(289, 251);
            this.Load += new System.EventHandler(this.ItemsCustomControl_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        /// <summary>
        /// Refills the entity combo from FrogContext.RootFrogs via EntityTools.BindEntity;
        /// cmbEntity_SelectedIndexChanged casts these items back to Entity.
        /// </summary>
        private void listEntity()
        {
            cmbEntity.Items.Clear();
            EntityTools.BindEntity(cmbEntity, FrogContext.RootFrogs);
        }

        /// <summary>
        /// Lists the ColumnName of each member property of the given entity; the text chosen in
        /// cmbProperty becomes RelationField.
        /// </summary>
        private void listEntityProperty(Entity entity)
        {
            cmbProperty.Items.Clear();
            for (int i = 0; i < entity.MemberPropertys.Count; i++)
                cmbProperty.Items.Add(entity.MemberPropertys[i].ColumnName);

        }

        /// <summary>
        /// Calls CascadeContext.First, then adds each Cascade returned by NextType until it returns
        /// false, so the items are Cascade objects.
        /// </summary>
        private void listCascades()
        {
            CascadeContext.First();
            Cascade cascade;
            while (CascadeContext.NextType(out cascade))
                cmbCascade.Items.Add(cascade);
        }

        /// <summary>
        /// Entity is set before the relation field because selecting an entity fires
        /// cmbEntity_SelectedIndexChanged, which clears and reloads cmbProperty; a field set
        /// earlier would be lost. Setting Checked also fires the check box handlers, which write
        /// the same values back.
        /// </summary>
        public override void ReFreshFormValue()
        {
            checkBox1.Checked = _parameter.Lazy;
            chkInverse.Checked = _parameter.Inverse;
            chkCustomCollection.Checked = _parameter.IsCustomCollection;
            cmbEntity.Text = _parameter.EntityName;
            cmbProperty.Text = _parameter.RelationField;
            chkMany2Many.Checked = _parameter.ByMany;
            txtManyTable.Text = _parameter.ManyTable;
            txtManyItemField.Text = _parameter.ManyItemField;
            txtManyKeyField.Text = _parameter.ManyKeyField;
            // The stored cascade value is looked up to select its Cascade by CascadeText; when the
            // lookup returns null, the combo is left unchanged.
            Cascade cs = CascadeContext.GetCascade(_parameter.Cascade);
            if (cs != null) cmbCascade.Text = cs.CascadeText;
        }

        private void ItemsCustomControl_Load(object sender, System.EventArgs e)
        {
            // Both lists must be filled before ReFreshFormValue, because the combos are drop-down
            // lists and can only select text among their items.
            listEntity();
            listCascades();
            ReFreshFormValue();
        }
        private void cmbProperty_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            _parameter.RelationField = cmbProperty.Text;
        }

        private void cmbEntity_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Records the entity name, then rebuilds the column list for that entity.
            _parameter.EntityName = cmbEntity.Text;
            listEntityProperty((Entity)cmbEntity.SelectedItem);
        }

        private void cmbCascade_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The stored value is the Cascade's CascadeValue, not its display text.
            Cascade cascade = (Cascade)cmbCascade.SelectedItem;
            _parameter.Cascade = cascade.CascadeValue;
        }
        private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
        {
            _parameter.Lazy = checkBox1.Checked;
        }

        private void chkInverse_CheckedChanged(object sender, EventArgs e)
        {
            _parameter.Inverse = chkInverse.Checked;
        }

        private void chkCustomCollection_CheckedChanged(object sender, EventArgs e)
        {
            _parameter.IsCustomCollection = chkCustomCollection.Checked;
        }

        private void chkMany2Many_CheckedChanged(object sender, EventArgs e)
        {
            // Checking many-to-many shows the panel with the table and field boxes and disables
            // the relation-field combo; ByMany itself is read from this box only in the
            // ColumnTypeParameter getter.
            if (chkMany2Many.Checked)
            {
                panel1.Visible = true;
                cmbProperty.Enabled = false;
            }
            else
            {
                panel1.Visible = false;
                cmbProperty.Enabled = true;
            }
        }

        private void txtManyTable_Leave(object sender, EventArgs e)
        {
            resetMany2Many();
        }

        private void resetMany2Many()
        {
        }

        private void txtManyKeyField_Leave(object sender, EventArgs e)
        {
        }

        private void txtManyItemField_Leave(object sender, EventArgs e)
        {
        }
    }
}
