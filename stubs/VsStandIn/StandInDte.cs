// 替身（stand-in）：Visual Studio 不能在这里运行。这是它的自动化对象 EnvDTE.DTE 在一个项目文件夹上的替身，
// 只回答本项目代码（设计器的 Visual Studio 方式和插件的 OnConnection）调用的成员，其他成员抛出 NotSupportedException。
// 项是文件夹里的文件；AddNewItem 建立文件并使其文档成为活动文档；文档的文本逐行保存在文件里，带一个选区；
// SmartFormat 不改动文本；BuildProject 没有要生成的内容。
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace VsStandIn
{
    /// <summary>
    /// 按成员名回答 EnvDTE 接口调用的代理；DTE、项、文档、选区、点都是它的实例
    /// </summary>
    public class StandInDte : RealProxy
    {
        private Type mType;
        private StandInDte mHost;
        private string mFolder;
        private string mNamespace;
        private string mActive;
        private List<string> mOpened = new List<string>();
        private Dictionary<string, int[]> mSelections = new Dictionary<string, int[]>();
        private string mFile;
        private int mOffset;

        private StandInDte(Type pType, StandInDte pHost, string pFile, int pOffset)
            : base(pType)
        {
            mType = pType;
            mHost = pHost == null ? this : pHost;
            mFile = pFile;
            mOffset = pOffset;
        }

        /// <summary>
        /// 建立项目文件夹上的自动化对象
        /// </summary>
        /// <param name="pFolder">项目文件夹</param>
        /// <param name="pNamespace">项目的默认名字空间</param>
        public static EnvDTE.DTE Create(string pFolder, string pNamespace)
        {
            StandInDte host = new StandInDte(typeof(EnvDTE.DTE), null, null, 0);
            host.mFolder = pFolder;
            host.mNamespace = pNamespace;
            return (EnvDTE.DTE)host.GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage pMessage)
        {
            IMethodCallMessage call = (IMethodCallMessage)pMessage;
            try
            {
                object result = answer(call.MethodName, call.Args, ((MethodInfo)call.MethodBase).ReturnType);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
            catch (Exception ex)
            {
                return new ReturnMessage(ex, call);
            }
        }

        private object proxy(Type pType, string pFile, int pOffset)
        {
            return new StandInDte(pType, mHost, pFile, pOffset).GetTransparentProxy();
        }

        private string item(object pName)
        {
            return Path.Combine(mHost.mFolder, (string)pName);
        }

        private object answer(string pName, object[] pArgs, Type pReturns)
        {
            string text = mFile != null && File.Exists(mFile) ? File.ReadAllText(mFile) : "";
            int[] sel = null;
            if (mFile != null && !mHost.mSelections.TryGetValue(mFile, out sel))
                mHost.mSelections[mFile] = sel = new int[2];
            if (sel != null)
            {
                sel[0] = Math.Min(sel[0], text.Length);
                sel[1] = Math.Min(sel[1], text.Length);
            }
            int from = sel == null ? 0 : Math.Min(sel[0], sel[1]);
            int to = sel == null ? 0 : Math.Max(sel[0], sel[1]);
            switch (pName)
            {
                // DTE、解决方案与项目
                case "get_LocaleID":
                    // LocaleID is fixed at 1033 in this stub, unlike Visual Studio, which reports
                    // the locale of the running IDE.
                    return 1033;
                case "get_Version":
                    // Version is fixed at "9.0" here, whereas the real DTE reports the version of
                    // the Visual Studio that is running.
                    return "9.0";
                case "get_ActiveDocument":
                    return mHost.mActive == null ? null : proxy(pReturns, mHost.mActive, 0);
                case "get_ActiveSolutionProjects":
                    return new object[] { proxy(typeof(EnvDTE.Project), null, 0) };
                case "get_ItemOperations":
                case "get_Solution":
                case "get_SolutionBuild":
                case "get_ActiveConfiguration":
                case "get_Properties":
                case "get_Document":
                case "get_Selection":
                case "get_StartPoint":
                    return proxy(pReturns, mFile, 0);
                case "get_Name":
                    // Every Name read returns "Debug", whether it is asked of a configuration, a
                    // project or a document; in Visual Studio each object reports its own name.
                    return "Debug";
                case "BuildProject":
                    // BuildProject builds nothing and returns at once, unlike Visual Studio, which
                    // runs the build.
                    return null;
                case "get_FullName":
                    return Path.Combine(mHost.mFolder, Path.GetFileName(mHost.mFolder) + ".csproj");
                case "get_UniqueName":
                    return Path.GetFileName(mHost.mFolder) + ".csproj";
                case "Item":
                    return proxy(pReturns, (string)pArgs[0], 0);
                case "get_Value":
                    return mFile == "DefaultNamespace" ? mHost.mNamespace : null;
                case "set_Value":
                    return null;
                // 项与文档
                case "AddNewItem":
                    // The template in the first argument is ignored and the new item starts empty,
                    // whereas Visual Studio fills the new item from that template.
                    File.WriteAllText(item(pArgs[1]), "");
                    mHost.mActive = item(pArgs[1]);
                    return proxy(pReturns, item(pArgs[1]), 0);
                case "AddExistingItem":
                    return proxy(pReturns, (string)pArgs[0], 0);
                case "FindProjectItem":
                    return File.Exists(item(pArgs[0])) ? proxy(pReturns, item(pArgs[0]), 0) : null;
                case "get_IsOpen":
                    return mHost.mOpened.Contains(mFile);
                case "Open":
                    mHost.mOpened.Add(mFile);
                    return null;
                case "Activate":
                    mHost.mActive = mFile;
                    return null;
                case "Object":
                    return proxy(typeof(EnvDTE.TextDocument), mFile, 0);
                case "Save":
                    // Save writes nothing and always reports success, because each edit here is
                    // already written straight to the file.
                    return EnvDTE.vsSaveStatus.vsSaveSucceeded;
                // 文本中的点
                case "get_EndPoint":
                    return proxy(pReturns, mFile, text.Length);
                case "get_BottomPoint":
                    return proxy(pReturns, mFile, to);
                case "get_ActivePoint":
                    return proxy(pReturns, mFile, sel[1]);
                case "CreateEditPoint":
                    return proxy(pReturns, mFile, mOffset);
                case "get_Line":
                    return lineOf(text, mOffset);
                // 选区
                case "get_Text":
                    return text.Substring(from, to - from);
                case "SelectAll":
                    sel[0] = 0;
                    sel[1] = text.Length;
                    return null;
                case "GotoLine":
                    sel[0] = lineStart(text, (int)pArgs[0]);
                    sel[1] = (bool)pArgs[1] ? lineEnd(text, (int)pArgs[0]) : sel[0];
                    return null;
                case "SelectLine":
                    sel[0] = lineStart(text, lineOf(text, sel[1]));
                    sel[1] = lineStart(text, lineOf(text, sel[1]) + 1);
                    return null;
                case "LineUp":
                    int line = lineOf(text, sel[1]);
                    int up = Math.Max(1, line - (int)pArgs[1]);
                    sel[1] = Math.Min(lineStart(text, up) + sel[1] - lineStart(text, line), lineEnd(text, up));
                    if (!(bool)pArgs[0]) sel[0] = sel[1];
                    return null;
                case "SmartFormat":
                    // SmartFormat leaves the text unchanged here, while Visual Studio reformats
                    // the selected lines.
                    return null;
                case "Cut":
                case "Delete":
                    if (from == to && pName == "Delete") to = Math.Min(text.Length, from + (int)pArgs[0]);
                    write(text.Remove(from, to - from), sel, from);
                    return null;
                case "NewLine":
                case "Insert":
                    string insert = pName == "Insert" ? (string)pArgs[0] : Environment.NewLine;
                    if (mType == typeof(EnvDTE.EditPoint))
                        File.WriteAllText(mFile, text.Insert(mOffset, insert));
                    else
                        write(text.Remove(from, to - from).Insert(from, insert), sel, from + insert.Length);
                    return null;
            }
            throw new NotSupportedException(string.Format("替身不回答 {0}.{1}", mType.Name, pName));
        }

        private void write(string pText, int[] pSelection, int pCaret)
        {
            File.WriteAllText(mFile, pText);
            pSelection[0] = pSelection[1] = pCaret;
        }

        private static int lineOf(string pText, int pOffset)
        {
            int line = 1;
            for (int i = 0; i < pOffset; i++)
                if (pText[i] == '\n') line++;
            return line;
        }

        private static int lineStart(string pText, int pLine)
        {
            int at = 0;
            for (int l = 1; l < pLine; l++)
            {
                at = pText.IndexOf('\n', at);
                if (at < 0) return pText.Length;
                at++;
            }
            return at;
        }

        private static int lineEnd(string pText, int pLine)
        {
            int end = pText.IndexOf('\n', lineStart(pText, pLine));
            if (end < 0) return pText.Length;
            return end > 0 && pText[end - 1] == '\r' ? end - 1 : end;
        }
    }
}
