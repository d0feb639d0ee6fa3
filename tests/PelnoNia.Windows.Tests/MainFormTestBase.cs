/*
 * Shared base for the main-window tests. It gives each test instance its own temporary project
 * folder and points the static AppContext and ProjectContext at it, with namespace and assembly
 * Shop. Tests call save to write a project file and open to show MainForm, and they reach private
 * fields and methods by name through field and call. answer starts a timer that responds to modal
 * windows in order, which lets a test drive code that blocks in ShowDialog. Dispose clears the
 * changed flag, disposes every open form and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PelnoNia.Generator;
using AppContext = PelnoNia.Generator.Windows.AppContext;
using PelnoNia.Generator.Windows;
using PelnoNia.Generator.Windows.Forms;

namespace PelnoNia.Windows.Tests
{
    /// <summary>主窗口测试共用：临时项目文件夹、打开主窗口、读写窗口的内部成员、回答模态窗口</summary>
    public abstract class MainFormTestBase : IDisposable
    {
        protected readonly string mPath;
        protected MainForm mForm;

        protected MainFormTestBase()
        {
            // A Guid in N format gives every test instance a separate folder name.
            mPath = Path.Combine(Path.GetTempPath(), "frog-main-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(mPath);
            AppContext.AppProject = new AppProject(mPath, "Shop");
            ProjectContext.NamespaceName = "Shop";
            ProjectContext.AssemblyName = "Shop";
        }

        public void Dispose()
        {
            // Resets the static changed flag so the next test starts unchanged.
            FrogContext.IsChanged = false;
            // ToList takes a copy first because disposing a form removes it from OpenForms during
            // the loop.
            foreach (Form f in Application.OpenForms.OfType<Form>().ToList())
                f.Dispose();
            Directory.Delete(mPath, true);
        }

        /// <summary>写入项目文件</summary>
        protected void save(params FrogObject[] pFrogs)
        {
            // Save followed by Flush. With no objects this writes an empty project, which the
            // reload test relies on.
            FrogContainer c = new FrogContainer();
            foreach (FrogObject f in pFrogs) c.Frogs.Add(f);
            FrogsFile file = new FrogsFile(mPath);
            file.Save(c);
            file.Flush();
        }

        /// <summary>写入项目文件（可为空）并像用户那样打开主窗口</summary>
        protected void open(params FrogObject[] pFrogs)
        {
            // With no objects nothing is written, and the form opens on whatever the folder
            // already holds.
            if (pFrogs.Length > 0) save(pFrogs);
            mForm = new MainForm();
            mForm.Show();
            // DoEvents lets the form handle its pending load and show messages before the test
            // reads the tree.
            Application.DoEvents();
        }

        protected static MemberProperty prop(Entity pEntity, string pName, string pType, ColumnTypeParameter pPara)
        {
            MemberProperty p = new MemberProperty();
            p.PropertyName = pName;
            p.ColumnTypeName = pType;
            p.DocDescription = pName + "说明";
            // Length starts at the column type's default; one test compares against this value
            // after clearing the length box.
            p.Length = p.ColumnType.DefaultLength;
            if (pPara != null) p.SerialColumnTypeParameter(pPara);
            pEntity.AddProperty(p);
            return p;
        }

        protected static Entity entity(string pName, params string[] pStrings)
        {
            Entity e = new Entity();
            e.EntityName = pName;
            e.DocDescription = pName + "实体";
            // Every entity starts with an Int32 primary key ID, so any extra string properties
            // begin at index 1.
            prop(e, "ID", "Int32", null).IsPrimaryKey = true;
            foreach (string s in pStrings) prop(e, s, "String", null);
            return e;
        }

        protected static object field(object pObj, string pName)
        {
            // Reads a non-public instance field by its exact name.
            return pObj.GetType().GetField(pName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pObj);
        }

        protected static void call(object pObj, string pName, params object[] pArgs)
        {
            // Invokes a non-public instance method; any exception it throws arrives wrapped in
            // TargetInvocationException.
            pObj.GetType().GetMethod(pName, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(pObj, pArgs);
        }

        protected TreeView tree { get { return (TreeView)field(mForm, "treeTable"); } }
        /// <summary>
        /// The editor for the selected node is the first control in panel plMain.
        /// </summary>
        protected Control view { get { return ((Panel)field(mForm, "plMain")).Controls[0]; } }

        protected TreeNode node(string pName)
        {
            // Depth-first search over the whole tree; it returns the first node whose text
            // matches, or null.
            return find(tree.Nodes, pName);
        }

        private static TreeNode find(TreeNodeCollection pNodes, string pName)
        {
            foreach (TreeNode n in pNodes)
            {
                if (n.Text == pName) return n;
                TreeNode c = find(n.Nodes, pName);
                if (c != null) return c;
            }
            return null;
        }

        /// <summary>依次回答接下来弹出的模态窗口（对话框、消息框），每次回答最上面的一个</summary>
        protected static Timer answer(params Action<Form>[] pAnswers)
        {
            // Answers are used in the order given, one for each new modal window.
            Queue<Action<Form>> answers = new Queue<Action<Form>>(pAnswers);
            Form last = null;
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                // The last visible modal form in OpenForms is taken to be the one on top.
                Form top = Application.OpenForms.OfType<Form>().LastOrDefault(f => f.Modal && f.Visible);
                // Skips a window it already answered, so a dialog that is still closing isn't
                // answered twice.
                if (top == null || top == last || answers.Count == 0) return;
                last = top;
                //回答时可能再弹出模态窗口：放到消息循环里执行，不在计时器里等待
                top.BeginInvoke(answers.Dequeue(), top);
                // Stops once every answer is used; callers can also Stop the returned timer early.
                if (answers.Count == 0) t.Stop();
            };
            t.Start();
            return t;
        }
    }
}
