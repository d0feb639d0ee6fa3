/*
 * Drives the main window's export, copy and paste, settings, HTML structure document and tool menu
 * by reaching its private members. Each test builds entities and enums in memory and then saves or
 * opens them through the base class. It then calls menu handlers or private methods by name and
 * checks the files written into the temporary project folder. Generated C# is compiled in memory
 * with CSharpCodeProvider against System, System.Xml and NHibernate, which shows the output
 * builds. Static AppContext values that a test changes are reset in finally blocks, so later tests
 * see the original state.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.CSharp;
using PelnoNia.Generator;
using PelnoNia.Generator.Config;
using PelnoNia.Generator.Enumspace;
using EnumObjectParameter = PelnoNia.Generator.TypeList.EnumObjectParameter;
using EntityObjectParameter = PelnoNia.Generator.TypeList.EntityObjectParameter;
using AppContext = PelnoNia.Generator.Windows.AppContext;
using PelnoNia.Generator.Windows.Export;
using PelnoNia.Generator.Windows.Forms;
using PelnoNia.Generator.Windows.Forms.Dialogs;
using Extensibility;
using PelnoNiaWizard.Init;
using VsStandIn;
using Xunit;

namespace PelnoNia.Windows.Tests
{
    /// <summary>主窗口的导出、复制粘贴、设置、结构图和工具菜单</summary>
    public class ExportTests : MainFormTestBase
    {
        /// <summary>客户：状态是以字符保存的枚举</summary>
        private static Entity customer(out EnumObject pStatus)
        {
            // Builds an enum whose base type is System.String, and the first test expects export
            // to write NFrogStringEnumType.cs for it. Each field's description is its name
            // followed by 说明.
            pStatus = new EnumObject();
            pStatus.Name = "CustomerStatus";
            pStatus.BaseTypeName = "System.String";
            pStatus.DocDescription = "客户状态";
            foreach (string name in new string[] { "Normal", "Locked" })
            {
                EnumField f = new EnumField();
                f.Name = name;
                f.DocDescription = name + "说明";
                pStatus.FieldList.Add(f);
            }
            // The entity gets ID from entity() plus a string Name; the HTML test looks for the
            // table name T_Customer.
            Entity e = entity("Customer", "Name");
            e.TableName = "T_Customer";
            // Status names the enum and repeats its base type; prop serializes this parameter onto
            // the property.
            EnumObjectParameter para = new EnumObjectParameter();
            para.EnumName = "CustomerStatus";
            para.EnumBaseTypeName = "System.String";
            prop(e, "Status", "Enum", para);
            return e;
        }

        [Fact]
        public void ExportCheckedObjectsWritesFilesThatCompile()
        {
            EnumObject status;
            // Order sits inside group 销售, so checking the root has to reach nested entities as
            // well.
            ObjectGroup group = new ObjectGroup();
            group.Name = "销售";
            group.AddChild(entity("Order", "Memo"));
            open(customer(out status), status, group);
            // Checking the root node 所有对象 selects every object before the private export method is
            // invoked by reflection.
            node("所有对象").Checked = true;
            call(mForm, "exportSelectedToProject");

            // Only .cs files are compiled below; the .hbm.xml mapping files are checked for
            // existence only.
            string[] files = Directory.GetFiles(mPath, "*.cs");
            foreach (string name in new string[] { "Customer.cs", "Order.cs", "CustomerStatus.cs", "NFrogStringEnumType.cs", "Customer.hbm.xml", "Order.hbm.xml" })
                Assert.True(File.Exists(Path.Combine(mPath, name)), name);
            // The helper type has to be emitted in Shop, the namespace the base constructor sets.
            Assert.Contains("namespace Shop", File.ReadAllText(Path.Combine(mPath, "NFrogStringEnumType.cs")));
            // NHibernate is referenced because the generated enum type derives from
            // EnumStringType.
            CompilerParameters options = new CompilerParameters(new string[] { "System.dll", "System.Xml.dll", typeof(NHibernate.Type.EnumStringType).Assembly.Location });
            CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromFile(options, files);
            // Uses the first compiler error, if any, as the failure message.
            Assert.True(built.Errors.Count == 0, built.Errors.Count > 0 ? built.Errors[0].ToString() : "");
            // GetType returns null if Shop.CustomerStatusEnumType was not generated, and
            // IsAssignableFrom(null) is false, so a missing type also fails here.
            Assert.True(typeof(NHibernate.Type.EnumStringType).IsAssignableFrom(built.CompiledAssembly.GetType("Shop.CustomerStatusEnumType")));
        }

        [Fact]
        public void ExportThroughTheAddinReplacesTheClassBody()
        {
            EnumObject status;
            // Only writes the project file, because the add-in's OnConnection opens the main form
            // rather than open().
            save(customer(out status), status);
            Array custom = null;
            // Connects at startup with a DTE made for the project folder and namespace Shop; the
            // form it shows is then taken from OpenForms.
            new AddinPlaceholder().OnConnection(StandInDte.Create(mPath, "Shop"), ext_ConnectMode.ext_cm_Startup, null, ref custom);
            try
            {
                // Single fails if the add-in opened no MainForm or more than one.
                mForm = Application.OpenForms.OfType<MainForm>().Single();
                node("所有对象").Checked = true;
                call(mForm, "exportSelectedToProject");
                // Adds Phone to the live entity behind the tree node, so the second export writes
                // over files that already exist.
                prop((Entity)node("Customer").Tag, "Phone", "String", null);
                call(mForm, "exportSelectedToProject");
            }
            finally
            {
                // Resets the static application object even if an export throws, so later tests
                // start without it.
                AppContext.ApplicationObject = null;
            }
            string code = File.ReadAllText(Path.Combine(mPath, "Customer.cs"));
            // Exactly one class Customer shows that the second export replaced the class body
            // rather than adding another one.
            Assert.Single(Regex.Matches(code, "class Customer"));
            Assert.Contains("public string Phone", code);
            Assert.Contains("name=\"Phone\"", File.ReadAllText(Path.Combine(mPath, "Customer.hbm.xml")));
            CompilerParameters options = new CompilerParameters(new string[] { "System.dll", "System.Xml.dll", typeof(NHibernate.Type.EnumStringType).Assembly.Location });
            // Every generated file, including the rewritten Customer.cs, still has to compile.
            CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromFile(options, Directory.GetFiles(mPath, "*.cs"));
            Assert.True(built.Errors.Count == 0, built.Errors.Count > 0 ? built.Errors[0].ToString() : "");
        }

        [Fact]
        public void CopiedPropertyPastesByDragAndByMenu()
        {
            // Customer has ID and Name; Order has only ID, so a paste into it is easy to detect.
            open(entity("Customer", "Name"), entity("Order"));
            Entity order = (Entity)node("Order").Tag;
            ((ToolBar)field(mForm, "toolBar1")).Buttons[3].Pushed = true;
            // With the fourth toolbar button pushed, selecting Customer shows its property list.
            // Item 1 is Name, because ID is always added first.
            tree.SelectedNode = node("Customer");
            ((ListView)field(view, "listView1")).Items[1].Selected = true;
            ((Button)field(view, "btnCopy")).PerformClick();
            // The copy button stores the property in the static AppContext.CopyProperty.
            Assert.Equal("Name", AppContext.CopyProperty.PropertyName);

            tree.SelectedNode = node("Order");
            // The copied property is listed in an open PasteSelectForm, which is looked up in
            // OpenForms.
            PasteSelectForm copied = null;
            foreach (Form f in Application.OpenForms) if (f is PasteSelectForm) copied = (PasteSelectForm)f;
            ListViewItem dragged = ((ListView)field(copied, "listView1")).Items[0];
            // Simulates dropping that list item onto Order's property list by calling the private
            // DragDrop handler with a DataObject wrapping the ListViewItem.
            call(view, "listView1_DragDrop", view, new DragEventArgs(new DataObject(dragged), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
            Assert.NotNull(order.MemberPropertys["Name"]);

            // Removes the pasted property so that the menu paste is checked on its own.
            order.MemberPropertys.Remove(order.MemberPropertys["Name"]);
            ((MenuItem)field(mForm, "menuTablePasProperty")).PerformClick();
            Assert.NotNull(order.MemberPropertys["Name"]);
            // Two items: ID and the pasted Name.
            Assert.Equal(2, ((ListView)field(view, "listView1")).Items.Count);
        }

        [Fact]
        public void SettingsChangeGeneratedCodeAndMapping()
        {
            Entity e = entity("Customer");
            prop(e, "Created", "DateTime", null);
            open(e);
            // The answer is queued before the click because the settings dialog is modal and
            // PerformClick blocks until it closes.
            answer(delegate(Form f)
            {
                SettingsForm settings = (SettingsForm)f;
                settings.Framework2_0 = true;
                settings.DefaultLazy = true;
                f.DialogResult = DialogResult.OK;
            });
            ((MenuItem)field(mForm, "menuSettings")).PerformClick();
            // Selecting the node after the settings change shows code generated with the new
            // settings.
            tree.SelectedNode = node("Customer");
            // With Framework2_0 set, the DateTime property is generated as DateTime?.
            Assert.Contains("DateTime?", ((TextBox)field(view, "txtCode")).Text);
            // With DefaultLazy set, the mapping no longer carries default-lazy="false".
            Assert.DoesNotContain("default-lazy=\"false\"", ((TextBox)field(view, "txtHbm")).Text);
        }

        [Fact]
        public void HtmlStructureDocumentListsEntitiesAndReportsFailure()
        {
            EnumObject status;
            // Audit is a base entity; Customer inherits from it and refers to its CreatedBy
            // through an entity-object parameter.
            Entity audit = entity("Audit", "CreatedBy");
            audit.Kind = EntityKinds.BaseEntity;
            Entity c = customer(out status);
            c.InheritBaseEntities = "Audit,";
            EntityObjectParameter auditor = new EntityObjectParameter();
            auditor.EntityName = "Audit";
            auditor.PropertyRef = "CreatedBy";
            prop(c, "Auditor", "EntityObject", auditor);
            open(audit, c, status);
            // The dialog that exportToHTML shows is answered No, and the document is then read
            // from the project folder.
            answer(delegate(Form f) { f.DialogResult = DialogResult.No; });
            call(mForm, "exportToHTML");
            string html = File.ReadAllText(Path.Combine(mPath, "数据结构图.htm"));
            // Expected parts: the table name, the ID row as int with a tick mark, the enum name
            // for Status with its description, CreatedBy as nvarchar(50), and the reference shown
            // as Audit.CreatedBy.
            foreach (string part in new string[] { "T_Customer", "<td>ID</td><td>int</td><td>√</td>", "<td>CustomerStatus</td>", "Status说明", "<td>CreatedBy</td>",
                "<td>nvarchar(50)</td>", "<td>Audit.CreatedBy</td>" })
                Assert.Contains(part, html);
            // The base entity's name must not appear inside full-width brackets.
            Assert.DoesNotContain("（Audit）", html);

            string error;
            // Exporting into folders that don't exist returns false and puts a non-empty message
            // in error; an empty FrogContainer is enough to reach that path.
            Assert.False(new HtmlExporter(new FrogContainer()).Export(Path.Combine(mPath, "no\\such\\数据结构图.htm"), out error));
            Assert.NotEqual("", error);
        }

        [Fact]
        public void ToolMenuRunsToolFromItsAssembly()
        {
            // Compiles a tool class into FrogTestTool.dll in AppContext.WorkFold, referencing the
            // generator assembly for ITool and Entity.
            CompilerParameters options = new CompilerParameters(new string[] { "System.dll", "System.Windows.Forms.dll", typeof(Entity).Assembly.Location },
                Path.Combine(AppContext.WorkFold, "FrogTestTool.dll"));
            // GetToolForm returns a form only for Order. The test expects Customer, which gets
            // null, to have CustomerDao.cs written from GetItemName and GetItemContent.
            CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(options,
                "public class DaoTool : PelnoNia.Generator.ITool {"
                + " public System.Windows.Forms.Form GetToolForm(PelnoNia.Generator.Entity e, string ns, System.CodeDom.Compiler.CodeDomProvider p) { return e.EntityName == \"Order\" ? new System.Windows.Forms.Form() : null; }"
                + " public string GetItemContent(PelnoNia.Generator.Entity e, string ns, System.CodeDom.Compiler.CodeDomProvider p) { return \"namespace \" + ns + \" { class \" + e.EntityName + \"Dao { } }\"; }"
                + " public string GetItemName(PelnoNia.Generator.Entity e, System.CodeDom.Compiler.CodeDomProvider p) { return e.EntityName + \"Dao.cs\"; }"
                + " public bool IsOnlyForEntity() { return true; } }");
            Assert.True(built.Errors.Count == 0, built.Errors.Count > 0 ? built.Errors[0].ToString() : "");
            // Keeps the configured tools so the finally block can restore them. The single entry
            // names the class and assembly compiled above and becomes MenuItems[0].
            ToolConfig[] tools = AppContext.AppConfig.Tools;
            AppContext.AppConfig.Tools = new ToolConfig[] { new ToolConfig("生成Dao", "DaoTool", "FrogTestTool.dll") };
            try
            {
                open(entity("Customer"), entity("Order"));
                tree.SelectedNode = node("Customer");
                // Any modal window shown while running the tool for Customer is closed.
                answer(delegate(Form f) { f.Close(); });
                ((MenuItem)field(mForm, "menuEntityTool")).MenuItems[0].PerformClick();
                //工具给出的窗口：关闭后释放
                tree.SelectedNode = node("Order");
                Form toolForm = null;
                // For Order, the tool's own form is captured and closed, and the menu handler has
                // to dispose it afterwards.
                answer(delegate(Form f) { toolForm = f; f.Close(); });
                ((MenuItem)field(mForm, "menuEntityTool")).MenuItems[0].PerformClick();
                Assert.True(toolForm.IsDisposed);
            }
            finally
            {
                AppContext.AppConfig.Tools = tools;
            }
            // The written file may begin with a UTF-8 byte order mark, which is trimmed before
            // comparing. The namespace is the project's Shop.
            Assert.Equal("namespace Shop { class CustomerDao { } }", File.ReadAllText(Path.Combine(mPath, "CustomerDao.cs")).TrimStart('\uFEFF'));
        }
    }
}
