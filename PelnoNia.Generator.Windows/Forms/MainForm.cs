/*
 * Main window of a designer that edits a tree of entities, enumerations and object groups. On load
 * it registers column types, cascade kinds and attribute generators, then reads the project's
 * object file into a root container. That container is shown as a checkable tree beside a panel,
 * which shows either a design view or a code preview for the selected object. Menu, toolbar and
 * drag actions change the object model first and then rebuild or move the matching tree nodes, and
 * saving writes the whole root container back. Shared state lives in FrogContext and AppContext, a
 * file watcher offers to reload when the object file changes on disk, and closing asks whether to
 * save before flushing the three project files.
 */
namespace PelnoNia.Generator.Windows.Forms
{
    using System;
    using System.CodeDom;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using PelnoNia.Generator;
    using PelnoNia.Generator.CodeAttribute;
    using PelnoNia.Generator.Config;
    using PelnoNia.Generator.Enumspace;
    using PelnoNia.Generator.Windows.Forms.Dialogs;
    using PelnoNia.Generator.Windows.Export;
    using PelnoNia.Generator.Windows.Forms.Goto;
    using PelnoNia.Generator.Windows.Forms.Views;
    using PelnoNia.Generator.Cascades;
    using AppContext = PelnoNia.Generator.Windows.AppContext;


    /// <summary>
    /// MainForm 的摘要说明。
    /// </summary>
    public class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// frog的实体文件
        /// </summary>
        private EntitiesFile entityFile;
        /// <summary>
        /// Created with the entity file in MainForm_Load; here it is only flushed when the form
        /// closes.
        /// </summary>
        private EnumObjectListFile enumFile;
        /// <summary>
        /// 代码 或 设计 窗口
        /// </summary>
        private CodePlanel _panel;
        /// <summary>
        /// Reads the root container at load and on reload, and receives every save of rootFrog.
        /// </summary>
        private FrogsFile frogFile;
        /// <summary>
        /// In-memory root of all objects; top-level objects live in its Frogs list, and nested ones
        /// are reached through each object's children.
        /// </summary>
        private FrogContainer rootFrog;
        /// <summary>
        /// 生成HBM.XML代码管理器
        /// </summary>
        private HbmCodeManager hbmManager;
        /// <summary>
        /// Shared by every enumeration node that listFrogObjects builds and by every new
        /// enumeration; gpManager plays the same role for groups.
        /// </summary>
        private EnumCodeManager enmManager;
        private GroupManager gpManager;
        /// <summary>
        /// Single top node of the tree; it carries no Tag, which is how the select and export code
        /// tells it apart from object nodes.
        /// </summary>
        private TreeNode nodeRoot;
        /// <summary>
        /// 拖拉时的对象
        /// </summary>
        private FrogObject nodeDropFrog;
        /// <summary>
        /// 重新加载对象时使用
        /// </summary>
        private bool bFrogChanging = false;
        /// <summary>
        /// Only stored and returned through CodeProvider; nothing in this form reads it.
        /// </summary>
        private CodeDomProvider mCodeProvider;

        private ToolBarButton toolBarButton6;
        private ContextMenu contextMenuTable;
        private MenuItem menuTableNew;
        private MenuItem menuNewChildEntity;
        private MenuItem menuNewGroup;
        private MenuItem menuItem2;
        private MenuItem menuTableModify;
        private MenuItem menuTablePasProperty;
        private MenuItem menuItem5;
        private MenuItem menuTableExportProject;
        private MenuItem menuTableExportDataStruct;
        private MenuItem menuEntityTool;
        private MenuItem menuItem4;
        private MenuItem menuTableDelete;
        private ToolBarButton toolBarButton5;
        private ToolBarButton toolBarButton7;
        private ToolBarButton toolBarButton4;
        private MenuItem menuSettings;
        private ToolBarButton toolBarButton3;
        private ToolBarButton toolBarButton8;
        private ToolBarButton toolBarButton2;
        private Panel plMain;
        private ToolBarButton toolBarButton9;
        private Splitter splitter1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ImageList imageTree;
        private System.Windows.Forms.ImageList imageToolbar;
        private System.Windows.Forms.TreeView treeTable;
        private MenuItem menuItem1;
        private Panel panel2;
        private MenuItem menuNewEnum;
        private ContextMenu contextMenuNew;
        private MenuItem menuNewEntity;
        private ToolBarButton toolBarButton1;
        private System.Windows.Forms.ToolBar toolBar1;
        /// <summary>
        /// Raises Changed for *.xnf files on last-write changes, and its events are marshalled to
        /// this form's thread because SynchronizingObject is the form.
        /// </summary>
        private System.IO.FileSystemWatcher fileSystemWatcher1;
        private MenuItem menuTableGotoGroup;


        public MainForm()
        {

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // CodePlanel hosts its views inside plMain, so it can only be built after
            // InitializeComponent has created that panel.
            this._panel = new CodePlanel(this.plMain);
            this.hbmManager = new HbmCodeManager();
            this.enmManager = new EnumCodeManager();
            this.gpManager = new GroupManager();
            // The root node is created once and reused; reListFrogObjects clears the tree and adds
            // this same node back each time.
            this.nodeRoot = new TreeNode("所有对象");
            this.nodeDropFrog = null;
        }

