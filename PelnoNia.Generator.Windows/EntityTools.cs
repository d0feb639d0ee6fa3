/*
 * Runs a code-generation tool against one entity, either by showing the tool's own dialog or by
 * writing the tool's generated item into the current project. A tool is passed in directly as an
 * ITool, or built from a ToolConfig by loading the named class from an assembly file in
 * AppContext.WorkFold. RunTool asks the tool for a form first. Only when that form is null does it
 * fetch the item name and content and pass them to ProjectItemManager.Export, asking before it
 * replaces an existing item. AppContext.AppProject must be non-null before RunTool or ExsitItem is
 * called, since both read it.
 */
using System;

namespace PelnoNia.Generator.Windows
{
    public class EntityTools
    {
        #region Property
        #region ITool
        /// <summary>
        /// The tool that supplies the form or the item; RunTool dereferences it, so it must be set
        /// before that call.
        /// </summary>
        private ITool _itool;
        public ITool ITool
        {
            get { return _itool; }
            set { _itool = value; }
        }
        #endregion
        #region Entity
        /// <summary>
        /// May be null; RunTool rejects a null entity only when the tool reports IsOnlyForEntity.
        /// </summary>
        private Entity mEntity;
        public Entity Entity
        {
            get { return mEntity; }
            set { mEntity = value; }
        }
        #endregion
        #endregion
        #region Constructor
        public EntityTools(ITool pITool, Entity pEntity)
        {
            this.ITool = pITool;
            this.Entity = pEntity;
        }
        /// <summary>
        /// Builds the tool through CreateITool, so this constructor throws if the assembly file is
        /// missing or the class cannot be created.
        /// </summary>
        public EntityTools(PelnoNia.Generator.Config.ToolConfig pTool, Entity pEntity)
        {
            this.ITool = CreateITool(pTool);
            this.Entity = pEntity;
        }
        #endregion
        #region public void RunTool()
        public void RunTool()
        {
            // Entity-only tools fail here with an exception rather than receiving a null entity.
            if (ITool.IsOnlyForEntity() && this.Entity == null)
                throw new Exception("本工具只为实体对象工作");
            System.CodeDom.Compiler.CodeDomProvider tCodeDomProvider = new Microsoft.CSharp.CSharpCodeProvider();
            System.Windows.Forms.Form tForm = ITool.GetToolForm(Entity, AppContext.AppProject.DefaultNameSpaceName, new Microsoft.CSharp.CSharpCodeProvider());
            // A null form means the tool has no UI, so its item is generated and exported at once.
            if (tForm == null)
            {
                string strItemName = ITool.GetItemName(Entity, tCodeDomProvider);
                // Cancel, which is also the default button (Button2 of OKCancel), keeps the
                // existing item and skips generation entirely.
                if (ExsitItem(strItemName))
                {
                    if (System.Windows.Forms.MessageBox.Show(string.Format("{0}文件已存在，替换请按“确定”键", strItemName),
                "是否替换", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Cancel)
                        return;
                }
                string strItemContent = ITool.GetItemContent(Entity, AppContext.AppProject.DefaultNameSpaceName, tCodeDomProvider);
                Export(strItemName, strItemContent);
                System.Windows.Forms.MessageBox.Show("生成完成");
            }
            else
            {
                // ShowDialog blocks until the tool's form closes; a form shown modally is not
                // disposed on close, hence the explicit Dispose.
                tForm.ShowDialog();
                tForm.Dispose();
            }
        }
        #endregion

        #region Static Methord
        #region ExsitItem
        public static bool ExsitItem(string pItemName)
        {
            // Throws instead of returning false when no project is loaded.
            if (AppContext.AppProject == null) throw new Exception("AppContext.AppProject为空");
            return AppContext.AppProject.IsExist(pItemName);
        }
		#endregion
		#region Export
		public static void Export(string pItemName, string pItemContent)
		{
			PelnoNia.Generator.Windows.Framework.ProjectItemManager.Export(pItemName, pItemContent);
		}
		#endregion
        #region CreateITool
        public static ITool CreateITool(PelnoNia.Generator.Config.ToolConfig pTool)
        {
            // The path is WorkFold and the configured assembly name joined by a backslash, e.g.
            // WorkFold "gen" and Assembly "tools.dll" give "gen\tools.dll".
            string filename = string.Format("{0}\\{1}", AppContext.WorkFold, pTool.Assembly);
            if (!System.IO.File.Exists(filename)) throw new Exception(string.Format("文件{0}不存在"
                , filename));
            try
            {
                // CreateInstanceFrom loads the assembly from that file and creates ClassName with
                // its parameterless constructor; the cast below throws if the class does not
                // implement ITool, and any exception here is rethrown to the caller.
                System.Runtime.Remoting.ObjectHandle oh = System.Activator.CreateInstanceFrom(filename, pTool.ClassName);
                object oRet = oh.Unwrap();
                if (oRet == null) throw new Exception("创建对象失败");
                return (ITool)oRet;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #endregion
    }
}
