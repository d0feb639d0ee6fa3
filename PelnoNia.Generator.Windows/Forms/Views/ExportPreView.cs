/*
 * Preview pane for one entity that shows the generated C# class and, for entities of kind Entity,
 * the generated hbm.xml mapping, and writes both out on Save. RefreshFrogObject takes the selected
 * FrogObject as the entity and collects inherited base-entity properties into a CodeAttach. It
 * renders the class from that, then merges in parent base-entity properties before rendering the
 * mapping; the export methods follow the same two-stage order. Save writes .cs and .hbm.xml files
 * into the project folder when running as a Windows Forms application. Otherwise it edits items in
 * the host IDE project through EnvDTE, reusing existing items and reformatting the class with
 * SmartFormat.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using PelnoNia.Generator.Windows.Framework;
using EnvDTE;

namespace PelnoNia.Generator.Windows.Forms.Views
{
	public class ExportPreView : HbmClassView
    {
        /// <summary>
        /// Version string passed to each HbmGenerator created in this class.
        /// </summary>
        public const string HBML_VERSION_STRING = "2.2";
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtCode;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox txtHbm;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        /// <summary>
        /// Designer component container; it stays null unless the designer adds components, which
        /// is why Dispose checks it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #region Constructor
        /// <summary>
        /// Builds the two read-only text panes; they stay empty until RefreshFrogObject fills them.
        /// </summary>
        public ExportPreView()
        {
            InitializeComponent();
        }
        #endregion
		#region Dispose implement
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
		#endregion
        #region Abstract Methord Implements
        /// <summary>
        /// Base Save runs first; AppContext.IsRunInWindowForms then selects disk files when true
        /// and host project items when false.
        /// </summary>
        public override void Save()
        {
            base.Save();
            if (AppContext.IsRunInWindowForms)
                ExportFileToFold(AppContext.AppProject.DefaultNameSpaceName, base.Entity);
            else
                ExportFileToProject(AppContext.AppProject.DefaultNameSpaceName, base.Entity);
        }
		#endregion
		#region Export File to Fold
		public static void ExportFileToFold(string pNameSpace, Entity pCurEntity)
		{
			CodeAttach pCodeAttach = new CodeAttach();
			// Base Entity int this fram
			EntityContext.GetBaseEntityProperties(FrogContext.RootFrogs, pCurEntity.InheritBaseEntities, ref pCodeAttach);
			// Cur Entity Code
			ExportCodeToFile(AppContext.AppProject.CurrentProjectPath, pNameSpace, pCurEntity, pCodeAttach);
			// All parent entity
			EntityContext.GetParentBaseEntityProperties(FrogContext.RootFrogs, pCurEntity, ref pCodeAttach);
			// The class above was generated before the parent properties were merged, so only the
			// mapping receives them.
			ExportHbmToFile(AppContext.AppProject.CurrentProjectPath, pNameSpace, pCurEntity, pCodeAttach.MemberProperties);
		}
		#endregion
		#region Export File to Project
		public static void ExportFileToProject(string pNameSpace, Entity pCurEntity)
		{
			// Same two-stage property collection as ExportFileToFold, but the output goes into
			// host project items instead of disk files.
			CodeAttach pCodeAttach = new CodeAttach();
			// Base Entity int this fram
			EntityContext.GetBaseEntityProperties(FrogContext.RootFrogs, pCurEntity.InheritBaseEntities, ref pCodeAttach);
			// Cur Entity Code
			ExportCodeToProject(pNameSpace, pCurEntity, pCodeAttach);
			// All parent entity
			EntityContext.GetParentBaseEntityProperties(FrogContext.RootFrogs, pCurEntity, ref pCodeAttach);
			ExportHbmToProject(pNameSpace, pCurEntity, pCodeAttach.MemberProperties);
		}
		#endregion
		#region Export
		#region ExportCodeToProject
		
		public static void ExportCodeToProject(string pNameSpace, Entity pCurEntity, CodeAttach pCodeAttach)
		{
			string strContent = "";
            string strItemName = pCurEntity.EntityName + ".cs";
            string strProjectItemName = "";
			#region Get ProjectItemName
            // The Add New Item template path depends on the host's locale and version: locale 2052
            // uses localized names, with a different path when Version is "9.0", and every other
            // locale uses the English path.
            if (AppContext.ApplicationObject.LocaleID == 2052)
            {
                if (AppContext.ApplicationObject.Version == "9.0")
                    strProjectItemName = "Visual C# 项\\Code\\类";
                else
                    strProjectItemName = "Visual C# 项目项\\类";
            }
            else
            {
                strProjectItemName = "Code\\Code File";
            }
			#endregion
            EnvDTE.TextSelection mTextSelection = null;

            ProjectItem mCurrentProjectItem;
            // An existing item keeps its surrounding text: only the lines inside its class block
            // are removed and the new content is inserted there. The generator gets true here and
            // false for a new item.
            if (AppContext.AppProject.IsExist(strItemName,out mCurrentProjectItem))
			{
				#region Modify Old Item
				strContent = SimpleCodeGenerator.GetCSharpCodeString(pNameSpace, pCurEntity, AppContext.AppProject.DefaultLazy, AppContext.AppProject.Framework2_0, true, pCodeAttach);

				// An empty generated string means there is nothing to write, so the item is left
				// untouched.
				if (strContent == "")
					return;
				// open current Item
				if (!mCurrentProjectItem.get_IsOpen(EnvDTE.Constants.vsViewKindAny))
					mCurrentProjectItem.Open(EnvDTE.Constants.vsViewKindPrimary);
                // The item is opened first when needed so that its Document can be read.
                EnvDTE.TextDocument mTextDocument = (EnvDTE.TextDocument)mCurrentProjectItem.Document.Object("TextDocument");

				deleteOldClassStatementCode(mTextDocument);

                // When a class block was found, the active point is the blank line that
                // deleteOldClassStatementCode leaves between the block's start and end lines.
                EnvDTE.EditPoint mEditPoint = mTextDocument.Selection.ActivePoint.CreateEditPoint();
				// Add class statement
				mEditPoint.Insert(strContent);

				// Activate this Document
				mCurrentProjectItem.Document.Activate();

				#endregion
			}
			else
			{
				#region Create New Item
				strContent = SimpleCodeGenerator.GetCSharpCodeString(pNameSpace, pCurEntity, AppContext.AppProject.DefaultLazy, AppContext.AppProject.Framework2_0, false, pCodeAttach);

				if (strContent == "")
					return;
				try
				{
					// The lines below read ActiveDocument, so they rely on the newly added item
					// becoming the active document.
					AppContext.ApplicationObject.ItemOperations.AddNewItem(strProjectItemName, strItemName);
				}
				catch (Exception ex)
				{
					// A failed add is reported and the method stops before the formatting pass.
					MessageBox.Show(ex.Message, "向项目添加新项时出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				EnvDTE.TextDocument mTextDocument = (EnvDTE.TextDocument)AppContext.ApplicationObject.ActiveDocument.Object("TextDocument");
				mTextSelection = mTextDocument.Selection;

				// The template's default text is cut away, which also places it on the clipboard,
				// so the document holds only the generated content.
				mTextSelection.SelectAll();
				mTextSelection.Cut();

				EnvDTE.EditPoint mEditPoint = mTextDocument.StartPoint.CreateEditPoint();
				mEditPoint.Insert(strContent);
				#endregion
			}
            #region Formatt Code
            EnvDTE.TextDocument mCurCodeTextDocument = (EnvDTE.TextDocument)AppContext.ApplicationObject.ActiveDocument.Object("TextDocument");
            mTextSelection = mCurCodeTextDocument.Selection;
            mTextSelection.SelectAll();
            mTextSelection.SmartFormat();
            mTextSelection.GotoLine(1);
            #endregion 
		}
		#endregion
		#region ExportCodeToFile
		public static void ExportCodeToFile(string pFilePath, string pNameSpace, Entity pCurEntity, CodeAttach pCodeAttach)
		{
			string strContent = "";
			strContent = SimpleCodeGenerator.GetCSharpCodeString(pNameSpace, pCurEntity, AppContext.AppProject.DefaultLazy, AppContext.AppProject.Framework2_0, false, pCodeAttach);

			// The target is the path plus EntityName and ".cs", e.g. path "out" and entity Order
			// give "out\Order.cs".
			string filename = string.Format("{0}\\{1}.cs", pFilePath, pCurEntity.EntityName);
			// Cancel, the default button, keeps the existing file and writes nothing.
			if (System.IO.File.Exists(filename))
			{
				if (MessageBox.Show(string.Format("{0}.cs文件已存是，替换请按“确定”", pCurEntity.EntityName),
					"是否替换", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
				return;
			}
			System.IO.StreamWriter mStreamWriter = null;
			try
			{
				// false overwrites instead of appending; Encoding.Default is the system ANSI code
				// page, unlike the UTF-8 used for the mapping file.
				mStreamWriter = new System.IO.StreamWriter(filename, false, System.Text.Encoding.Default);
				mStreamWriter.Write(strContent);
			}
			catch (Exception ex)
			{
				// Write errors are shown and swallowed, and the finally block still closes the
				// writer.
				MessageBox.Show("输出出错：" + ex.Message);
			}
			finally
			{
				if (mStreamWriter != null) mStreamWriter.Close();
			}
		}
		#endregion
		#region private static void deleteOldClassStatementCode(EnvDTE.TextDocument doc)
		/// <summary>
		/// Removes every line between the last line IsClassStatementStart matches and the last line
		/// IsClassStatementEnd matches, keeping those two lines. It leaves the caret on an empty
		/// line between them for the caller to insert into.
		/// </summary>
		private static void deleteOldClassStatementCode(EnvDTE.TextDocument doc)
		{
			int iStatementStartLine = -1;
			int iStatementEndLine = -1;
			int iBottom = -1;
            EnvDTE.TextSelection mTextSelection = doc.Selection;
            mTextSelection.SelectAll();

			iBottom = mTextSelection.BottomPoint.Line;

			// Each line is selected and tested in turn, and later matches overwrite earlier ones.
			// For example, starts on 3 and 10 with ends on 8 and 20 give start 10 and end 20.
			for (int l = 1; l <= iBottom; l++)
			{
				mTextSelection.GotoLine(l, true);
				if (CodeGenerator.IsClassStatementStart(mTextSelection.Text))
					iStatementStartLine = l;
				if (CodeGenerator.IsClassStatementEnd(mTextSelection.Text))
					iStatementEndLine = l;
			}
			// Nothing is deleted when no start line was found or when the end line does not come
			// after it.
			if (iStatementStartLine == -1) return;
			if (iStatementEndLine <= iStatementStartLine) return;

			mTextSelection.GotoLine(iStatementStartLine + 1);
			for (int l = 1; l < (iStatementEndLine - iStatementStartLine); l++)
			{
				mTextSelection.SelectLine();
				mTextSelection.Delete(1);
			}
			// NewLine opens an empty line above the end line and LineUp moves onto it, so the
			// caller's insert lands inside the block.
			mTextSelection.NewLine();
			mTextSelection.LineUp(false, 1);
		}
		#endregion
		#region ExportHbmToProject
		public static void ExportHbmToProject(string pNameSpace, Entity pCurEntity, MemberPropertyCollection pBaseEntityMemberProperties)
		{
			// Only entities of kind Entity get a mapping; other kinds return without touching the
			// project.
			if (pCurEntity.Kind != EntityKinds.Entity)
				return;

			string strContent = "";
			string strFileName = "";
            string strProjectItemName = "";

			#region Get ProjectItemName
            // Same locale and version rule as in ExportCodeToProject, here picking the XML file
            // template.
            if (AppContext.ApplicationObject.LocaleID == 2052)
            {
                if (AppContext.ApplicationObject.Version == "9.0")
                    strProjectItemName = "Visual C# 项\\Data\\XML 文件";
                else
                    strProjectItemName = "Visual C# 项目项\\XML 文件";
            }
            else
            {
                strProjectItemName = "Data\\Xml File";
            }
			#endregion

			HbmGenerator mHbmGenerator = new HbmGenerator(AppContext.AppProject.DefaultNameSpaceName, pCurEntity, HBML_VERSION_STRING, AppContext.AppProject.DefaultLazy);
			strContent = mHbmGenerator.GenerateCode(pBaseEntityMemberProperties, AppContext.AppProject.Framework2_0);
			if (strContent == "")
				return;
			strFileName = pCurEntity.EntityName + ".hbm.xml";

            ProjectItem mCurrentProjectItem = null;

            // An existing mapping is replaced entirely: its text is deleted, an XML declaration is
            // written, and then the generated content follows.
            if (AppContext.AppProject.IsExist(strFileName,out mCurrentProjectItem))
			{
				if (!mCurrentProjectItem.get_IsOpen(EnvDTE.Constants.vsViewKindAny))
					mCurrentProjectItem.Open(EnvDTE.Constants.vsViewKindPrimary);
				mCurrentProjectItem.Document.Activate();

				// Activate makes this item the ActiveDocument, which this line reads.
				EnvDTE.TextDocument mCurDocument = (EnvDTE.TextDocument)AppContext.ApplicationObject.ActiveDocument.Object("TextDocument");
                EnvDTE.TextSelection mTextSelection = mCurDocument.Selection;

				mTextSelection.SelectAll();
				mTextSelection.Delete();

				mTextSelection.Insert("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
				mTextSelection.NewLine();
				mTextSelection.Insert(strContent);
			}
			else
			{
				try
				{
					// A new item comes from the XML template and gets BuildAction set to 3. The
					// generated content is then appended at its end, after any text the template
					// supplied.
					EnvDTE.ProjectItem mPrjCurrentProjectItem = AppContext.ApplicationObject.ItemOperations.AddNewItem(strProjectItemName, strFileName);
					mPrjCurrentProjectItem.Properties.Item("BuildAction").Value = 3;
					EnvDTE.EditPoint mEditPoint = ((EnvDTE.TextDocument)AppContext.ApplicationObject.ActiveDocument.Object("TextDocument")).EndPoint.CreateEditPoint();
					mEditPoint.Insert(strContent);
				}
				catch (Exception ex)
				{
					// Any failure while adding or writing the item is only reported.
					MessageBox.Show(ex.Message, "向项目添加新项时出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
		#endregion
		#region Export Hbml To File
		public static void ExportHbmToFile(string pFilePath, string pNameSpace, Entity pCurEntity, MemberPropertyCollection pBaseEntityMemberProperties)
		{
			string strContent = "";
			if (pCurEntity.Kind != EntityKinds.Entity)
				return;
			HbmGenerator mHbmGenerator = new HbmGenerator(AppContext.AppProject.DefaultNameSpaceName, pCurEntity, HBML_VERSION_STRING, AppContext.AppProject.DefaultLazy);
			strContent = mHbmGenerator.GenerateCode(pBaseEntityMemberProperties, AppContext.AppProject.Framework2_0);
			// An empty mapping writes no file and skips the replace prompt.
			if (strContent == "")
				return;
			string filename = string.Format("{0}\\{1}.hbm.xml", pFilePath, pCurEntity.EntityName);
			if (System.IO.File.Exists(filename))
			{
				if (MessageBox.Show(string.Format("{0}.hbm.xml文件已存是，替换请按“确定”", pCurEntity.EntityName),
					"是否替换", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
					return;
			}
			System.IO.StreamWriter mStreamWriter = null;
			try
			{
				// UTF-8 matches the encoding named in the declaration written on the first line.
				mStreamWriter = new System.IO.StreamWriter(filename, false, System.Text.Encoding.UTF8);
				mStreamWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
				mStreamWriter.Write(strContent);
			}
			catch (Exception ex)
			{
				MessageBox.Show("输出出错：" + ex.Message);
			}
			finally
			{
				if (mStreamWriter != null) mStreamWriter.Close();
			}
		}
		#endregion
		#endregion
		#region Private Methord
		// Refresh Right Content
		public override void RefreshFrogObject()
		{
			// The selected FrogObject must be an Entity or null. A null entity leaves both text
			// boxes showing their previous content.
			base.RefreshFrogObject();
			base.Entity = (Entity)base.FrogObject;
			if (base.Entity != null)
			{
				CodeAttach pCodeAttach = new CodeAttach();
				// Same two-stage CodeAttach fill as the export methods, so the preview matches
				// what Save writes.
				EntityContext.GetBaseEntityProperties(FrogContext.RootFrogs, base.Entity.InheritBaseEntities, ref pCodeAttach);
				showCode(pCodeAttach);
				// Hbm
				EntityContext.GetParentBaseEntityProperties(FrogContext.RootFrogs, base.Entity, ref pCodeAttach);
				showHbmXml(pCodeAttach.MemberProperties);
			}
		}

		private void showCode(CodeAttach pCodeAttach)
		{
			if (base.Entity == null) return;
			// The group title names the output file, e.g. entity Order shows Order.cs.
			this.groupBox2.Text = string.Format("类文件：{0}.cs", base.Entity.EntityName);
			this.txtCode.Text = SimpleCodeGenerator.GetCSharpCodeString(AppContext.AppProject.DefaultNameSpaceName, base.Entity, AppContext.AppProject.DefaultLazy
				, AppContext.AppProject.Framework2_0, false, pCodeAttach);
		}
		private void showHbmXml(MemberPropertyCollection pBaseEntityMemberProperties)
		{
			if (base.Entity == null)
				return;
			// Kinds other than Entity get a notice instead of mapping text, and the mapping group
			// title is left unchanged.
			if (base.Entity.Kind != EntityKinds.Entity)
			{
				this.txtHbm.Text = "基础实体，不输出hbm.xml";
				return;
			}
			this.groupBox3.Text = string.Format("映射文件：{0}.hbm.xml", base.Entity.EntityName);
			HbmGenerator mHbmGenerator = new HbmGenerator(AppContext.AppProject.DefaultNameSpaceName, base.Entity, HBML_VERSION_STRING, AppContext.AppProject.DefaultLazy);
			this.txtHbm.Text = mHbmGenerator.GenerateCode(pBaseEntityMemberProperties, AppContext.AppProject.Framework2_0);
			
		}
		#endregion
		#region Windows窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.txtCode = new System.Windows.Forms.TextBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.txtHbm = new System.Windows.Forms.TextBox();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.txtCode);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(384, 176);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "类文件（*.cs)";
			// 
			// txtCode
			// 
			this.txtCode.BackColor = System.Drawing.SystemColors.HighlightText;
			this.txtCode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtCode.Location = new System.Drawing.Point(3, 17);
			this.txtCode.Multiline = true;
			this.txtCode.Name = "txtCode";
			this.txtCode.ReadOnly = true;
			this.txtCode.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtCode.Size = new System.Drawing.Size(378, 156);
			this.txtCode.TabIndex = 0;
			this.txtCode.Text = "";
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 176);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(384, 3);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.txtHbm);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox3.Location = new System.Drawing.Point(0, 179);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(384, 261);
			this.groupBox3.TabIndex = 3;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "映射文件（*.hbm.xml)";
			// 
			// txtHbm
			// 
			this.txtHbm.BackColor = System.Drawing.SystemColors.HighlightText;
			this.txtHbm.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtHbm.Location = new System.Drawing.Point(3, 17);
			this.txtHbm.Multiline = true;
			this.txtHbm.Name = "txtHbm";
			this.txtHbm.ReadOnly = true;
			this.txtHbm.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtHbm.Size = new System.Drawing.Size(378, 241);
			this.txtHbm.TabIndex = 0;
			this.txtHbm.Text = "";
			// 
			// ExportPreView
			// 
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.groupBox2);
			this.Name = "ExportPreView";
			this.Size = new System.Drawing.Size(384, 440);
			this.Load += new System.EventHandler(this.ExportPreView_Load);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void ExportPreView_Load(object sender, System.EventArgs e)
		{
			
		}
    }
}