        //导出到输出设备
        /// <summary>
        /// 导出所选择的实体
        /// </summary>
        private void exportSelectedToProject()
        {
            // Starts at the root so that every level of the tree is visited.
            exportEachSelectNode(this.nodeRoot);
        }
        private void exportEachSelectNode(TreeNode pNode)
        {
            // Recurses into every child whether or not it is checked, so a checked node under an
            // unchecked parent is still exported.
            foreach (TreeNode node in pNode.Nodes)
            {
                if (node.Checked)
                {
                    if (node.Tag is Entity)
                    {
                        Entity e = (Entity)node.Tag;
                        // The same check picks the target for both kinds: when running as a
                        // standalone forms app the files go to a folder, otherwise into the
                        // project.
                        if (AppContext.IsRunInWindowForms)
                            PelnoNia.Generator.Windows.Forms.Views.ExportPreView.ExportFileToFold(AppContext.AppProject.DefaultNameSpaceName, e);
                        else
                            PelnoNia.Generator.Windows.Forms.Views.ExportPreView.ExportFileToProject(AppContext.AppProject.DefaultNameSpaceName, e);
                    }
                    else if (node.Tag is EnumObject)
                    {
                        EnumObject e = (EnumObject)node.Tag;
                        if (AppContext.IsRunInWindowForms)
                            PelnoNia.Generator.Windows.Forms.Views.EnumPreView.ExportCodeToFile(e);
                        else
                            PelnoNia.Generator.Windows.Forms.Views.EnumPreView.ExportCodeToProject(e);
                    }
                }
                // Groups and other non-exportable tags are skipped above, but their children are
                // still searched here.
                exportEachSelectNode(node);
            }
        }
        public CodeDomProvider CodeProvider
        {
            get { return mCodeProvider; }
            set { mCodeProvider = value; }
        }

        private void exportStruct()
        {
            // The project is built before the external schema tool is started, so the tool reads
            // the current state.
            AppContext.AppProject.Build(null);
            // The tool is expected beside the application in WorkFold and receives the project
            // path in quotes, so paths with spaces arrive as one argument.
            string strAppPath = string.Format("{0}\\PelnoNia.Generator.Schema.Gui.exe", AppContext.WorkFold);
            //Mono按启动路径找程序所在目录，不认反斜杠
            Process.Start(strAppPath.Replace('\\', Path.DirectorySeparatorChar), string.Format("\"{0}\"", AppContext.AppProject.CurrentProjectPath));
        }

        public void initTypeList()
        {
            try
            {
                // Clears earlier registrations so that calling this again does not add the same
                // column types twice.
                ColumnTypes.Clear();
                //1.加载自定义列
                foreach (string strAssemblyFile in AppContext.AppConfig.TypeAssemblys)
                {
                    ColumnTypes.AddFromAssembly(string.Format("{0}\\{1}", AppContext.WorkFold, strAssemblyFile));
                }
                //2.加载属性生成生成器
                CascadeContext.Clear();
                // Six cascade kinds are registered in this fixed order after the registry is
                // cleared.
                CascadeContext.RegistCascade(new None());
                CascadeContext.RegistCascade(new SaveUpdate());
                CascadeContext.RegistCascade(new Delete());
                CascadeContext.RegistCascade(new DeleteOrphan());
                CascadeContext.RegistCascade(new All());
                CascadeContext.RegistCascade(new AllDeleteOrphan());
                // When no attribute assemblies are configured, the existing generators are not
                // cleared and stay registered.
                if (AppContext.AppConfig.AttributeAssemblies != null)
                {
                    CodeAttributeContext.Current.ClearGenerators();
                    foreach (AttributeAssembly assembly in AppContext.AppConfig.AttributeAssemblies)
                    {
                        CodeAttributeContext.Current.AddGenerator(assembly.Name, assembly.Assembly);
                    }
                }
            }
            catch (Exception exp)
            {
                // Any failure stops the remaining registrations and is shown only in the window
                // title, not in a message box.
                this.Text = exp.Message;
            }
        }
        private void initEntityToolMenu()
        {
            // Rebuilt from configuration; each item carries its ToolConfig, and all items share
            // one click handler.
            menuEntityTool.MenuItems.Clear();
            foreach (ToolConfig config in AppContext.AppConfig.Tools)
            {
                EntityToolMenuItem menuItem = new EntityToolMenuItem(config);
                menuItem.Click += new EventHandler(menuItemForEntityTool_Click);
                menuEntityTool.MenuItems.Add(menuItem);
            }
        }
        private void menuItemForEntityTool_Click(object sender, EventArgs e)
        {
            // Stays null when the panel shows a group, an enumeration or nothing, and the tool is
            // still run with that null entity.
            Entity entity = null;
            EntityToolMenuItem menu = (EntityToolMenuItem)sender;
            if (_panel.FrogObject is Entity)
                entity = (Entity)_panel.FrogObject;

            try
            {
                EntityTools tool = new EntityTools(menu.Tool, entity);
                tool.RunTool();
            }
            catch (Exception exp)
            {
                MessageBox.Show("运行工具时出错" + exp.Message);
            }
        }

