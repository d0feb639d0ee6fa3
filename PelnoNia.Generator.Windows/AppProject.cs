/*
 * Represents the project the designer works on: its folder, its default namespace, and flags for
 * the framework version and default lazy loading. It can also build the project and check whether
 * an item exists. Both requests first check AppContext.IsRunInWindowForms. When standalone they
 * use only the file system, or do nothing at all for a build. Inside Visual Studio they go through
 * the automation object's solution.
 */
using System;
using System.IO;
using EnvDTE;

namespace PelnoNia.Generator.Windows
{
    /// <summary>
    /// 设计器所打开的项目
    /// </summary>
    public class AppProject
    {
        private string mDefaultNameSpaceName;
        private string mCurrentProjectPath;
        private bool mFramework2_0;
        private bool mDefaultLazy;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pProjectPath">项目目录</param>
        /// <param name="pNameSpaceName">默认名字空间</param>
        public AppProject(string pProjectPath, string pNameSpaceName)
        {
            // The path and namespace are fixed here; only the framework and lazy flags can change
            // later.
            mCurrentProjectPath = pProjectPath;
            mDefaultNameSpaceName = pNameSpaceName;
        }

        /// <summary>
        /// 默认名字空间
        /// </summary>
        public string DefaultNameSpaceName
        {
            get { return mDefaultNameSpaceName; }
        }

        /// <summary>
        /// 项目目录
        /// </summary>
        public string CurrentProjectPath
        {
            get { return mCurrentProjectPath; }
        }

        /// <summary>
        /// 项目名称（项目目录的名称）
        /// </summary>
        public string CurrentProjectName
        {
            // The last path segment, for example "C:\Work\Shop" gives "Shop"; a path ending in a
            // separator gives an empty name.
            get { return Path.GetFileName(mCurrentProjectPath); }
        }

        /// <summary>
        /// 是否是.net 2.0的框架
        /// </summary>
        public bool Framework2_0
        {
            get { return mFramework2_0; }
            set { mFramework2_0 = value; }
        }

        /// <summary>
        /// 默认是否延迟加载
        /// </summary>
        public bool DefaultLazy
        {
            get { return mDefaultLazy; }
            set { mDefaultLazy = value; }
        }

        /// <summary>
        /// 通过Visual Studio生成当前项目；单独运行时没有需要生成的内容
        /// </summary>
        /// <param name="pConfigurationName">配置名称，为空时使用当前配置</param>
        public void Build(string pConfigurationName)
        {
            // When standalone there is nothing to build, so the method returns at once.
            if (AppContext.IsRunInWindowForms)
                return;
            SolutionBuild build = AppContext.ApplicationObject.Solution.SolutionBuild;
            // Builds the first of the active solution projects; if none is selected, GetValue(0)
            // throws.
            Project project = (Project)((Array)AppContext.ApplicationObject.ActiveSolutionProjects).GetValue(0);
            // A null configuration name means the active configuration; the last argument makes
            // the call wait for the build to finish.
            build.BuildProject(pConfigurationName == null ? build.ActiveConfiguration.Name : pConfigurationName, project.UniqueName, true);
        }

        /// <summary>
        /// 项目中是否存在该项；单独运行时为项目目录下的文件
        /// </summary>
        /// <param name="pItemName">项名称（文件名）</param>
        /// <returns></returns>
        public bool IsExist(string pItemName)
        {
            ProjectItem item;
            return IsExist(pItemName, out item);
        }

        /// <summary>
        /// 项目中是否存在该项，存在时返回该项
        /// </summary>
        /// <param name="pItemName">项名称（文件名）</param>
        /// <param name="pProjectItem">找到的项，单独运行时为空</param>
        /// <returns></returns>
        public bool IsExist(string pItemName, out ProjectItem pProjectItem)
        {
            // Set first so that the out parameter is null on the standalone path.
            pProjectItem = null;
            if (AppContext.IsRunInWindowForms)
                return File.Exists(string.Format("{0}\\{1}", mCurrentProjectPath, pItemName));
            // Searches the whole solution for an item with that full path.
            pProjectItem = AppContext.ApplicationObject.Solution.FindProjectItem(string.Format("{0}\\{1}", mCurrentProjectPath, pItemName));
            return pProjectItem != null;
        }
    }
}
