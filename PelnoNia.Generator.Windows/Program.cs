/*
 * Starts the designer outside Visual Studio: the project folder and namespace come from the
 * command line and are stored in the shared contexts, then the main form runs with a handler that
 * reports unhandled UI-thread exceptions.
 */
using System;
using System.IO;
using System.Windows.Forms;
using PelnoNia.Generator.Windows.Forms;

namespace PelnoNia.Generator.Windows
{
    /// <summary>
    /// 单独运行设计器：PelnoNia.Generator.Windows.exe 项目目录 [名字空间]
    /// </summary>
    public class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // Trailing separators are trimmed so GetFileName yields the folder name: C:\Work\Shop\
            // gives namespace Shop; with no arguments the current directory is used.
            string path = Path.GetFullPath(args.Length > 0 ? args[0] : ".").TrimEnd('/', '\\');
            string nameSpace = args.Length > 1 ? args[1] : Path.GetFileName(path);
            AppContext.AppProject = new AppProject(path, nameSpace);
            ProjectContext.NamespaceName = nameSpace;
            ProjectContext.AssemblyName = nameSpace;
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            Application.Run(new MainForm());
        }

        /// <summary>
        /// 像 Windows 那样显示事件处理中的错误，程序继续运行
        /// </summary>
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            MessageBox.Show(e.Exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
