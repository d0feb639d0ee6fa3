/*
 * When Visual Studio connects the add-in, the first active solution project is read, the DTE
 * object and an AppProject (the project's folder plus its default namespace) are stored in the
 * shared static contexts, and the designer form is then shown. The other lifecycle callbacks do
 * nothing.
 */
using System;
using System.IO;
using Extensibility;
using PelnoNia.Generator;
using PelnoNia.Generator.Windows;
using PelnoNia.Generator.Windows.Forms;
using AppContext = PelnoNia.Generator.Windows.AppContext;

namespace PelnoNiaWizard.Init
{
    /// <summary>
    /// Visual Studio 插件：连接时以当前项目打开设计器
    /// </summary>
    public class AddinPlaceholder : IDTExtensibility2
    {
        public void OnConnection(object pApplication, ext_ConnectMode pConnectMode, object pAddInInst, ref Array pCustom)
        {
            EnvDTE.DTE application = (EnvDTE.DTE)pApplication;
            // ActiveSolutionProjects comes back as a plain object, so it is cast to Array before
            // its length is checked.
            Array projects = (Array)application.ActiveSolutionProjects;
            //启动时或没有选中项目：没有可打开的项目
            if (projects.Length == 0)
                return;
            // Only the first selected project is used, even when several are selected.
            EnvDTE.Project project = (EnvDTE.Project)projects.GetValue(0);
            string nameSpace = (string)project.Properties.Item("DefaultNamespace").Value;
            // The contexts are filled before MainForm is constructed.
            AppContext.ApplicationObject = application;
            AppContext.AppProject = new AppProject(Path.GetDirectoryName(project.FullName), nameSpace);
            ProjectContext.NamespaceName = nameSpace;
            // The assembly name is set to the default namespace, not read from a project property.
            ProjectContext.AssemblyName = nameSpace;
            new MainForm().Show();
        }

        public void OnDisconnection(ext_DisconnectMode pRemoveMode, ref Array pCustom)
        {
        }

        public void OnAddInsUpdate(ref Array pCustom)
        {
        }

        public void OnStartupComplete(ref Array pCustom)
        {
        }

        public void OnBeginShutdown(ref Array pCustom)
        {
        }
    }
}
