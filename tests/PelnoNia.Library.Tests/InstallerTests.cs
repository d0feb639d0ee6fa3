/*
 * Runs the wizard installer end to end. A small runner program is compiled once into the test
 * output directory, then launched under mono as a child process whose HOME is a fresh temporary
 * directory. Its arguments are the mode ("install", with any other value meaning uninstall), the
 * target directory and an optional pipe-separated IDE list. run returns the child's standard
 * error, so an empty string means success, and the tests then inspect the Addins folders created
 * under that temporary HOME.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using Microsoft.CSharp;
using PelnoNiaWizard.Init;
using Xunit;

namespace PelnoNia.Library.Tests
{
    public class InstallerTests
    {
        // 安装程序写入“我的文档”(Personal)目录；Mono 在进程启动时取定 HOME，
        // 所以在子进程里以临时目录作 HOME 运行安装与卸载。
        private const string Runner = @"
using System.Collections;
using System.Configuration.Install;
class Run {
    static void Main(string[] a) {
        PelnoNiaWizard.Init.PelnoNiaWizardInstaller installer = new PelnoNiaWizard.Init.PelnoNiaWizardInstaller();
        installer.Context = new InstallContext();
        installer.Context.Parameters[""targetdir""] = a[1];
        if (a.Length > 2) installer.Context.Parameters[""targetide""] = a[2];
        if (a[0] == ""install"") installer.Install(new Hashtable()); else installer.Uninstall(null);
    }
}";

        private static readonly string Bin = System.AppDomain.CurrentDomain.BaseDirectory;

        private static string run(string pHome, params string[] pArgs)
        {
            string exe = Path.Combine(Bin, "InstallerRun.exe");
            // The runner is compiled only when the exe is missing, so later calls and later tests
            // reuse the same file.
            if (!File.Exists(exe))
            {
                CompilerParameters options = new CompilerParameters(new string[] { "System.dll", "System.Configuration.Install.dll", Path.Combine(Bin, "PelnoNiaWizard.Init.dll") }, exe);
                options.GenerateExecutable = true;
                Assert.False(new CSharpCodeProvider().CompileAssemblyFromSource(options, Runner).Errors.HasErrors);
            }
            // Each argument is wrapped in quotes so a directory or an IDE list containing spaces
            // reaches the runner as one argument.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + string.Join("\" \"", pArgs) + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardError = true;
            start.EnvironmentVariables["HOME"] = pHome;
            using (Process process = Process.Start(start))
            {
                // Standard error is read to the end before WaitForExit so the child cannot block
                // on a full pipe while the test waits for it.
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                return error;
            }
        }

        [Fact]
        public void InstallWritesTheAddinAndUninstallRemovesIt()
        {
            string home = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(home);
            // BaseDirectory ends with a separator; once it is trimmed, the expected Assembly
            // element can be built as the directory plus a backslash and the dll name.
            string targetdir = Bin.TrimEnd('/');
            string addin = Path.Combine(home, "Visual Studio 2008", "Addins", PelnoNiaWizardInstaller.ADDIN_FILE_NAME);

            Assert.Equal("", run(home, "install", targetdir));
            Assert.Contains("<Assembly>" + targetdir + "\\PelnoNiaWizard.Init.dll</Assembly>", File.ReadAllText(addin));
            Assert.Equal("", run(home, "uninstall", targetdir));
            Assert.False(File.Exists(addin));
        }

        [Fact]
        public void EachTargetIdeGetsTheAddinAndAMissingAddinFileFails()
        {
            string home = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(home);
            string targetdir = Bin.TrimEnd('/');

            run(home, "install", targetdir, "Visual Studio 2005|Visual Studio 2008");
            Assert.True(File.Exists(Path.Combine(home, "Visual Studio 2005", "Addins", PelnoNiaWizardInstaller.ADDIN_FILE_NAME)));
            Assert.True(File.Exists(Path.Combine(home, "Visual Studio 2008", "Addins", PelnoNiaWizardInstaller.ADDIN_FILE_NAME)));
            // Here home, which holds no PelnoNiaWizard.Init.dll, is given as the target directory,
            // and the error output must carry the not-found text.
            Assert.Contains("没有找到文件", run(home, "install", home));
        }
    }
}
