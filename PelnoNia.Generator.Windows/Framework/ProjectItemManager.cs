/*
 * Writes generated files either straight to the project folder or, when hosted inside Visual
 * Studio, through the DTE automation model. Export picks the route from
 * AppContext.IsRunInWindowForms: the standalone route writes the file, while the hosted route
 * replaces the text of an existing project item in its editor and saves it, or for a new item
 * writes the file and then adds it to the project. Errors from writing or adding are shown in a
 * message box and not rethrown.
 */
using System;
using System.Windows.Forms;
using EnvDTE;

namespace PelnoNia.Generator.Windows.Framework
{
    /// <summary>
    /// 项目项管理：单独运行时输出到项目目录，在Visual Studio中运行时通过自动化对象输出到项目
    /// </summary>
    public class ProjectItemManager
    {
        /// <summary>
        /// 输出一个项目项，已存在时替换其内容
        /// </summary>
        /// <param name="pItemName">项名称（文件名）</param>
        /// <param name="pItemContent">项内容</param>
        public static void Export(string pItemName, string pItemContent)
        {
            if (AppContext.IsRunInWindowForms)
                ExportToFile(pItemName, pItemContent);
            else
                SaveOrUpdateItemText(pItemName, pItemContent);
        }

        /// <summary>
        /// 项目中是否已存在该项
        /// </summary>
        /// <param name="pItemName">项名称（文件名）</param>
        /// <returns></returns>
        public static bool Exist(string pItemName)
        {
            return AppContext.AppProject.IsExist(pItemName);
        }

        /// <summary>
        /// 把内容写到项目目录下的文件
        /// </summary>
        /// <param name="pFileName">文件名</param>
        /// <param name="pContent">文件内容</param>
        public static void ExportToFile(string pFileName, string pContent)
        {
            // The path joins the project folder and the name with a backslash, e.g. C:\Shop and
            // Order.cs give C:\Shop\Order.cs; append is false, so an existing file is overwritten,
            // in the system's default ANSI encoding.
            string filename = string.Format("{0}\\{1}", AppContext.AppProject.CurrentProjectPath, pFileName);
            System.IO.StreamWriter mStreamWriter = null;
            try
            {
                mStreamWriter = new System.IO.StreamWriter(filename, false, System.Text.Encoding.Default);
                mStreamWriter.Write(pContent);
            }
            catch (Exception ex)
            {
                MessageBox.Show("输出出错：" + ex.Message);
            }
            finally
            {
                // Closes the writer even after a failure so the file handle is released.
                if (mStreamWriter != null) mStreamWriter.Close();
            }
        }

        /// <summary>
        /// 把内容写到项目目录下的文件，并添加到当前项目
        /// </summary>
        /// <param name="pItemName">项名称（文件名）</param>
        /// <param name="pContent">项内容</param>
        public static void ExportToProject(string pItemName, string pContent)
        {
            ExportToFile(pItemName, pContent);
            try
            {
                // Runs after the write, so the file already exists on disk when Visual Studio is
                // asked to add it.
                AppContext.ApplicationObject.ItemOperations.AddExistingItem(
                    string.Format("{0}\\{1}", AppContext.AppProject.CurrentProjectPath, pItemName));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "向项目添加新项时出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 项目中已有该项时替换其文本，否则添加到项目
        /// </summary>
        /// <param name="pItemName">项名称（文件名）</param>
        /// <param name="pContent">项内容</param>
        public static void SaveOrUpdateItemText(string pItemName, string pContent)
        {
            ProjectItem mCurrentProjectItem;
            // The out parameter carries the existing item, used below only when the lookup
            // succeeds.
            if (!AppContext.AppProject.IsExist(pItemName, out mCurrentProjectItem))
            {
                ExportToProject(pItemName, pContent);
                return;
            }
            // Document is used below, so the item is opened in its primary view when no view of it
            // is open.
            if (!mCurrentProjectItem.get_IsOpen(EnvDTE.Constants.vsViewKindAny))
                mCurrentProjectItem.Open(EnvDTE.Constants.vsViewKindPrimary);
            mCurrentProjectItem.Document.Activate();

            EnvDTE.TextDocument mCurDocument = (EnvDTE.TextDocument)mCurrentProjectItem.Document.Object("TextDocument");
            EnvDTE.TextSelection mTextSelection = mCurDocument.Selection;
            // Selecting all and deleting empties the buffer; inserting at the start point then
            // makes pContent the whole text before the save.
            mTextSelection.SelectAll();
            mTextSelection.Delete();
            mCurDocument.StartPoint.CreateEditPoint().Insert(pContent);
            mCurrentProjectItem.Document.Save();
        }
    }
}
