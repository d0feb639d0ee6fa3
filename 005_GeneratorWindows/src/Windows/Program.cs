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
            string path = Path.GetFullPath(args.Length > 0 ? args[0] : ".").TrimEnd('/', '\\');
            string nameSpace = args.Length > 1 ? args[1] : Path.GetFileName(path);
            AppContext.AppProject = new AppProject(path, nameSpace);
            ProjectContext.NamespaceName = nameSpace;
            ProjectContext.AssemblyName = nameSpace;
            Application.Run(new MainForm());
        }
    }
}
