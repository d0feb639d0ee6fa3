/*
 * Edits the member properties of one Entity in a WinForms view. The list view shows the entity's
 * own properties, followed by grey rows for properties gathered from its base entities. Selecting
 * a row first writes the edit fields back to the property shown before, then loads the selected
 * one. The type combo decides which inputs are enabled and whether a type-specific parameter
 * control sits in plCustom. Field Leave events, tab switches, BeforeLeave and Save all go through
 * setPropertyInfo. RefreshFrogObject must bind Entity before the list, New, Delete or Paste can
 * work.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using PelnoNia.Generator;
using PelnoNia.Generator.CodeAttribute;
using PelnoNia.Generator.Windows.Forms.Dialogs;
namespace PelnoNia.Generator.Windows.Forms.Views
{
	/// <summary>
	/// ModifyTableStruct 的摘要说明。
	/// </summary>
	public class ModifyTableStruct : HbmClassView
	{
		#region	私有变量
		/// <summary>
		/// 输入过属性
		/// </summary>
		private bool inputColumnName;
		/// <summary>
		/// 当前属性列表
		/// </summary>
		private MemberPropertyCollection propertyList;
		/// <summary>
		/// 当前属性
		/// </summary>
		private MemberProperty curProperty;
		/// <summary>
		/// 当前类型
		/// </summary>
		private ColumnType curType;

		/// <summary>
		/// Set true only in btnSave_Click when no property is current; while it is true, saving
		/// appends curProperty to propertyList.
		/// </summary>
		private bool bNewing;
		/// <summary>
		/// Index in propertyList of the last property appended by a save; -1 when there is none,
		/// and reset on every refresh.
		/// </summary>
		private int _currentPos;
		/// <summary>
		/// Suffix reported by the type parameter control, appended to the property name to build
		/// the default column name; cleared on every type change.
		/// </summary>
		private string _fieldSuffixName;
		/// <summary>
		/// Parameter editor for the selected column type, hosted in plCustom, or null when that
		/// type needs none.
		/// </summary>
		private ColumnTypeUserControl cusControl;
		private Panel panel1;
		private TextBox txtColumnLength;
		private ComboBox drpColumnType;
		private Label label3;
		private Label label2;
		private Label label1;
		private Button btnNew;
		private Splitter splitter1;
		private TextBox txtPropertyName;
		private Label label4;
		private TextBox txtColumnName;
		private Label label5;
		private TextBox txtDoc;
		private TextBox txtMemo;
		private CheckBox chkPrimaryKey;
		private CheckBox chkUnique;
		private Panel panel2;
		private Button btnDelete;
		private CheckBox chkNotNull;
		private CheckBox chkXmlIg;
		private ListView listView1;
		private Label lblEntityName;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;
		private Button btnCopy;
		private Button btnPas;
		private CheckBox chkAttr;
		private TabControl tabControl1;
		private TabPage tabPage1;
		private TabPage tabPage2;
		private GroupBox plCustom;
		private PasteHelper pasteHelper;
		/// <summary>
		/// One entry for each generator tab whose control was not null; filled by showCustomPageTab
		/// and used to read and write per-property custom attributes.
		/// </summary>
		private List<GeneratorUserControl> curAttCtls;
		private CheckBox chkUpdateIg;
		private CheckBox chkInsertIg;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// 是否按了键盘上移到下一个文本框
		/// </summary>
		private bool isKeyUpToTab = true;
		#endregion

		public ModifyTableStruct()
		{
			InitializeComponent();
			// Stays an empty collection until RefreshFrogObject replaces it with the entity's own
			// property collection.
			propertyList = new MemberPropertyCollection();
			curAttCtls = new List<GeneratorUserControl>();
			cusControl = null;
			_fieldSuffixName = "";
			_currentPos = -1;
			inputColumnName = false;
			bNewing=false;
			pasteHelper=new PasteHelper();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region IFrogView 成员
		/// <summary>
		/// Frog类别
		/// </summary>
		public override string FrogKind
		{
			get{return "HbmClassStruct";}
		}
		/// <summary>
		/// 窗体载入
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ModifyTableStruct_Load(object sender, System.EventArgs e)
		{
			// The type list is filled first. Selecting index 0 fires the type handler, which sets
			// up the inputs before the generator tabs are added.
			this.showTypeList();
			this.showCustomPageTab();
			this.lblEntityName.Text="实体：新建";
		}
		/// <summary>
		/// 关闭编辑区
		/// </summary>
		private void closeEdit(bool pIsClose)
		{
			// Only the type and name inputs are locked. Setting index -1 fires the type handler,
			// which disposes the parameter control and returns early because nothing is selected.
			this.drpColumnType.Enabled=!pIsClose;
			this.txtPropertyName.Enabled=!pIsClose;
			if(pIsClose)
			{
				drpColumnType.SelectedIndex=-1;
				cusControl=null;
				this.plCustom.Controls.Clear();
			}
		}
		/// <summary>
		/// 重新列出属性列表
		/// </summary>
		private void reListProperty()
		{
			// Own properties come first, then inherited ones collected into a CodeAttach. Both
			// kinds keep the property in Tag, so the selection handlers treat them alike.
			listView1.Items.Clear();
			foreach(MemberProperty p in this.Entity.MemberPropertys)
			{
				ListViewItem pListItem = new ListViewItem();
				pListItem.Text =p.PropertyName ;
				pListItem.Tag = p;
				pListItem.SubItems.Add(p.ColumnType.ToString());
				pListItem.SubItems.Add(p.DocDescription);
				listView1.Items.Add(pListItem);
			}
			CodeAttach attach = new CodeAttach();
			EntityContext.GetBaseEntityProperties(FrogContext.RootFrogs,this.Entity.InheritBaseEntities,ref attach);
			foreach (MemberProperty p in attach.MemberProperties)
			{
				ListViewItem pListItem = new ListViewItem();
				pListItem.Text =p.PropertyName ;
				pListItem.Tag = p;
				pListItem.SubItems.Add(p.ColumnType.ToString());
				pListItem.SubItems.Add(p.DocDescription);
				pListItem.ForeColor=Color.Gray;
				listView1.Items.Add(pListItem);
			}
		}
		/// <summary>
		/// 显示属性
		/// </summary>
		private void reShowProperty()
		{
			if(this.listView1.SelectedItems.Count>0)
			{
				ListViewItem pListItem=this.listView1.SelectedItems[0];
				pListItem.Text = this.curProperty.PropertyName;
				// Subitem 1 is the type and subitem 2 the description, matching the order in which
				// reListProperty adds them.
				pListItem.SubItems[1].Text = this.curProperty.ColumnType.ToString();
				pListItem.SubItems[2].Text = this.curProperty.DocDescription;
			}
		}
		/// <summary>
		/// 显示列类型
		/// </summary>
		private void showTypeList()
		{
			// The ColumnType objects themselves are added, so SelectedItem can be cast straight
			// back to ColumnType.
			foreach(System.Collections.Generic.KeyValuePair<string,ColumnType> pType in ColumnTypes.Current)
			{
				drpColumnType.Items.Add(pType.Value);
			}
			if(drpColumnType.Items.Count>0)
				this.drpColumnType.SelectedIndex=0;
		}

		private void showCustomPageTab()
		{
			// A tab is added for each generator even when its control is null, in which case the
			// tab stays empty. Each control gets the generator name, which is later the key for
			// GetCustomAttribute.
			foreach (CodeAttributeGenerator gen in CodeAttributeContext.Current.GetGenerators())
			{
				TabPage pageTab = new TabPage();
				pageTab.Text = "附加："+gen.GeneratorName;
				GeneratorUserControl control = gen.GetGeneratorControl();
				if (control!=null)
				{
					control.Dock = DockStyle.Fill;
					control.GeneratorName= gen.GeneratorName;
					pageTab.Controls.Add(control);
					curAttCtls.Add(control);
				}
				this.tabControl1.TabPages.Add(pageTab);
			}
		}

		/// <summary>
		/// 显示某一属性
		/// </summary>
		/// <param name="pProperty"></param>
		private void showProperty(MemberProperty pProperty)
		{
			// Re-enables editing before filling the fields.
			closeEdit(false);
			curProperty=pProperty;
			this.btnCopy.Enabled=curProperty !=null;
			#region 属性填充
			// On a DropDownList combo, setting Text selects the matching item and fires the type
			// handler. That handler resets the length and may clear the column name, so those
			// fields are filled after this line.
			if(pProperty.ColumnType !=null) drpColumnType.Text =pProperty.ColumnType.ToString();
			txtPropertyName.Text =pProperty.PropertyName;
			// An empty stored column name is shown as the property name.
			this.txtColumnName.Text =pProperty.ColumnName =="" ? pProperty.PropertyName:pProperty.ColumnName;
			txtColumnLength.Text =pProperty.Length.ToString();
			if(this.cusControl!=null)
			{
				// The parameter control was just rebuilt by the type change, so the property's
				// stored parameters are loaded into it and then displayed.
				pProperty.DeSerialColumnTypeParameter(cusControl.ColumnTypeParameter);
				cusControl.ReFreshFormValue();
			}
			chkUnique.Checked =pProperty.IsUnique;
			chkNotNull.Checked =pProperty.NotNull ;
			chkXmlIg.Checked =pProperty.IsXmlIg;
			// If another property already holds the primary key, the box is cleared and disabled.
			// Otherwise the type's CanPrimaryKey decides, and a null type leaves the box
			// untouched.
			if(this.Entity.PrimaryKey!=null && !pProperty.IsPrimaryKey)
			{
				this.chkPrimaryKey.Enabled=false;
				this.chkPrimaryKey.Checked=false;
			}
			else
			{
				if(pProperty.ColumnType != null)
				{
					this.chkPrimaryKey.Enabled=pProperty.ColumnType.CanPrimaryKey;
					this.chkPrimaryKey.Checked=pProperty.IsPrimaryKey;
				}
			}
			this.txtDoc.Text=pProperty.DocDescription;
			this.txtMemo.Text=pProperty.Memo;
			this.chkInsertIg.Checked=pProperty.IgnoreInsert;
			this.chkUpdateIg.Checked=pProperty.IgnoreUpdate;
			// True when the stored property and column names differ, which stops
			// txtPropertyName_KeyUp from overwriting the column name.
			this.inputColumnName= pProperty.PropertyName != pProperty.ColumnName;
			this.chkAttr.Checked=curProperty.IsUseCustomAttr;
			// Each generator control receives the property plus the parameter string and used flag
			// of its own attribute.
			foreach(GeneratorUserControl control in curAttCtls)
			{
				control.MemberProperty=pProperty;
				MemberProperyCustomAttribute attr = curProperty.GetCustomAttribute(control.GeneratorName);
				control.ParameterString=attr.Paramater;
				control.IsUsed=attr.IsUsed;
			}
			#endregion
		}
		/// <summary>
		/// 保存当前属性
		/// </summary>
		private void setPropertyInfo()
		{
			// Without a current property, nothing is written and IsChanged stays as it was.
			if(curProperty == null) return;
			//与名称框离开时相同：不保存与其他属性重名的名称
			if(Entity.MemberPropertys[txtPropertyName.Text] == null)
				curProperty.PropertyName =txtPropertyName.Text ;
			curProperty.ColumnName =txtColumnName.Text ;
			curProperty.ColumnType =(ColumnType)(drpColumnType.SelectedItem) ;
			int tLength;
			// The length changes only when the text parses as an int; for example "abc" keeps the
			// previous length.
			if(int.TryParse(txtColumnLength.Text, out tLength))
				curProperty.Length=tLength;
			curProperty.DocDescription = txtDoc.Text;
			curProperty.Memo = txtMemo.Text;
			curProperty.IsPrimaryKey = chkPrimaryKey.Checked;
			curProperty.IsUnique = chkUnique.Checked ;
			curProperty.NotNull = chkNotNull.Checked ;
			curProperty.IsXmlIg = chkXmlIg.Checked ;
			curProperty.IgnoreInsert=this.chkInsertIg.Checked;
			curProperty.IgnoreUpdate=this.chkUpdateIg.Checked;
			// The parameter control's values are serialized into the property, so they come back
			// on the next showProperty.
			if(cusControl !=null)
				curProperty.SerialColumnTypeParameter(cusControl.ColumnTypeParameter);
			if(bNewing)
			{
				this.propertyList.Add(curProperty);
				this._currentPos=this.propertyList.Count-1;
			}
			foreach(GeneratorUserControl control in curAttCtls)
			{
				MemberProperyCustomAttribute attr = curProperty.GetCustomAttribute(control.GeneratorName);
				attr.Paramater=control.ParameterString;
				attr.IsUsed=control.IsUsed;
				// Attributes left with a null or empty parameter string are removed from the
				// property.
				if(string.IsNullOrEmpty(attr.Paramater))
					curProperty.RemoveCustomAttribute(attr);
			}
			// Runs on every call that has a current property, so each Leave or tab switch marks
			// the view as changed.
			this.Entity.ReSetObject();
			this.IsChanged=true;
		}

		/// <summary>
		/// Writes pending field edits before the view is left.
		/// </summary>
		public override void BeforeLeave()
		{
			this.setPropertyInfo();
		}

		/// <summary>
		/// Writes pending edits first. An entity without a name opens the name dialog and is added
		/// to the current frogs only on OK; base.Save runs in either case.
		/// </summary>
		public override void Save()
		{
			this.setPropertyInfo();
			if(Entity==null) this.Entity=new Entity();
			if(this.Entity.EntityName=="")
			{
				TableNameDialog dlg=new TableNameDialog();
				dlg.Entity =Entity;
				if(dlg.ShowDialog()==DialogResult.OK)
				{
					FrogContext.CurrentFrogs.Add(Entity);
				}
			}
			base.Save();
		}
		/// <summary>
		/// Clears the position and current property, then reads FrogObject as the Entity once
		/// base.RefreshFrogObject has run.
		/// </summary>
		public override void RefreshFrogObject()
		{
			this._currentPos=-1;
			base.RefreshFrogObject ();
			Entity=(Entity)FrogObject;
			this.curProperty=null;
			// Locks the type and name inputs until a row is selected.
			this.closeEdit(true);
			if(Entity !=null)
			{
				// Shares the entity's collection, so additions through propertyList land on the
				// entity.
				this.propertyList = Entity.MemberPropertys ;
				this.reListProperty();
				this.lblEntityName.Text=string.Format("实体：{0} [{1}]",Entity.EntityName,Entity.DocDescription);
			}
			// Paste is offered only when a property has been copied; Copy waits for a selection.
			this.btnPas.Enabled=AppContext.CopyProperty!=null;
			this.btnCopy.Enabled=false;
		}
		#endregion
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.plCustom = new System.Windows.Forms.GroupBox();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.chkNotNull = new System.Windows.Forms.CheckBox();
			this.chkAttr = new System.Windows.Forms.CheckBox();
			this.chkUnique = new System.Windows.Forms.CheckBox();
			this.chkXmlIg = new System.Windows.Forms.CheckBox();
			this.chkPrimaryKey = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.drpColumnType = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtPropertyName = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.txtDoc = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtColumnName = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtColumnLength = new System.Windows.Forms.TextBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.txtMemo = new System.Windows.Forms.TextBox();
			this.btnCopy = new System.Windows.Forms.Button();
			this.btnPas = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnNew = new System.Windows.Forms.Button();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel2 = new System.Windows.Forms.Panel();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.lblEntityName = new System.Windows.Forms.Label();
			this.chkUpdateIg = new System.Windows.Forms.CheckBox();
			this.chkInsertIg = new System.Windows.Forms.CheckBox();
			this.panel1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.plCustom);
			this.panel1.Controls.Add(this.tabControl1);
			this.panel1.Controls.Add(this.btnCopy);
			this.panel1.Controls.Add(this.btnPas);
			this.panel1.Controls.Add(this.btnDelete);
			this.panel1.Controls.Add(this.btnNew);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 176);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(472, 280);
			this.panel1.TabIndex = 3;
			// 
			// plCustom
			// 
			this.plCustom.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.plCustom.Location = new System.Drawing.Point(214, 48);
			this.plCustom.Name = "plCustom";
			this.plCustom.Size = new System.Drawing.Size(247, 224);
			this.plCustom.TabIndex = 26;
			this.plCustom.TabStop = false;
			this.plCustom.Text = "类型参数";
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Location = new System.Drawing.Point(0, 1);
			this.tabControl1.Multiline = true;
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(212, 271);
			this.tabControl1.TabIndex = 25;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.chkInsertIg);
			this.tabPage1.Controls.Add(this.chkUpdateIg);
			this.tabPage1.Controls.Add(this.chkNotNull);
			this.tabPage1.Controls.Add(this.chkAttr);
			this.tabPage1.Controls.Add(this.chkUnique);
			this.tabPage1.Controls.Add(this.chkXmlIg);
			this.tabPage1.Controls.Add(this.chkPrimaryKey);
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Controls.Add(this.drpColumnType);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Controls.Add(this.txtPropertyName);
			this.tabPage1.Controls.Add(this.label5);
			this.tabPage1.Controls.Add(this.txtDoc);
			this.tabPage1.Controls.Add(this.label4);
			this.tabPage1.Controls.Add(this.txtColumnName);
			this.tabPage1.Controls.Add(this.label3);
			this.tabPage1.Controls.Add(this.txtColumnLength);
			this.tabPage1.Location = new System.Drawing.Point(4, 21);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(204, 246);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "字段属性";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// chkNotNull
			// 
			this.chkNotNull.Location = new System.Drawing.Point(145, 8);
			this.chkNotNull.Name = "chkNotNull";
			this.chkNotNull.Size = new System.Drawing.Size(48, 24);
			this.chkNotNull.TabIndex = 2;
			this.chkNotNull.Text = "非空";
			this.chkNotNull.Click += new System.EventHandler(this.chkNotNull_Click);
			// 
			// chkAttr
			// 
			this.chkAttr.AutoSize = true;
			this.chkAttr.Location = new System.Drawing.Point(110, 181);
			this.chkAttr.Name = "chkAttr";
			this.chkAttr.Size = new System.Drawing.Size(72, 16);
			this.chkAttr.TabIndex = 9;
			this.chkAttr.Text = "字段附加";
			this.chkAttr.UseVisualStyleBackColor = true;
			this.chkAttr.CheckedChanged += new System.EventHandler(this.chkAttr_CheckedChanged);
			// 
			// chkUnique
			// 
			this.chkUnique.Location = new System.Drawing.Point(62, 6);
			this.chkUnique.Name = "chkUnique";
			this.chkUnique.Size = new System.Drawing.Size(77, 24);
			this.chkUnique.TabIndex = 1;
			this.chkUnique.Text = "有唯一值";
			this.chkUnique.Click += new System.EventHandler(this.chkUnique_Click);
			// 
			// chkXmlIg
			// 
			this.chkXmlIg.Location = new System.Drawing.Point(6, 178);
			this.chkXmlIg.Name = "chkXmlIg";
			this.chkXmlIg.Size = new System.Drawing.Size(104, 24);
			this.chkXmlIg.TabIndex = 8;
			this.chkXmlIg.Text = "不作XML序列化";
			this.chkXmlIg.Click += new System.EventHandler(this.chkXmlIg_Click);
			// 
			// chkPrimaryKey
			// 
			this.chkPrimaryKey.Location = new System.Drawing.Point(3, 6);
			this.chkPrimaryKey.Name = "chkPrimaryKey";
			this.chkPrimaryKey.Size = new System.Drawing.Size(56, 24);
			this.chkPrimaryKey.TabIndex = 0;
			this.chkPrimaryKey.Text = "主键";
			this.chkPrimaryKey.Click += new System.EventHandler(this.chkPrimaryKey_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 41);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(29, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "类型";
			// 
			// drpColumnType
			// 
			this.drpColumnType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.drpColumnType.Location = new System.Drawing.Point(62, 38);
			this.drpColumnType.Name = "drpColumnType";
			this.drpColumnType.Size = new System.Drawing.Size(121, 20);
			this.drpColumnType.TabIndex = 3;
			this.drpColumnType.SelectedIndexChanged += new System.EventHandler(this.drpColumnType_SelectedIndexChanged);
			this.drpColumnType.Leave += new System.EventHandler(this.txtPropertyText_Leave);
			this.drpColumnType.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtPropertyTextBox_KeyUp);
			this.drpColumnType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPropertyTextBox_KeyDown);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 70);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(53, 12);
			this.label1.TabIndex = 1;
			this.label1.Text = "属性名称";
			// 
			// txtPropertyName
			// 
			this.txtPropertyName.Enabled = false;
			this.txtPropertyName.Location = new System.Drawing.Point(62, 67);
			this.txtPropertyName.Name = "txtPropertyName";
			this.txtPropertyName.Size = new System.Drawing.Size(120, 21);
			this.txtPropertyName.TabIndex = 4;
			this.txtPropertyName.Text = "Proper1";
			this.txtPropertyName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPropertyTextBox_KeyDown);
			this.txtPropertyName.Leave += new System.EventHandler(this.txtPropertyName_Leave);
			this.txtPropertyName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtPropertyName_KeyUp);
			this.txtPropertyName.Enter += new System.EventHandler(this.txtPropertyName_Enter);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(6, 99);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(53, 12);
			this.label5.TabIndex = 10;
			this.label5.Text = "文档说明";
			// 
			// txtDoc
			// 
			this.txtDoc.Location = new System.Drawing.Point(62, 96);
			this.txtDoc.Name = "txtDoc";
			this.txtDoc.Size = new System.Drawing.Size(120, 21);
			this.txtDoc.TabIndex = 5;
			this.txtDoc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPropertyTextBox_KeyDown);
			this.txtDoc.Leave += new System.EventHandler(this.txtPropertyText_Leave);
			this.txtDoc.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtPropertyTextBox_KeyUp);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(6, 157);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(53, 12);
			this.label4.TabIndex = 8;
			this.label4.Text = "字段名称";
			// 
			// txtColumnName
			// 
			this.txtColumnName.Location = new System.Drawing.Point(62, 154);
			this.txtColumnName.Name = "txtColumnName";
			this.txtColumnName.Size = new System.Drawing.Size(120, 21);
			this.txtColumnName.TabIndex = 7;
			this.txtColumnName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPropertyTextBox_KeyDown);
			this.txtColumnName.Leave += new System.EventHandler(this.txtPropertyText_Leave);
			this.txtColumnName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtColumnName_KeyUp);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(6, 124);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(40, 23);
			this.label3.TabIndex = 3;
			this.label3.Text = "长度";
			// 
			// txtColumnLength
			// 
			this.txtColumnLength.Location = new System.Drawing.Point(62, 124);
			this.txtColumnLength.Name = "txtColumnLength";
			this.txtColumnLength.Size = new System.Drawing.Size(120, 21);
			this.txtColumnLength.TabIndex = 6;
			this.txtColumnLength.Text = "0";
			this.txtColumnLength.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPropertyTextBox_KeyDown);
			this.txtColumnLength.Leave += new System.EventHandler(this.txtPropertyText_Leave);
			this.txtColumnLength.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtPropertyTextBox_KeyUp);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.txtMemo);
			this.tabPage2.Location = new System.Drawing.Point(4, 21);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(204, 246);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "备注";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// txtMemo
			// 
			this.txtMemo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtMemo.Location = new System.Drawing.Point(3, 3);
			this.txtMemo.Multiline = true;
			this.txtMemo.Name = "txtMemo";
			this.txtMemo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtMemo.Size = new System.Drawing.Size(198, 240);
			this.txtMemo.TabIndex = 0;
			this.txtMemo.Leave += new System.EventHandler(this.txtPropertyName_Leave);
			// 
			// btnCopy
			// 
			this.btnCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCopy.Location = new System.Drawing.Point(374, 8);
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Size = new System.Drawing.Size(39, 23);
			this.btnCopy.TabIndex = 23;
			this.btnCopy.Text = "复制";
			this.btnCopy.UseVisualStyleBackColor = true;
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// btnPas
			// 
			this.btnPas.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPas.Location = new System.Drawing.Point(419, 8);
			this.btnPas.Name = "btnPas";
			this.btnPas.Size = new System.Drawing.Size(42, 23);
			this.btnPas.TabIndex = 22;
			this.btnPas.Text = "粘帖";
			this.btnPas.UseVisualStyleBackColor = true;
			this.btnPas.Click += new System.EventHandler(this.btnPas_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDelete.Location = new System.Drawing.Point(328, 8);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(40, 24);
			this.btnDelete.TabIndex = 18;
			this.btnDelete.Text = "删除";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnNew
			// 
			this.btnNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnNew.Location = new System.Drawing.Point(280, 8);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new System.Drawing.Size(40, 24);
			this.btnNew.TabIndex = 0;
			this.btnNew.Text = "新建";
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 173);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(472, 3);
			this.splitter1.TabIndex = 4;
			this.splitter1.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel2.Controls.Add(this.listView1);
			this.panel2.Controls.Add(this.lblEntityName);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(472, 173);
			this.panel2.TabIndex = 5;
			// 
			// listView1
			// 
			this.listView1.AllowDrop = true;
			this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.Location = new System.Drawing.Point(0, 23);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(468, 146);
			this.listView1.TabIndex = 1;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			this.listView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.listView1_DragDrop);
			this.listView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.listView1_DragEnter);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "名称";
			this.columnHeader1.Width = 120;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "类型";
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "说明";
			this.columnHeader3.Width = 200;
			// 
			// lblEntityName
			// 
			this.lblEntityName.BackColor = System.Drawing.Color.MidnightBlue;
			this.lblEntityName.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblEntityName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lblEntityName.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.lblEntityName.Location = new System.Drawing.Point(0, 0);
			this.lblEntityName.Name = "lblEntityName";
			this.lblEntityName.Size = new System.Drawing.Size(468, 23);
			this.lblEntityName.TabIndex = 0;
			this.lblEntityName.Text = "label6";
			this.lblEntityName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkUpdateIg
			// 
			this.chkUpdateIg.AutoSize = true;
			this.chkUpdateIg.Location = new System.Drawing.Point(6, 208);
			this.chkUpdateIg.Name = "chkUpdateIg";
			this.chkUpdateIg.Size = new System.Drawing.Size(84, 16);
			this.chkUpdateIg.TabIndex = 11;
			this.chkUpdateIg.Text = "忽略Update";
			this.chkUpdateIg.UseVisualStyleBackColor = true;
			this.chkUpdateIg.CheckedChanged += new System.EventHandler(this.chkUpdateIg_CheckedChanged);
			// 
			// chkInsertIg
			// 
			this.chkInsertIg.AutoSize = true;
			this.chkInsertIg.Location = new System.Drawing.Point(109, 208);
			this.chkInsertIg.Name = "chkInsertIg";
			this.chkInsertIg.Size = new System.Drawing.Size(84, 16);
			this.chkInsertIg.TabIndex = 12;
			this.chkInsertIg.Text = "忽略Insert";
			this.chkInsertIg.UseVisualStyleBackColor = true;
			this.chkInsertIg.CheckedChanged += new System.EventHandler(this.chkInsertIg_CheckedChanged);
			// 
			// ModifyTableStruct
			// 
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panel1);
			this.Name = "ModifyTableStruct";
			this.Size = new System.Drawing.Size(472, 456);
			this.Load += new System.EventHandler(this.ModifyTableStruct_Load);
			this.panel1.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region	按钮处理
		/// <summary>
		/// 新建
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnNew_Click(object sender, System.EventArgs e)
		{
			// An empty entity gets "ID" as an Int32 primary key. Otherwise "Property1" uses the
			// default length of curType and the selected type with its current parameters.
			MemberProperty pProperty=new MemberProperty();
			if(this.Entity.MemberPropertys.Count==0)
			{
				pProperty.PropertyName="ID";
				pProperty.IsPrimaryKey=true;
				pProperty.DocDescription="主键";
				pProperty.ColumnType=ColumnTypes.GetType("Int32");
			}
			else
			{
				pProperty.PropertyName="Property1";
				pProperty.Length=this.curType.DefaultLength;
				if(drpColumnType.SelectedItem !=null)
				{
					pProperty.ColumnType =(ColumnType)this.drpColumnType.SelectedItem;
					if(cusControl !=null)
					pProperty.SerialColumnTypeParameter(this.cusControl.ColumnTypeParameter);
				}
			}
			// The property joins the entity before it is shown. Selecting its new row then fires
			// the selection handler, which saves and shows it again.
			this.Entity.MemberPropertys.Add(pProperty);

			this.showProperty(pProperty) ;
			//重新刷新属性列表
			ListViewItem pListItem=new ListViewItem();
			pListItem.Text=curProperty.PropertyName;
			pListItem.Tag=curProperty;
			pListItem.SubItems.Add(curProperty.ColumnType.ToString());
			pListItem.SubItems.Add(curProperty.DocDescription);
			this.listView1.Items.Add(pListItem);
			pListItem.Selected=true;//自动选择
			// Stays false until the next KeyDown in an input, so a pending Return KeyUp in the
			// type combo does not send a Tab.
			this.isKeyUpToTab=false;
			drpColumnType.Focus();
		}
		/// <summary>
		/// 保存
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			//新建
			if(curProperty == null)
			{
				// With nothing current, a fresh property is started. The duplicate-name check
				// below applies only in that new case.
				bNewing=true;
				curProperty=new MemberProperty();
			}
			MemberProperty pProperty = propertyList[txtPropertyName.Text];
			if(pProperty!=null && bNewing)
			{
				MessageBox.Show("已存在同名属性，请换一个属性名称","已存在同名属性",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				txtPropertyName.Focus();
				return;
			}
			curProperty.PropertyName =txtPropertyName.Text ;
			curProperty.ColumnName =txtColumnName.Text ;
			curProperty.ColumnType =(ColumnType)(drpColumnType.SelectedItem) ;
			int tLength;
			if(int.TryParse(txtColumnLength.Text, out tLength))
				curProperty.Length=tLength;
			curProperty.DocDescription = txtDoc.Text;
			curProperty.Memo = txtMemo.Text;
			curProperty.IsPrimaryKey = chkPrimaryKey.Checked;
			curProperty.IsUnique = chkUnique.Checked ;
			curProperty.NotNull = chkNotNull.Checked ;
			curProperty.IsXmlIg = chkXmlIg.Checked ;
			if(cusControl!=null)
				curProperty.SerialColumnTypeParameter(cusControl.ColumnTypeParameter);
			if(bNewing)
			{
				this.propertyList.Add(curProperty);
				this._currentPos=this.propertyList.Count-1;
			}
			// Lets the entity recompute its primary key after the flag may have changed, then
			// rebuilds the list.
			this.Entity.ResetPrimaryKey();
			this.IsChanged=true;
			bNewing=false;
			this.reListProperty();
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// Removes the property currently shown, along with the selected row.
			if(this.listView1.SelectedItems.Count>0)
			{
				this.Entity.MemberPropertys.Remove(this.curProperty);
				this.IsChanged=true;
				ListViewItem pListItem=this.listView1.SelectedItems[0];
				this.listView1.Items.Remove(pListItem);
			}
		}
		#endregion
		/// <summary>
		/// 当类型选择变化时的处理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void drpColumnType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The old parameter control is disposed before any new one is built. The early return
			// covers the -1 index that closeEdit sets.
			if(cusControl!=null)
				cusControl.Dispose();
			plCustom.Controls.Clear();
			_fieldSuffixName="";
			if(drpColumnType.SelectedItem ==null) return;
			curType=(ColumnType)drpColumnType.SelectedItem;
			reSetColumnInput(curType);
		}
		/// <summary>
		/// 在类型选择变化时的输入变化
		/// </summary>
		/// <param name="pColumnType"></param>
		private void reSetColumnInput(ColumnType pColumnType)
		{
			// Length is editable only when the type needs it, and its text is reset to the type's
			// default. Types without a column clear and lock the column name.
			txtColumnLength.Enabled = pColumnType.NeedLength;
			txtColumnLength.Text = pColumnType.DefaultLength.ToString();
			if(pColumnType.NotNeedColumn) 
				this.txtColumnName.Text="";
			this.txtColumnName.Enabled= !pColumnType.NotNeedColumn;
			if(pColumnType.NeedBuildCustomShowControl)
			{
				// A fresh control with a new parameter object is built for each type change; its
				// suffix event feeds _fieldSuffixName.
				cusControl= pColumnType.BuildCustomShowControl(null);
				cusControl.Dock=DockStyle.Fill;
				cusControl.OnSuffixChanged +=new SuffixHandler(cusControl_OnSuffixChanged);
				cusControl.ColumnTypeParameter=pColumnType.NewParameter();
				this.plCustom.Controls.Add(cusControl);
			}
			else
			{
				cusControl=null;
			}
			// Types that cannot be keys uncheck the box, and with no Entity it is unchecked. A key
			// held by another property disables it; otherwise it is enabled.
			if(!pColumnType.CanPrimaryKey)
			{
				this.chkPrimaryKey.Checked=false;
			}
			else
			{
				if(this.Entity==null)
				{	this.chkPrimaryKey.Checked=false;}
				else
				{
					if(this.Entity.PrimaryKey!=null && (curProperty==null || !curProperty.IsPrimaryKey))
						this.chkPrimaryKey.Enabled=false;
					else
						this.chkPrimaryKey.Enabled=pColumnType.CanPrimaryKey;
				}
			}
		}

		#region 按键处理
		/// <summary>
		/// Arms the Return-to-Tab behaviour checked in txtPropertyTextBox_KeyUp.
		/// </summary>
		private void txtPropertyTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this.isKeyUpToTab=true;
		}

		#endregion
		/// <summary>
		/// 特例处理中选择发生变化后的事件处理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cusControl_OnSuffixChanged(object sender, SuffixEventArgs e)
		{
			_fieldSuffixName=e.Suffix;
		}

		private void txtPropertyName_Enter(object sender, System.EventArgs e)
		{
			// Selects the whole name on entry so typing replaces it.
			this.txtPropertyName.Select(0,this.txtPropertyName.Text.Length);
		}

		private void txtColumnName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Any key typed here marks the column name as entered by hand.
			this.inputColumnName=true;
		}

		private void txtPropertyName_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// While the column name is not hand-entered and the type has a column, it mirrors the
			// property name plus the suffix; "Age" with suffix "X" gives "AgeX". Return here
			// always sends Tab.
			if(!this.inputColumnName)
			{
				if(!curType.NotNeedColumn)
					this.txtColumnName.Text =this.txtPropertyName.Text +this._fieldSuffixName;
			}
			if(e.KeyCode==Keys.Return)
			{
				SendKeys.Send("{TAB}");
			}
		}

		private void txtColumnName_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Text equal to the property name counts as not hand-entered, so typing it back
			// restores mirroring. Return moves focus to New.
			this.inputColumnName=!txtColumnName.Text.Equals(this.txtPropertyName.Text);
			if(e.KeyCode == Keys.Return)
				this.btnNew.Focus();
		}

		private void txtPropertyTextBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Tabs only when armed by a KeyDown, which btnNew_Click suppresses.
			if(this.isKeyUpToTab && e.KeyCode==Keys.Return)
			{
                SendKeys.Send("{TAB}");
			}
		}

		#region 界面操作事件处理
		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(listView1.SelectedItems.Count > 0)
			{
				//先保存上一个属性，避免丢失信息。
				setPropertyInfo();
				// setPropertyInfo has already run against the previous curProperty while the
				// fields still held its values, so nothing is lost before the new row loads.
				ListViewItem pListItem =this.listView1.SelectedItems[0];
				MemberProperty pProperty =(MemberProperty)pListItem.Tag ;
				this.showProperty(pProperty) ;
			}
		}

		/// <summary>
		/// Saves the fields and refreshes the selected row's text.
		/// </summary>
		private void txtPropertyText_Leave(object sender, System.EventArgs e)
		{
			setPropertyInfo();
			this.reShowProperty();
		}
		private void txtPropertyName_Leave(object sender, System.EventArgs e)
		{
			// An unchanged name does nothing. A clashing name warns and keeps focus without
			// renaming.
			if(curProperty ==null) return;
			if(curProperty.PropertyName ==txtPropertyName.Text) return;
			MemberProperty pProp = Entity.MemberPropertys[this.txtPropertyName.Text] ;
			if(pProp!=null)
			{
				MessageBox.Show("同名属性已存在，请使用其他名称","重名",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				txtPropertyName.Focus();
				return;
			}
			curProperty.PropertyName =txtPropertyName.Text ;
			// A column name that was not hand-entered is cleared, so showProperty then displays
			// the property name instead.
			if(!inputColumnName)
				curProperty.ColumnName="";
			IsChanged=true;
			reShowProperty();
		}
		#region 操作属性
		/// <summary>
		/// Check boxes write straight to the current property, without waiting for setPropertyInfo.
		/// </summary>
		private void chkNotNull_Click(object sender, System.EventArgs e)
		{
			if(this.curProperty!=null)
				curProperty.NotNull =chkNotNull.Checked;
		}

		private void chkUnique_Click(object sender, System.EventArgs e)
		{
			if(this.curProperty!=null)
				curProperty.IsUnique =chkUnique.Checked;
		}

		private void chkPrimaryKey_Click(object sender, System.EventArgs e)
		{
			if(this.curProperty!=null)
				curProperty.IsPrimaryKey =chkPrimaryKey.Checked;
		}

		private void chkXmlIg_Click(object sender, System.EventArgs e)
		{
			if(this.curProperty!=null)
				curProperty.IsXmlIg =chkXmlIg.Checked;
		}
		private void btnCopy_Click(object sender, System.EventArgs e)
		{
			// AppContext keeps the copied property so the Paste button can use it; it is also
			// handed to pasteHelper, whose selection form is then shown.
			AppContext.CopyProperty=this.curProperty;
			pasteHelper.AddPaste(this.curProperty);
			pasteHelper.ShowSelectForm();
		}

		private void btnPas_Click(object sender, System.EventArgs e)
		{
			this.PasteMemberProperty(AppContext.CopyProperty);
		}
		private void chkAttr_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.curProperty!=null)
				this.curProperty.IsUseCustomAttr=chkAttr.Checked;
		}
		/// <summary>
		/// Switching tabs writes pending edits.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.setPropertyInfo();
		}

		#endregion

		#endregion
#region 拖放事件
		private void listView1_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Only ListViewItem payloads get the Move effect; anything else leaves the effect
			// unchanged, and the drop handler ignores it.
			if (e.Data.GetDataPresent(typeof(ListViewItem)))
				e.Effect = DragDropEffects.Move;
		}
		private void listView1_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(e.Effect != DragDropEffects.Move) return;
			Object pObj=e.Data.GetData(typeof(ListViewItem));
			if(pObj==null) return;
			ListViewItem pItem = (ListViewItem)pObj;
			// The dropped item's Tag is pasted only when it holds a MemberProperty.
			MemberProperty pProperty=pItem.Tag as MemberProperty;
			if(pProperty !=null)
				this.PasteMemberProperty(pProperty);
		}

		private void PasteMemberProperty(MemberProperty pMemberProperty)
		{
			if(pMemberProperty==null) return;
			// Rejected when the collection reports it already contains the property; otherwise it
			// is added, marked changed, and the list is rebuilt.
			if(Entity.MemberPropertys.Contains(pMemberProperty))
			{
				MessageBox.Show(string.Format("{0}的属性名已存在，不能再次添加",pMemberProperty.PropertyName));
				return;
			}
			Entity.MemberPropertys.Add(pMemberProperty);
			this.IsChanged=true;
			this.reListProperty();
		}
		#endregion

		/// <summary>
		/// Written immediately, like the other check boxes.
		/// </summary>
		private void chkUpdateIg_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.curProperty!=null)
				this.curProperty.IgnoreUpdate =this.chkUpdateIg.Checked;
		}

		/// <summary>
		/// Written immediately; setPropertyInfo later writes the same value again.
		/// </summary>
		private void chkInsertIg_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.curProperty!=null)
				this.curProperty.IgnoreInsert =this.chkInsertIg.Checked;
		}
	}
}