        /// <summary>
        /// 选中节点下的的对象
        /// </summary>
        /// <param name="pFrog">当前节点</param>
        /// <returns></returns>
        private bool selectTreeObject(TreeNodeCollection pNodes, FrogObject pFrog)
        {
            // Walks the tree depth first, parent before children, and selects the first node whose
            // Tag equals pFrog, which also raises AfterSelect.
            if (pFrog == null)
                return false;
            foreach (TreeNode node in pNodes)
            {
                object f = node.Tag;
                if (f != null)
                {
                    // Equality uses the object's Equals, so a match depends on that override
                    // rather than on the node's text.
                    if (pFrog.Equals(f))
                    {
                        this.treeTable.SelectedNode = node;
                        return true;
                    }
                }
                if (this.selectTreeObject(node.Nodes, pFrog))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 显示frog对象到树当节点
        /// </summary>
        /// <param name="pCurNode">当前节点</param>
        /// <param name="pFrogs">当前节点下要显示的对象集合</param>
        private void listFrogObjects(TreeNode pCurNode, FrogObjectCollection pFrogs)
        {
            // Rebuilds this node's subtree from the model, throwing away all existing child nodes
            // together with their checked and expanded state.
            pCurNode.Nodes.Clear();
            foreach (FrogObject frog in pFrogs)
            {
                TreeNode n = new TreeNode();
                n.Text = frog.GetName();
                n.Tag = frog;
                // The container is the parent node's object; for children of the root node the Tag
                // is null, so top-level objects get no container.
                frog.SetContainerFrog(pCurNode.Tag as FrogObject);
                // Matches the exact runtime type name, so a subclass falls through every case and
                // keeps the tree's default image and its current CodeManager.
                switch (frog.GetType().ToString())
                {
                    case "PelnoNia.Generator.Entity":
                        // Entities use image 0, enumerations image 4, and groups image 1,
                        // switching to image 2 when selected; the root node uses 3.
                        frog.CodeManager = this.hbmManager;
                        n.ImageIndex = 0;
                        n.SelectedImageIndex = 0;
                        break;
                    case "PelnoNia.Generator.Enumspace.EnumObject":
                        frog.CodeManager = this.enmManager;
                        n.ImageIndex = 4;
                        n.SelectedImageIndex = 4;
                        break;
                    case "PelnoNia.Generator.ObjectGroup":
                        frog.CodeManager = this.gpManager;
                        n.ImageIndex = 1;
                        n.SelectedImageIndex = 2;
                        break;
                }
                pCurNode.Nodes.Add(n);
                FrogObjectCollection children = frog.GetChildrenFrog();
                // Recursion stops at objects with a null or empty child collection.
                if (children == null || children.Count == 0)
                    continue;
                listFrogObjects(n, children);
            }
        }
        /// <summary>
        /// 显示About内容
        /// </summary>
        private void showAbout()
        {
            About f = new About();
            f.Dock = DockStyle.Fill;
            // Replaces whatever view was in the main panel, so the about page is what shows after
            // loading.
            this.plMain.Controls.Clear();
            this.plMain.Controls.Add(f);
        }

        /// <summary>
        /// 创建新表
        /// </summary>
        private void newTable()
        {
            Entity frog = new Entity();
            // The new entity's container is whatever the panel currently shows, which may be a
            // group, an entity or null; it is not added to any collection here.
            frog.ContainerFrog = this._panel.FrogObject;
            frog.CodeManager = hbmManager;
            this._panel.FrogObject = frog;
            this._panel.ShowDesignViewControl();
        }
        /// <summary>
        /// 保存当前对象
        /// </summary>
        /// <returns>是否保存成功</returns>
        private bool save()
        {
            try
            {
                // Always writes the whole root container, whichever object was edited.
                this.frogFile.Save(this.rootFrog);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.ToString());
                // A failed save marks the model as changed, so closing the form will ask to save
                // again.
                FrogContext.IsChanged = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 更新显示树
        /// </summary>
        private void reListFrogObjects()
        {
            this.treeTable.Nodes.Clear();
            // Root node image 3 is set on every refresh before the node is added back.
            this.nodeRoot.ImageIndex = 3;
            this.nodeRoot.SelectedImageIndex = 3;
            this.treeTable.Nodes.Add(this.nodeRoot);
            this.listFrogObjects(this.nodeRoot, this.rootFrog.Frogs);
        }

        /// <summary>
        /// 保存列表，并更新列表
        /// </summary>
        /// <returns>是否保存成功</returns>
        private bool saveAndReListTree()
        {
            // Captured before saving and relisting, because relisting replaces the nodes and this
            // object must be selected again afterwards.
            FrogObject addedFrog = this._panel.FrogObject;
            bool saved = save();
            TreeNode selectedNode = this.treeTable.SelectedNode;
            // With no selection, or with the root selected, the whole tree is rebuilt and nothing
            // is reselected.
            if (selectedNode == null || selectedNode.Text == this.nodeRoot.Text)
            {
                this.reListFrogObjects();
                return saved;
            }
            // Otherwise only the selected node's parent subtree is rebuilt. For example, for
            // entity X selected under group G, G's children are listed again from
            // G.GetChildrenFrog().
            TreeNode parentNode = selectedNode.Parent;
            if (parentNode == null)
                return saved;
            // A parent without a FrogObject tag is the root node, so the top-level list is rebuilt
            // instead.
            if (parentNode.Tag is FrogObject)
            {
                FrogObject f = (FrogObject)parentNode.Tag;
                this.listFrogObjects(parentNode, f.GetChildrenFrog());
            }
            else
            {
                this.listFrogObjects(this.nodeRoot, this.rootFrog.Frogs);
            }
            // Reselects the object shown in the panel, which may be a newly added object, by
            // searching the rebuilt tree.
            this.selectTreeObject(this.nodeRoot.Nodes, addedFrog);
            return saved;
        }
        /// <summary>
        /// 显示代码预览窗口或设计窗口
        /// </summary>
        private void showFrogSelectView()
        {
            //如果到设计窗口，
            if (this.toolBar1.Buttons[3].Pushed)
                this._panel.ShowDesignViewControl();
            else
                this._panel.ShowCodeViewControl();
        }

        /// <summary>
        /// Besides showing the object, this sets FrogContext.CurrentFrogs, the list that
        /// menuNewGroup_Click adds new groups to.
        /// </summary>
        private void treeTable_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            //Mono在右键菜单删除节点后，会以空节点引发本事件
            if (e.Node == null)
                return;
            object obj = e.Node.Tag;
            if (obj == null)
            {
                // The root node has no Tag, so selecting it targets the top-level list.
                FrogContext.CurrentFrogs = this.rootFrog.Frogs;
                return;
            }
            if (obj is FrogObject)
            {
                FrogObject frog = (FrogObject)obj;
                this._panel.FrogObject = frog;
                // New groups go into the nearest enclosing group. For example, with entity E
                // inside group G, selecting E makes G.FrogObjects the current list.
                ObjectGroup group = this.getCurrentGroup(frog);
                if (group == null)
                    FrogContext.CurrentFrogs = this.rootFrog.Frogs;
                else
                    FrogContext.CurrentFrogs = group.FrogObjects;
                this.showFrogSelectView();
            }
            // Paste is enabled again on every selection change, depending on whether the shown
            // object accepts the copied property.
            this.menuTablePasProperty.Enabled = this._panel.CanPaste(AppContext.CopyProperty);
        }

        /// <summary>
        /// Returns frog itself when it is a group; otherwise it follows ContainerFrog upward and
        /// returns null once it passes the top level.
        /// </summary>
        private ObjectGroup getCurrentGroup(FrogObject frog)
        {
            if (frog is ObjectGroup)
                return (ObjectGroup)frog;
            if (frog.ContainerFrog == null)
                return null;
            return this.getCurrentGroup(frog.ContainerFrog);
        }

        #region 树型结构拖拉


        /// <summary>
        /// 拖拉项目所触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeTable_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            // Right-button drags are ignored, leaving the right button for the context menu.
            if (e.Button == MouseButtons.Right)
                return;

            TreeNode t = (TreeNode)e.Item;
            if (t.Tag is FrogObject)
            {
                // Remembered so that DragOver can ask each target whether it accepts this object.
                this.nodeDropFrog = (FrogObject)t.Tag;
                this.DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }

        private void treeTable_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Only tree nodes are accepted; other dragged data keeps the default effect, which
            // blocks the drop.
            if (e.Data.GetDataPresent(typeof(TreeNode)))
                e.Effect = DragDropEffects.Move;

        }

        private void treeTable_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Effect != DragDropEffects.Move)
                return;

