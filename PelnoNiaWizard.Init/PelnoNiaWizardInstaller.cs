/*
 * Installer that copies an .AddIn XML file from the install directory into each target IDE's
 * Addins folder under the user's Documents folder, rewriting its Assembly entry to an absolute
 * path. Uninstall deletes those copies. The target IDE folders come from the pipe-separated
 * "targetide" parameter, which defaults to "Visual Studio 2008". Uninstall builds the same paths
 * as Install, so it must get the same targetide value to remove the same files.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Configuration.Install;
using System.ComponentModel;

namespace PelnoNiaWizard.Init
{
    /// <summary>
    /// 定义一个安装类
    /// </summary>
    [RunInstaller(true)]
    public class PelnoNiaWizardInstaller : Installer
    {
        /// <summary>
        /// Both the source file in the install directory and the copies in the Addins folders use
        /// this name.
        /// </summary>
        public const string ADDIN_FILE_NAME = "PelnoNiaWizard.AddIn";

        private IContainer components = null;

        /// <summary>
        /// 构造方法
        /// </summary>
        public PelnoNiaWizardInstaller()
        {
            InitializeComponent();
        }

        /// <summary> Installs this object. </summary>
        /// <param name="stateSaver"> State of the saver. </param>
        public override void Install(IDictionary stateSaver)
        {
            string targetide = Context.Parameters["targetide"];
            // A missing or empty parameter falls back to a single target folder.
            if (string.IsNullOrEmpty(targetide)) targetide = "Visual Studio 2008";
            // For example, "Visual Studio 2008|Visual Studio 2010" gives two folders, and the file
            // is copied into each.
            string[] rTarget = targetide.Split('|');
            for (int rIndex = 0; rIndex < rTarget.Length; rIndex++)
            {
                copyAddinFile(rTarget[rIndex]);
            }
        }

        /// <summary> Uninstalls. </summary>
        /// <param name="savedState"> State of the saved. </param>
        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            // 执行卸载文件，与安装时相同的目标IDE
            string targetide = Context.Parameters["targetide"];
            if (string.IsNullOrEmpty(targetide)) targetide = "Visual Studio 2008";
            foreach (string rTarget in targetide.Split('|')) deleAddinFile(rTarget);

            // The base uninstall runs only after the add-in files have been removed.
            base.Uninstall(savedState);
        }

        private void deleAddinFile(string pProgramFold)
        {
            // The placeholders are out of order: {0} is Documents, {2} is the IDE folder and {1}
            // is the file name, e.g. Documents\Visual Studio 2008\Addins\PelnoNiaWizard.AddIn.
            string rFileName = string.Format("{0}\\{2}\\Addins\\{1}", Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), ADDIN_FILE_NAME, pProgramFold);
            FileInfo rInfo = new FileInfo(rFileName);
            if (rInfo.Exists)
            {
                // Delete failures are swallowed, so uninstall continues with the remaining
                // targets.
                try
                {
                    rInfo.Delete();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Executes the copy addin file operation.
        /// </summary>
        /// <param name="pProgramFold">
        /// The program fold.
        /// </param>
        /// <exception cref="Exception">
        /// The add-in file was not found in the target directory.
        /// </exception>
        private void copyAddinFile(string pProgramFold)
        {
            string targetdir = Context.Parameters["targetdir"];
            // Without targetdir, nothing is copied and no error is raised.
            if (string.IsNullOrEmpty(targetdir)) return;

            // 加载插件配置文件
            targetdir = targetdir.TrimEnd('\\');
            FileInfo sourceInfo = new FileInfo(targetdir + "\\" + ADDIN_FILE_NAME);
            // A missing source file aborts the install with an exception.
            if (!sourceInfo.Exists) throw new Exception(string.Format("没有找到文件{0}", sourceInfo.FullName));

            // 修改其中的路径
            XmlDocument rDoc = new XmlDocument();
            rDoc.Load(sourceInfo.FullName);
            // If the Extensibility or Addin element is absent, the indexer yields null and the
            // loop throws.
            foreach (XmlNode rItem in rDoc["Extensibility"]["Addin"])
            {
                if (rItem.Name == "Assembly")
                {
                    // A relative name such as "X.dll" becomes targetdir\X.dll; only the first
                    // Assembly element is rewritten.
                    string rTarget = string.Format("{0}\\{1}", targetdir, rItem.InnerText);
                    rItem.InnerText = rTarget;
                    break;
                }
            }

            // 保存到vs的Addins目录中
            string addinFullName = 
                string.Format(
                "{2}\\{0}\\Addins\\{1}",
                pProgramFold,
                ADDIN_FILE_NAME,
                Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));
            FileInfo fileInfo = new FileInfo(addinFullName);
            // The Addins folder is created when it does not exist yet.
            if (!fileInfo.Directory.Exists) fileInfo.Directory.Create();
            // An existing add-in file at this path is overwritten.
            rDoc.Save(addinFullName);
        }

        /// <summary>
        /// 组件释放
        /// </summary>
        /// <param name="disposing">
        /// The disposing.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            /* 释放资源 */
            if (disposing && (components != null))
            {
                // Only the container created in InitializeComponent is disposed here.
                components.Dispose();
            }

            // 调用父类资源释放
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
