/*
 * Drives MainForm as a user would: opening projects, creating entities, child entities, groups and
 * enums, moving and deleting nodes, editing through modal dialogs, viewing generated code and
 * starting the schema tool. Menu items are clicked directly, and toolbar buttons go through the
 * private toolBar1_ButtonClick handler. Dialog input is scripted with text and reply actions
 * queued on the base class's answer timer before the click that opens the dialog. Results are read
 * from the tree nodes' Tag objects, the static FrogContext and the project and temporary files.
 * One test runs the whole Program.Main loop, and another looks for a started process under /proc.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PelnoNia.Generator;
using PelnoNia.Generator.Enumspace;
using PelnoNia.Generator.Windows;
using PelnoNia.Generator.Windows.Forms;
using AppContext = PelnoNia.Generator.Windows.AppContext;
using Xunit;

namespace PelnoNia.Windows.Tests
{
    /// <summary>主窗口的打开、实体、子实体、组、移动、删除、枚举、代码视图和结构工具</summary>
    public class MainWindowTests : MainFormTestBase
    {
        /// <summary>
        /// MenuItem fields are clicked; any other field has to be a ToolBarButton, and it is passed
        /// to the toolbar click handler.
        /// </summary>
        private void click(string pMenuOrButton)
        {
            object o = field(mForm, pMenuOrButton);
            if (o is MenuItem)
                ((MenuItem)o).PerformClick();
            else
                call(mForm, "toolBar1_ButtonClick", null, new ToolBarButtonClickEventArgs((ToolBarButton)o));
        }

        /// <summary>
        /// Fills the named text box in the dialog, then presses its OK button.
        /// </summary>
        private static Action<Form> text(string pBox, string pText)
        {
            return delegate(Form f)
            {
                ((TextBox)field(f, pBox)).Text = pText;
                ((Button)field(f, "btnOK")).PerformClick();
            };
        }

        private static Action<Form> reply(DialogResult pResult)
        {
            return delegate(Form f) { f.DialogResult = pResult; };
        }

        private static EnumObject color()
        {
            // A one-field enum, Red = 1, left at the default base type.
            EnumObject o = new EnumObject();
            o.Name = "Color";
            EnumField red = new EnumField();
            red.Name = "Red";
            red.Value = 1;
            o.FieldList.Add(red);
            return o;
        }

        [Fact]
        public void OpenProjectListsGroupsEntitiesEnumsAndShowsAbout()
        {
            ObjectGroup sales = new ObjectGroup();
            sales.Name = "Sales";
            sales.AddChild(entity("Customer"));
            open(sales, color());

            TreeNode root = tree.Nodes[0];
            Assert.Equal("所有对象", root.Text);
            Assert.Equal(new string[] { "Color", "Sales" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
            Assert.IsType<Entity>(node("Sales").Nodes[0].Tag);
            Assert.IsType<About>(view);
        }

        [Fact]
        public void NewEntityWithPropertiesIsNamedSavedAndWrittenOnClose()
        {
            open();
            click("menuNewEntity");
            Button btnNew = (Button)field(view, "btnNew");
            btnNew.PerformClick();
            btnNew.PerformClick();
            // The first name is left empty and the message that follows is answered OK. Customer
            // is then entered, and the closing message is answered OK.
            answer(text("txtEntityName", ""), reply(DialogResult.OK), text("txtEntityName", "Customer"), reply(DialogResult.OK));
            // toolBarButton2 saves the new entity.
            click("toolBarButton2");

            Entity customer = (Entity)node("Customer").Tag;
            Assert.Equal(new string[] { "ID", "Property1" }, customer.MemberPropertys.Cast<MemberProperty>().Select(p => p.PropertyName).ToArray());
            // The added property has type Int32.
            Assert.True(customer.PrimaryKey.PropertyName == "ID" && customer.MemberPropertys[1].ColumnType.ToString() == "Int32");

            // A further property leaves an unsaved change, so closing asks to save, and that is
            // answered Yes.
            btnNew.PerformClick();
            answer(reply(DialogResult.Yes));
            mForm.Close();
            string saved = File.ReadAllText(Path.Combine(mPath, FrogsFile.FILE_NAME));
            Assert.Contains("EntityName=\"Customer\"", saved);
            // Counts three MemberProperty elements in the saved file: ID, Property1 and the
            // property added before closing.
            Assert.Equal(3, saved.Split(new string[] { "<MemberProperty " }, StringSplitOptions.None).Length - 1);
            // After a close with saving, the temporary file is gone.
            Assert.False(File.Exists(Path.Combine(mPath, FrogsFile.TEMP_FILE_NAME)));
        }

        [Fact]
        public void ChildEntityNewGroupAndModify()
        {
            open(entity("Customer"));
            tree.SelectedNode = node("Customer");
            // Queued before the click because the child entity dialog is modal.
            answer(text("txtEntityName", "VipCustomer"));
            click("menuNewChildEntity");
            Entity vip = (Entity)node("VipCustomer").Tag;
            // The child's Parent is the very Customer object behind the tree node.
            Assert.Same(node("Customer").Tag, vip.Parent);

            answer(text("txtName", "Sales"));
            click("menuNewGroup");
            Assert.IsType<ObjectGroup>(node("Sales").Tag);

            tree.SelectedNode = node("VipCustomer");
            answer(delegate(Form f)
            {
                ((TextBox)field(f, "txtDoc")).Text = "贵宾";
                ((ComboBox)field(f, "cmbKind")).SelectedIndex = (int)EntityKinds.BaseEntity;
                ((Button)field(f, "btnOK")).PerformClick();
            });
            // The modify dialog sets the description and picks BaseEntity by its enum value as the
            // combo index.
            click("menuTableModify");
            Assert.True(vip.DocDescription == "贵宾" && vip.Kind == EntityKinds.BaseEntity);
            // The change is written to the temporary file.
            Assert.Contains("DocDescription>贵宾<", File.ReadAllText(Path.Combine(mPath, FrogsFile.TEMP_FILE_NAME)));
        }

        [Fact]
        public void MoveByGotoMenuAndDragThenDelete()
        {
            ObjectGroup sales = new ObjectGroup();
            sales.Name = "Sales";
            open(entity("Customer"), entity("Order"), sales);
            // The root is expanded so that child nodes have real bounds for the drag point below.
            tree.Nodes[0].Expand();

            // Fills the goto submenu for Customer; its item 0 is the only group, Sales.
            call(mForm, "initMenuGotoGroup", node("Customer"));
            ((MenuItem)field(mForm, "menuTableGotoGroup")).MenuItems[0].PerformClick();
            sales = (ObjectGroup)node("Sales").Tag;
            Assert.Same(node("Customer").Tag, sales.FrogObjects[0]);

            // Drops two pixels inside the Sales node, converted to screen coordinates for the
            // DragDrop handler.
            Rectangle to = node("Sales").Bounds;
            Point screen = tree.PointToScreen(new Point(to.X + 2, to.Y + 2));
            call(mForm, "treeTable_DragDrop", tree, new DragEventArgs(new DataObject(node("Order")), 0, screen.X, screen.Y, DragDropEffects.Move, DragDropEffects.Move));
            Assert.Equal(2, sales.FrogObjects.Count);
            // With both entities moved, only Sales remains at the root.
            Assert.Single(FrogContext.RootFrogs);

            tree.SelectedNode = node("Order");
            // Yes confirms the delete, then OK answers the message that follows.
            answer(reply(DialogResult.Yes), reply(DialogResult.OK));
            click("menuTableDelete");
            Assert.Null(node("Order"));
            Assert.Single(sales.FrogObjects);
            // The deleted entity is also gone from the temporary file.
            Assert.DoesNotContain("Order", File.ReadAllText(Path.Combine(mPath, FrogsFile.TEMP_FILE_NAME)));
        }

        [Fact]
        public void NewEnumWithFieldsIsSavedAndRenamed()
        {
            open();
            click("menuNewEnum");
            ((TextBox)field(view, "txtName")).Text = "Color";
            ((ComboBox)field(view, "cmbBaseType")).SelectedItem = "System.String";
            ((DataGridView)field(view, "gridFields")).Rows.Add("Red", 1, "红");
            // Answers the message that appears after saving the enum.
            answer(reply(DialogResult.OK));
            click("toolBarButton2");
            EnumObject saved = (EnumObject)node("Color").Tag;
            // A new enum is placed at the root.
            Assert.Same(saved, FrogContext.RootFrogs[0]);
            Assert.True(saved.BaseTypeName == "System.String" && saved.FieldList[0].Name == "Red" && saved.FieldList[0].DocDescription == "红");

            tree.SelectedNode = node("Color");
            // Renames the enum through the modify dialog; the tree then shows it under the new
            // name.
            answer(text("txtName", "Colour"));
            click("menuTableModify");
            Assert.Equal("Colour", ((EnumObject)node("Colour").Tag).Name);
        }

        [Fact]
        public void CodeViewsOfEntityAndEnum()
        {
            open(entity("Customer"), color());
            tree.SelectedNode = node("Customer");
            Assert.Contains("class Customer", ((TextBox)field(view, "txtCode")).Text);
            // The mapping uses the namespace-qualified class, the assembly Shop and a table named
            // after the entity.
            Assert.Contains("<class name=\"Shop.Customer,Shop\" table=\"Customer\">", ((TextBox)field(view, "txtHbm")).Text);

            tree.SelectedNode = node("Color");
            Assert.Contains("public enum Color", ((TextBox)field(view, "txtCode")).Text);
        }

        [Fact]
        public void ErrorInAnEventIsShownAndTheDesignerGoesOn()
        {
            // Only writes the project, because Program.Main opens the form and runs the message
            // loop; the steps therefore run inside timer ticks.
            save(entity("Customer", "Name"));
            string shown = null;
            int ticks = 0;
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                mForm = Application.OpenForms.OfType<MainForm>().Single();
                // The first tick does the setup. Later ticks wait for the error dialog, or give up
                // after about 100 ticks.
                if (ticks++ == 0)
                {
                    ((ToolBar)field(mForm, "toolBar1")).Buttons[3].Pushed = true;
                    tree.SelectedNode = node("Customer");
                    ((ListView)field(view, "listView1")).Items[1].Selected = true;
                    TextBox length = (TextBox)field(view, "txtColumnLength");
                    length.Select();
                    // The Leave handler throws, so focus moving away from the length box raises an
                    // error inside an event.
                    length.Leave += delegate { throw new FormatException("长度"); };
                    answer(delegate(Form f) { shown = f.Text; f.DialogResult = DialogResult.OK; });
                    // 用户点击另一输入框：鼠标消息经窗口过程送达，长度框的 Leave 出错
                    Type msg = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
                    typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("SendMessage",
                        BindingFlags.Static | BindingFlags.NonPublic, null, new Type[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null)
                        .Invoke(null, new object[] { ((Control)field(view, "txtDoc")).Handle, Enum.Parse(msg, "WM_LBUTTONDOWN"), (IntPtr)1, (IntPtr)0x50005 });
                }
                else if (shown != null || ticks > 100)
                {
                    t.Stop();
                    // Clears the changed flag, then closes the form so that Program.Main returns
                    // to the assert.
                    FrogContext.IsChanged = false;
                    mForm.Close();
                }
            };
            t.Start();
            Program.Main(new string[] { mPath, "Shop" });
            // The error dialog's title is 错误.
            Assert.Equal("错误", shown);
        }

        [Fact]
        public void FailedSaveLeavesTheProjectChanged()
        {
            open(entity("Customer", "Name"));
            ((ToolBar)field(mForm, "toolBar1")).Buttons[3].Pushed = true;
            tree.SelectedNode = node("Customer");
            // A folder with the temporary file's name makes the write fail.
            Directory.CreateDirectory(Path.Combine(mPath, FrogsFile.TEMP_FILE_NAME));   // 对象文件写不进去
            int shown = 0;
            Action<Form> ok = delegate(Form f) { shown++; f.DialogResult = DialogResult.OK; };
            // Two answers are queued so that a second message would be counted. The timer is
            // stopped after the click so that an unused answer doesn't outlive the test.
            Timer t = answer(ok, ok);
            click("toolBarButton2");
            t.Stop();
            // Only the error message was shown; no save-complete message followed.
            Assert.Equal(1, shown);   // 只有出错信息，没有“保存完成”
            // The failed save leaves the project marked changed.
            Assert.True(FrogContext.IsChanged);
        }

        [Fact]
        public void NameTakenByAnotherPropertyIsNotStoredOnSave()
        {
            open(entity("Customer", "Name"));
            ((ToolBar)field(mForm, "toolBar1")).Buttons[3].Pushed = true;
            tree.SelectedNode = node("Customer");
            ((ListView)field(view, "listView1")).Items[1].Selected = true;
            // Keeps the current parameter control to check that it is disposed when the type
            // changes.
            Control custom = ((GroupBox)field(view, "plCustom")).Controls[0];
            ComboBox type = (ComboBox)field(view, "drpColumnType");
            type.SelectedItem = ColumnTypes.GetType("Int32");
            // Switching to Int32 and back to String swaps the parameter control twice.
            type.SelectedItem = ColumnTypes.GetType("String");
            Assert.True(custom.IsDisposed);   // 换类型：原来的参数控件释放
            ((TextBox)field(view, "txtPropertyName")).Text = "ID";   // 名称框未离开就保存
            ((TextBox)field(view, "txtColumnLength")).Text = "";   // 长度框清空：其他修改照样保存
            ((TextBox)field(view, "txtDoc")).Text = "姓名";
            answer(reply(DialogResult.OK));
            click("toolBarButton2");
            Entity customer = (Entity)node("Customer").Tag;
            // Saving with the name ID, already used by the key, keeps Name.
            Assert.Equal(new string[] { "ID", "Name" }, customer.MemberPropertys.Cast<MemberProperty>().Select(p => p.PropertyName).ToArray());
            Assert.Equal("姓名", customer.MemberPropertys[1].DocDescription);
            // The cleared length box falls back to the String type's default length.
            Assert.Equal(ColumnTypes.GetType("String").DefaultLength, customer.MemberPropertys[1].Length);
        }

        [Fact]
        public void ModifyDialogListsReloadedBaseEntitiesByWholeName()
        {
            Entity customer = entity("Customer");
            customer.InheritBaseEntities = "MyBase,";
            Entity myBase = entity("MyBase");
            myBase.Kind = EntityKinds.BaseEntity;
            open(customer, myBase);
            ((FileSystemWatcher)field(mForm, "fileSystemWatcher1")).EnableRaisingEvents = false;
            Entity other = entity("Base");
            other.Kind = EntityKinds.BaseEntity;
            save(customer, myBase, other);   // 其他程序修改了项目文件
            // The reload prompt is answered Yes.
            answer(reply(DialogResult.Yes));
            call(mForm, "dataFileChange", "nhfrogs.xnf");

            tree.SelectedNode = node("Customer");
            string[] listed = null, checkedNames = null;
            answer(delegate(Form f)
            {
                CheckedListBox bases = (CheckedListBox)field(f, "lstBaseEntities");
                listed = bases.Items.Cast<string>().ToArray();
                checkedNames = bases.CheckedItems.Cast<string>().ToArray();
                ((Button)field(f, "btnOK")).PerformClick();
            });
            click("menuTableModify");
            // Base, loaded only by the reload, is listed. Only MyBase is checked, because the
            // match uses the whole name even though MyBase contains Base.
            Assert.Contains("Base", listed);
            Assert.Equal(new string[] { "MyBase" }, checkedNames);
            Assert.Equal("MyBase,", ((Entity)node("Customer").Tag).InheritBaseEntities);

            // Saving no objects writes an empty project, so after the reload the root has no
            // children.
            save();   // 重新加载后没有对象
            answer(reply(DialogResult.Yes));
            call(mForm, "dataFileChange", "nhfrogs.xnf");
            Assert.Empty(tree.Nodes[0].Nodes);
        }

        [Fact]
        public void SchemaToolStartsForTheProject()
        {
            //项目文件夹带空格：仍作为一个参数交给结构工具
            string project = Path.Combine(mPath, "My Shop");
            // The base constructor already set the project; it is replaced with the folder whose
            // name has a space.
            Directory.CreateDirectory(project);
            AppContext.AppProject = new AppProject(project, "Shop");
            open();
            // Both the toolbar button and the menu item have to start the tool.
            foreach (string start in new string[] { "toolBarButton8", "menuTableExportDataStruct" })
            {
                click(start);
                Process tool = null;
                for (int i = 0; i < 50 && tool == null; i++)
                {
                    System.Threading.Thread.Sleep(100);
                    foreach (string proc in Directory.GetDirectories("/proc"))
                        try
                        {
                            if (File.ReadAllText(proc + "/cmdline").Contains("PelnoNia.Generator.Schema.Gui.exe\0" + project + "\0"))
                                tool = Process.GetProcessById(int.Parse(Path.GetFileName(proc)));
                        }
                        catch (Exception) { }
                }
                Assert.NotNull(tool);
                // Waits two seconds and then checks that the tool is still running before killing
                // it and waiting for it to exit.
                System.Threading.Thread.Sleep(2000);
                Assert.False(tool.HasExited);
                tool.Kill();
                tool.WaitForExit();
            }
        }

    }
}