            TreeView tv = sender as TreeView;
            TreeNode selected = (TreeNode)e.Data.GetData(typeof(TreeNode));
            // Drop coordinates arrive in screen space and must be converted before the tree's hit
            // test.
            Point p = tv.PointToClient(new Point(e.X, e.Y));
            TreeNode destNode = tv.GetNodeAt(p);
            // The drop is only carried out when a node lies under the pointer.
            if (destNode != null)//目标节点不为空时
            {
                this.moveTreeNode(selected, destNode);
            }

        }

        private void treeTable_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            TreeView tv = sender as TreeView;
            Point p = tv.PointToClient(new Point(e.X, e.Y));
            TreeNode destNode = tv.GetNodeAt(p);
            if (destNode == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            // The root node is recognised by its text and always accepts a drop, which moves the
            // object to the top level.
            if (destNode.Text == this.nodeRoot.Text)
            {
                e.Effect = System.Windows.Forms.DragDropEffects.Move;
                return;
            }
            // Object nodes accept only what CanAddChild allows; any other node keeps the previous
            // effect.
            if (destNode.Tag is FrogObject)
            {
                FrogObject frog = (FrogObject)destNode.Tag;
                if (frog.CanAddChild(this.nodeDropFrog))
                    e.Effect = DragDropEffects.Move;
                else
                    e.Effect = DragDropEffects.None;
            }
        }

        private void treeTable_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Right-clicking selects the node under the pointer first, so the context menu's
            // actions, such as delete, act on that node.
            if (e.Button == MouseButtons.Right)
            {
                TreeNode node = this.treeTable.GetNodeAt(e.X, e.Y);
                if (node != null)
                {
                    this.treeTable.SelectedNode = node;
                    object obj = this.treeTable.SelectedNode.Tag;

                    if (obj == null)
                        return;

                    if (obj is FrogObject)
                    {
                        FrogObject frog = (FrogObject)obj;
                        this._panel.FrogObject = frog;

                        this.showFrogSelectView();
                        // Rebuilds the goto submenu for this node each time the right button is
                        // pressed.
                        this.initMenuGotoGroup(node);

                    }
                }
            }
            // Runs for every button, so paste availability also follows left clicks.
            this.menuTablePasProperty.Enabled = this._panel.CanPaste(AppContext.CopyProperty);
        }
        /// <summary>
        /// 移动节点，并把对象添加到指定目录
        /// 在拖拉时使用
        /// </summary>
        /// <param name="pSelected">选择的节点</param>
        /// <param name="pDestNode">目的节点</param>
        private void moveTreeNode(TreeNode pSelected, TreeNode pDestNode)
        {
            // Moves the object in the model first, then moves the existing tree node instead of
            // rebuilding the tree.
            if (!(pSelected.Tag is FrogObject))
                return;

            FrogObject frog = pSelected.Tag as FrogObject;
            FrogObject container = frog.GetContainerFrog();
            // An object without a container is in the top-level list and is removed from there.
            if (container == null)
                this.rootFrog.Frogs.Remove(frog);
            else
                container.RemoveChild(frog);

            if (pDestNode.Tag is FrogObject)
            {
                FrogObject aimFrog = (FrogObject)pDestNode.Tag;
                aimFrog.AddChild(frog);
            }
            else
            {
                // A target without a FrogObject tag is the root node, so the object becomes
                // top-level with no container.
                frog.SetContainerFrog(null);
                this.rootFrog.Frogs.Add(frog);
            }

            pSelected.Remove();
            pDestNode.Nodes.Add(pSelected);

            // The move is only marked as changed, not saved; it is written by a later save or when
            // the form closes.
            FrogContext.IsChanged = true;
        }

        private void initMenuGotoGroup(TreeNode pSelected)
        {
            if (pSelected.Tag is Entity)
            {
                menuTableGotoGroup.Enabled = true;
                this.menuTableGotoGroup.MenuItems.Clear();
                // Only direct children of the root are searched, so groups nested inside other
                // groups are not offered as targets.
                foreach (TreeNode nodeGroup in this.nodeRoot.Nodes)
                {
                    ObjectGroup group = nodeGroup.Tag as ObjectGroup;
                    if (group != null)
                    {
                        // Each item carries both the model objects and the tree nodes, so the
                        // click handler can call moveTreeNode directly.
                        GotoItem gotoItem = new GotoItem();
                        gotoItem.Entity = pSelected.Tag as Entity;
                        gotoItem.ToGroup = group;
                        gotoItem.MoveNode = pSelected;
                        gotoItem.ToNode = nodeGroup;

                        MenuItem menuGoto = new MenuItem(group.Name);
                        menuGoto.Tag = gotoItem;
                        menuGoto.Click += new EventHandler(menuTableGotoGroup_Click);
                        this.menuTableGotoGroup.MenuItems.Add(menuGoto);
                    }

                }
            }
            else
            {
                // For anything other than an entity the submenu is disabled, but its old items are
                // kept.
                menuTableGotoGroup.Enabled = false;
            }
        }
        private void menuTableGotoGroup_Click(object sender, EventArgs e)
        {
            MenuItem item = sender as MenuItem;
            if (item == null)
                return;

            GotoItem gotoItem = item.Tag as GotoItem;
            if (gotoItem == null)
                return;
            this.moveTreeNode(gotoItem.MoveNode, gotoItem.ToNode);
        }

        /// <summary>
        /// 被选中时，处理子对象被选真和取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeTable_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            foreach (TreeNode node in e.Node.Nodes)
            {
                // Setting Checked raises AfterCheck again on each child, so the new state spreads
                // through the whole subtree, not only one level.
                node.Checked = e.Node.Checked;
            }
        }
        #endregion

        #region menu and tool clicks

        private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Buttons are identified by position: 0 new, 1 save, 3 design, 4 code preview, 6
            // export, 7 structure tool, 8 HTML; 2 and 5 are separators.
            switch (this.toolBar1.Buttons.IndexOf(e.Button))
            {
                case 0:
                    this.newTable();
                    break;
                case 1:
                    // With no view open there is nothing to save, so the model is not written
                    // either.
                    if (this._panel.FrogView == null)
                        return;
                    this.Focus();
                    this._panel.FrogView.Save();
                    // The view is saved into its object first, then the whole root container is
                    // written; the changed flag is cleared only when that succeeds.
                    if (!this.saveAndReListTree())
                        break;
                    FrogContext.IsChanged = false;
                    MessageBox.Show("保存完成");
                    break;
                case 3:
                    // Buttons 3 and 4 are kept opposite. For example, pushing 3 unpushes 4 and
                    // shows the design view, and releasing 3 pushes 4 and shows the code.
                    this.toolBar1.Buttons[4].Pushed = !this.toolBar1.Buttons[3].Pushed;
                    this.showFrogSelectView();
                    break;
                case 4:
                    this.toolBar1.Buttons[3].Pushed = !this.toolBar1.Buttons[4].Pushed;
                    this.showFrogSelectView();
                    break;
                case 6:
                    this.exportSelectedToProject();
                    break;
                case 7:
                    this.exportStruct();
                    break;
                case 8://export to html
                    this.exportToHTML();
                    break;
            }
        }

        private void menuTableExportDataStruct_Click(object sender, System.EventArgs e)
        {
            this.exportStruct();
        }

        private void exportToHTML()
        {
            // Writes into the project folder under a fixed file name, replacing any earlier
            // export.
            string fileExport = string.Format("{0}\\数据结构图.htm", AppContext.AppProject.CurrentProjectPath);
            HtmlExporter exporter = new HtmlExporter(rootFrog);

            string error;
            // The exporter reports failure through its return value and the error text, not by
            // throwing.
            if (exporter.Export(fileExport, out error))
            {
                if (
                    MessageBox.Show("成功输出结构图到" + fileExport + "\r\n 现在打开结构图请点击“是”", "输出成功"
                    , MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes
                    )
                    System.Diagnostics.Process.Start(fileExport);
            }
            else
            {
                MessageBox.Show(string.Format("输出结构图到{0}，\r\n失败:{1}", fileExport, error), "输出失败");
            }
        }

        /// <summary>
        /// 新建实体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuNewEntity_Click(object sender, System.EventArgs e)
        {
            this.newTable();
        }

        private void menuNewEnum_Click(object sender, EventArgs e)
        {
            // Built like newTable's entity: its container is the current panel object and it is
            // only shown for design, not added to a collection here.
            EnumObject enumObject = new EnumObject();
            enumObject.CodeManager = this.enmManager;
            enumObject.ContainerFrog = this._panel.FrogObject;

            this._panel.FrogObject = enumObject;
            this._panel.ShowDesignViewControl();
        }

        private void menuSettings_Click(object sender, System.EventArgs e)
        {
            SettingsForm form = new SettingsForm();
            form.Framework2_0 = AppContext.AppProject.Framework2_0;
            form.DefaultLazy = AppContext.AppProject.DefaultLazy;
            if (form.ShowDialog() == DialogResult.OK)
            {
                // Written both to rootFrog, so it is saved with the objects, and to the project,
                // mirroring the copy made in MainForm_Load.
                rootFrog.Framework2_0 = form.Framework2_0;
                rootFrog.DefaultLazy = form.DefaultLazy;
                AppContext.AppProject.Framework2_0 = form.Framework2_0;
                AppContext.AppProject.DefaultLazy = form.DefaultLazy;

            }
        }

        /// <summary>
        /// 文件被修改时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fileSystemWatcher1_Changed(object sender, System.IO.FileSystemEventArgs e)
        {
            // File names are lower-cased before matching, so changes in letter case of the file
            // name still match.
            dataFileChange(e.Name.ToLower());
        }

        private void dataFileChange(string pDataFileName)
        {
            switch (pDataFileName)
            {
                case "nhfrogs.xnf":
                    // The question box keeps processing messages while it waits, so a second
                    // Changed event for the same write would otherwise open another prompt.
                    if (bFrogChanging)
                        return;

                    bFrogChanging = true;
                    if (MessageBox.Show("项目下的对象被其他程序修改了，是否重新加载", "是否重新加载"
                        , MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes
                        )
                    {
                        // A reload replaces the root and all three FrogContext references
                        // together; unsaved edits in memory are discarded.
                        this.rootFrog = frogFile.GetCurrentFrogs();
                        FrogContext.FrogContainer = this.rootFrog;
                        FrogContext.RootFrogs = rootFrog.Frogs;
                        FrogContext.CurrentFrogs = rootFrog.Frogs;
                        this.reListFrogObjects();
                    }
                    bFrogChanging = false;
                    break;
            }
        }

        private void menuTableNew_Click(object sender, System.EventArgs e)
        {
            this.newTable();
        }

        private void menuNewChildEntity_Click(object sender, System.EventArgs e)
        {
            // A child entity needs an entity as parent; groups and enumerations are refused.
            if (!(this._panel.FrogObject is Entity))
            {
                MessageBox.Show("非实体");
                return;
            }

            Entity parentEntity = (Entity)this._panel.FrogObject;
            Entity entity = new Entity();

            TableNameDialog dlg = new TableNameDialog();
            dlg.Entity = entity;
            dlg.ParentEntity = parentEntity;
            // This code does not attach the entity to the parent; on OK it only saves and
            // refreshes the tree.
            if (dlg.ShowDialog() == DialogResult.OK)
                this.saveAndReListTree();
        }
        private void menuNewGroup_Click(object sender, System.EventArgs e)
        {
            ObjectGroup group = new ObjectGroup();
            GroupForm frm = new GroupForm();
            frm.ObjectGroup = group;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // Added to the list chosen in AfterSelect, which is the nearest enclosing group or
                // the top level.
                FrogContext.CurrentFrogs.Add(group);
                this.saveAndReListTree();
            }
        }


        private void menuTableModify_Click(object sender, System.EventArgs e)
        {
            if (this._panel.ShowModifyDialog() == DialogResult.OK)
                this.saveAndReListTree();
        }

        private void menuTablePasProperty_Click(object sender, System.EventArgs e)
        {
            this._panel.Paste(AppContext.CopyProperty);
        }

        private void menuTableExportProject_Click(object sender, System.EventArgs e)
        {
            // The toggles are set to match, so a later showFrogSelectView keeps the code preview.
            this.toolBar1.Buttons[3].Pushed = false;
            this.toolBar1.Buttons[4].Pushed = true;
            this._panel.ShowCodeViewControl();
        }

        private void menuTableDelete_Click(object sender, System.EventArgs e)
        {
            object obj = this.treeTable.SelectedNode.Tag;
            if (obj == null)
                return;
            FrogObject frog = (FrogObject)obj;
            // Only Yes deletes; both No and Cancel leave the object in place.
            if (MessageBox.Show(string.Format("真的删除《{0}》", frog.GetName()), "询问",
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)

            {
                FrogObject container = frog.GetContainerFrog();
                // Removed the same way moveTreeNode detaches an object: from its container or from
                // the top-level list.
                if (container == null)
                    this.rootFrog.Frogs.Remove(frog);
                else
                    container.RemoveChild(frog);
                try
                {
                    if (this.saveAndReListTree())
                        MessageBox.Show("删除完成");
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message);
                }
            }
        }
        #endregion


        private void MainForm_Load(object sender, System.EventArgs e)
        {
            // Column types, cascades and tools are registered before the project's files are
            // opened.
            this.Text = string.Format("{0} - PelnoNia[NHibernate设计]", AppContext.AppProject.CurrentProjectName);
            this.initTypeList();
            this.initEntityToolMenu();

            this.entityFile = new EntitiesFile(AppContext.AppProject.CurrentProjectPath);
            this.enumFile = new EnumObjectListFile(AppContext.AppProject.CurrentProjectPath);
            this.frogFile = new FrogsFile(AppContext.AppProject.CurrentProjectPath);

            // The loaded root is published to FrogContext, and both the root and current lists
            // start as the top-level list.
            this.rootFrog = this.frogFile.GetCurrentFrogs();
            FrogContext.FrogContainer = this.rootFrog;

            FrogContext.RootFrogs = rootFrog.Frogs;
            FrogContext.CurrentFrogs = rootFrog.Frogs;

            // Project settings are taken from the loaded file, so the settings dialog starts with
            // the saved values.
            AppContext.AppProject.Framework2_0 = rootFrog.Framework2_0;
            AppContext.AppProject.DefaultLazy = rootFrog.DefaultLazy;


            // FileSystemWatcher rejects a directory that does not exist, so watching starts only
            // for an existing project folder.
            if (Directory.Exists(AppContext.AppProject.CurrentProjectPath))
            {
                this.fileSystemWatcher1.Path = AppContext.AppProject.CurrentProjectPath;
                this.fileSystemWatcher1.EnableRaisingEvents = true;
            }
            this.reListFrogObjects();
            this.showAbout();
        }

        private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (FrogContext.IsChanged)
            {
                switch (MessageBox.Show("内容已修改，点击“是”保存修改的内容", "保存修改"
                     , MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                {
                    // Yes saves and closes only if the save succeeded; No falls through and closes
                    // without saving.
                    case DialogResult.Yes:
                        if (this.save())
                            break;
                        e.Cancel = true;
                        return;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        return;
                }
            }
            // Watching stops before flushing, so the form's own writes do not raise reload
            // prompts.
            this.fileSystemWatcher1.EnableRaisingEvents = false;
            try
            {
                this.entityFile.Flush();
                this.enumFile.Flush();
                this.frogFile.Flush();
            }
            catch (Exception exp)
            {
                // Flush errors are only logged, and the form still closes.
                Log.AddErr("PelnoNiaGeneratorMainForm_Closing", exp);
            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components created by the designer, such as the image lists and tooltip, are
            // released only on explicit disposal.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
            this.contextMenuTable = new System.Windows.Forms.ContextMenu();
            this.menuTableNew = new System.Windows.Forms.MenuItem();
            this.menuNewChildEntity = new System.Windows.Forms.MenuItem();
            this.menuNewGroup = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuTableModify = new System.Windows.Forms.MenuItem();
            this.menuTablePasProperty = new System.Windows.Forms.MenuItem();
            this.menuTableGotoGroup = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuTableExportProject = new System.Windows.Forms.MenuItem();
            this.menuTableExportDataStruct = new System.Windows.Forms.MenuItem();
            this.menuEntityTool = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuTableDelete = new System.Windows.Forms.MenuItem();
            this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton7 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.menuSettings = new System.Windows.Forms.MenuItem();
            this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton8 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.plMain = new System.Windows.Forms.Panel();
            this.toolBarButton9 = new System.Windows.Forms.ToolBarButton();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.imageTree = new System.Windows.Forms.ImageList(this.components);
            this.imageToolbar = new System.Windows.Forms.ImageList(this.components);
            this.treeTable = new System.Windows.Forms.TreeView();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.menuNewEnum = new System.Windows.Forms.MenuItem();
            this.contextMenuNew = new System.Windows.Forms.ContextMenu();
            this.menuNewEntity = new System.Windows.Forms.MenuItem();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.fileSystemWatcher1 = new System.IO.FileSystemWatcher();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).BeginInit();
            this.SuspendLayout();
            // 
            // toolBarButton6
            // 
            this.toolBarButton6.Name = "toolBarButton6";
            this.toolBarButton6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // contextMenuTable
            // 
            this.contextMenuTable.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                        this.menuTableNew,
                        this.menuNewChildEntity,
                        this.menuNewGroup,
                        this.menuItem2,
                        this.menuTableModify,
                        this.menuTablePasProperty,
                        this.menuTableGotoGroup,
                        this.menuItem5,
                        this.menuTableExportProject,
                        this.menuTableExportDataStruct,
                        this.menuEntityTool,
                        this.menuItem4,
                        this.menuTableDelete});
            // 
            // menuTableNew
            // 
            this.menuTableNew.Index = 0;
            this.menuTableNew.Text = "新建";
            this.menuTableNew.Click += new System.EventHandler(this.menuTableNew_Click);
            // 
            // menuNewChildEntity
            // 
            this.menuNewChildEntity.Index = 1;
            this.menuNewChildEntity.Text = "新建子实体";
            this.menuNewChildEntity.Click += new System.EventHandler(this.menuNewChildEntity_Click);
            // 
            // menuNewGroup
            // 
            this.menuNewGroup.Index = 2;
            this.menuNewGroup.Text = "新建组";
            this.menuNewGroup.Click += new System.EventHandler(this.menuNewGroup_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 3;
            this.menuItem2.Text = "-";
            // 
            // menuTableModify
            // 
            this.menuTableModify.Index = 4;
            this.menuTableModify.Text = "修改";
            this.menuTableModify.Click += new System.EventHandler(this.menuTableModify_Click);
            // 
            // menuTablePasProperty
            // 
            this.menuTablePasProperty.Index = 5;
            this.menuTablePasProperty.Text = "粘帖";
            this.menuTablePasProperty.Click += new System.EventHandler(this.menuTablePasProperty_Click);
            // 
            // menuTableGotoGroup
            // 
            this.menuTableGotoGroup.Index = 6;
            this.menuTableGotoGroup.Text = "转到";
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 7;
            this.menuItem5.Text = "-";
            // 
            // menuTableExportProject
            // 
            this.menuTableExportProject.Index = 8;
            this.menuTableExportProject.Text = "预览";
            this.menuTableExportProject.Click += new System.EventHandler(this.menuTableExportProject_Click);
            // 
            // menuTableExportDataStruct
            // 
            this.menuTableExportDataStruct.Index = 9;
            this.menuTableExportDataStruct.Text = "输出数据结构";
            this.menuTableExportDataStruct.Click += new System.EventHandler(this.menuTableExportDataStruct_Click);
            // 
            // menuEntityTool
            // 
            this.menuEntityTool.Index = 10;
            this.menuEntityTool.Text = "工具";
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 11;
            this.menuItem4.Text = "-";
            // 
            // menuTableDelete
            // 
            this.menuTableDelete.Index = 12;
            this.menuTableDelete.Text = "删除";
            this.menuTableDelete.Click += new System.EventHandler(this.menuTableDelete_Click);
            // 
            // toolBarButton5
            // 
            this.toolBarButton5.ImageIndex = 3;
            this.toolBarButton5.Name = "toolBarButton5";
            this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.toolBarButton5.ToolTipText = "代码预览";
            // 
            // toolBarButton7
            // 
            this.toolBarButton7.ImageIndex = 4;
            this.toolBarButton7.Name = "toolBarButton7";
            this.toolBarButton7.ToolTipText = "向项目导出cs及hbm.xml文件";
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.ImageIndex = 2;
            this.toolBarButton4.Name = "toolBarButton4";
            this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.toolBarButton4.ToolTipText = "设计";
            // 
            // menuSettings
            // 
            this.menuSettings.Index = 3;
            this.menuSettings.Text = "设置";
            this.menuSettings.Click += new System.EventHandler(this.menuSettings_Click);
            // 
            // toolBarButton3
            // 
            this.toolBarButton3.Name = "toolBarButton3";
            this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton8
            // 
            this.toolBarButton8.ImageIndex = 5;
            this.toolBarButton8.Name = "toolBarButton8";
            this.toolBarButton8.ToolTipText = "结构导入导出";
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.ImageIndex = 1;
            this.toolBarButton2.Name = "toolBarButton2";
            this.toolBarButton2.ToolTipText = "保存；或向项目添加预览内容";
            // 
            // plMain
            // 
            this.plMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plMain.Location = new System.Drawing.Point(171, 31);
            this.plMain.Name = "plMain";
            this.plMain.Size = new System.Drawing.Size(544, 497);
            this.plMain.TabIndex = 8;
            // 
            // toolBarButton9
            // 
            this.toolBarButton9.ImageIndex = 6;
            this.toolBarButton9.Name = "toolBarButton9";
            this.toolBarButton9.ToolTipText = "导出结构图到HTML";
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(168, 31);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 497);
            this.splitter1.TabIndex = 7;
            this.splitter1.TabStop = false;
            // 
            // imageTree
            // 
            this.imageTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageTree.ImageStream")));
            this.imageTree.TransparentColor = System.Drawing.Color.Transparent;
            this.imageTree.Images.SetKeyName(0, "");
            this.imageTree.Images.SetKeyName(1, "");
            this.imageTree.Images.SetKeyName(2, "");
            this.imageTree.Images.SetKeyName(3, "");
            this.imageTree.Images.SetKeyName(4, "");
            // 
            // imageToolbar
            // 
            this.imageToolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageToolbar.ImageStream")));
            this.imageToolbar.TransparentColor = System.Drawing.SystemColors.Control;
            this.imageToolbar.Images.SetKeyName(0, "");
            this.imageToolbar.Images.SetKeyName(1, "");
            this.imageToolbar.Images.SetKeyName(2, "");
            this.imageToolbar.Images.SetKeyName(3, "");
            this.imageToolbar.Images.SetKeyName(4, "");
            this.imageToolbar.Images.SetKeyName(5, "");
            this.imageToolbar.Images.SetKeyName(6, "export.gif");
            // 
            // treeTable
            // 
            this.treeTable.AllowDrop = true;
            this.treeTable.CheckBoxes = true;
            this.treeTable.ContextMenu = this.contextMenuTable;
            this.treeTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeTable.ImageIndex = 0;
            this.treeTable.ImageList = this.imageTree;
            this.treeTable.Location = new System.Drawing.Point(0, 0);
            this.treeTable.Name = "treeTable";
            this.treeTable.SelectedImageIndex = 0;
            this.treeTable.Size = new System.Drawing.Size(168, 497);
            this.treeTable.TabIndex = 0;
            this.treeTable.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeTable_AfterCheck);
            this.treeTable.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeTable_DragDrop);
            this.treeTable.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeTable_AfterSelect);
            this.treeTable.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeTable_MouseDown);
            this.treeTable.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeTable_DragEnter);
            this.treeTable.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeTable_ItemDrag);
            this.treeTable.DragOver += new System.Windows.Forms.DragEventHandler(this.treeTable_DragOver);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 2;
            this.menuItem1.Text = "-";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.treeTable);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 31);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(168, 497);
            this.panel2.TabIndex = 6;
            // 
            // menuNewEnum
            // 
            this.menuNewEnum.Index = 1;
            this.menuNewEnum.Text = "新建枚举";
            this.menuNewEnum.Click += new System.EventHandler(this.menuNewEnum_Click);
            // 
            // contextMenuNew
            // 
            this.contextMenuNew.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                        this.menuNewEntity,
                        this.menuNewEnum,
                        this.menuItem1,
                        this.menuSettings});
            // 
            // menuNewEntity
            // 
            this.menuNewEntity.Index = 0;
            this.menuNewEntity.Text = "新建实体";
            this.menuNewEntity.Click += new System.EventHandler(this.menuNewEntity_Click);
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.DropDownMenu = this.contextMenuNew;
            this.toolBarButton1.ImageIndex = 0;
            this.toolBarButton1.Name = "toolBarButton1";
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.toolBarButton1.ToolTipText = "新建实体、枚举";
            // 
            // toolBar1
            // 
            this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                        this.toolBarButton1,
                        this.toolBarButton2,
                        this.toolBarButton3,
                        this.toolBarButton4,
                        this.toolBarButton5,
                        this.toolBarButton6,
                        this.toolBarButton7,
                        this.toolBarButton8,
                        this.toolBarButton9});
            this.toolBar1.ButtonSize = new System.Drawing.Size(20, 20);
            this.toolBar1.DropDownArrows = true;
            this.toolBar1.ImageList = this.imageToolbar;
            this.toolBar1.Location = new System.Drawing.Point(0, 0);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ShowToolTips = true;
            this.toolBar1.Size = new System.Drawing.Size(715, 31);
            this.toolBar1.TabIndex = 5;
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            // 
            // fileSystemWatcher1
            // 
            this.fileSystemWatcher1.EnableRaisingEvents = true;
            this.fileSystemWatcher1.Filter = "*.xnf";
            this.fileSystemWatcher1.NotifyFilter = System.IO.NotifyFilters.LastWrite;
            this.fileSystemWatcher1.SynchronizingObject = this;
            this.fileSystemWatcher1.Changed += new System.IO.FileSystemEventHandler(this.fileSystemWatcher1_Changed);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(715, 528);
            this.Controls.Add(this.plMain);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.toolBar1);
            this.Name = "MainForm";
            this.Text = "MainForm";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


    }
}
