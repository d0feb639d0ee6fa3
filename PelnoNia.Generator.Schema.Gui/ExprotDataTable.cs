/*
 * Runs a Windows Forms tool for moving schema between a database and a project's entity model. It
 * keeps a saved list of database connections and a saved list of projects. It reads a live
 * database's tables and columns into a checkable tree on a thread-pool thread, and imports the
 * checked tables as entities into the selected project's in-memory object tree. It can also pass
 * the project's hbm.xml mapping files to a RunGenerator, which creates or previews the schema for
 * the selected connection. Selecting a project sets AppContext.Project, points
 * FrogContext.RootFrogs at that project's object tree, and watches the project's assembly file so
 * that a rewrite of it reloads the tree. Console.Out and Console.Error are handed to TextBoxWriter
 * objects built on the Output and Error text boxes, and import progress is written there. Main
 * opens the form only when no other process runs from the same executable; otherwise it brings
 * that process's window forward.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using PelnoNia.Generator;
using PelnoNia.Generator.Schema;
using PelnoNia.Generator.Schema.Forms;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace PelnoNia.Generator.Schema.Gui
{
	/// <summary>
	/// Also holds the program's entry point, so this form is the application's only top-level
	/// window and owns all of the shared state below.
	/// </summary>
	public class ExprotDataTable : System.Windows.Forms.Form
	{
        //声明两个 API 备用
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        /// <summary>
        /// Win32 show command passed to ShowWindowAsync in HandleRunningInstance, so that a
        /// minimized running instance is restored before it is brought to the front.
        /// </summary>
        private const int SW_SHOWNORMAL = 1;
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

		private System.Windows.Forms.ComboBox cmbConnect;
        private System.Windows.Forms.Button btnBuild;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageError;
        private System.Windows.Forms.RichTextBox txtError;
        private System.Windows.Forms.TabPage tabPageOut;
        private System.Windows.Forms.TabPage tabPageViewStruct;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.TreeView treeEntity;
        private System.Windows.Forms.TabPage tabPageSeleteEntity;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuOpenProject;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuClose;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnNewProject;
        private System.Windows.Forms.Button btnDele;
        private System.Windows.Forms.Button btnDeleProject;
        private System.Windows.Forms.ComboBox cmbProject;
        private System.Windows.Forms.MenuItem menuSaveImport;
		private RichTextBox txtOut;
        private FileSystemWatcher fileSystemWatcher1;
        private Button btnView;
        private Button btnEdit;
        private ImageList imageTree;
        private IContainer components;

        /// <summary>
        /// Filled from the first command-line argument in Main; the Load handler only uses it as
        /// the window title.
        /// </summary>
        private string mProjectPath;
        public string ProjectPath
        {
            get { return mProjectPath; }
            set { mProjectPath = value; }
        }

        /// <summary>
        /// Raised once at the end of each btnImport_Click, after the checked tables have been added
        /// to the in-memory tree; it is raised even when every table was skipped.
        /// </summary>
        public event System.EventHandler EntityChanged;

        /// <summary>
        /// Replaced as a whole by initProject when the projects file exists. The add, edit and
        /// delete handlers change it in place and then rewrite the same file.
        /// </summary>
        Projects proList = null;
        /// <summary>
        /// Both initDbServerFromFile and saveDbServer use this path, so connections are read from
        /// and written to one file in the work folder.
        /// </summary>
        public static string GetServerListFileName()
        {
            return string.Format("{0}\\FrogGuiServers.bin", AppContext.WorkFold);
        }

        /// <summary>
        /// In-memory connection list behind cmbConnect. Each change follows the same order: change
        /// the list, save it with saveDbServer, then rebuild the combo with listDbServers.
        /// </summary>
        ServerList list;
        void initDbServer()
        {
        }

        public ExprotDataTable()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Redirected right after InitializeComponent, so the text boxes already exist when
            // RunGenerator or the import loop writes to the console.
            System.Console.SetOut(new TextBoxWriter(txtOut));
            System.Console.SetError(new TextBoxWriter(txtError));
            list = new ServerList();
            proList = new Projects();
            // Both roots are created once and then reused: their child nodes are cleared and
            // rebuilt, but the node objects stay. This keeps rootNode valid for background reads
            // that are still running.
            rootNode = new TreeNode("所有表");
            rootEntity = new TreeNode("请选择导出的实体");
        }

        /// <summary>
        /// If the save fails, only a message box is shown, and the in-memory list keeps the change
        /// the caller just made.
        /// </summary>
        void saveDbServer()
        {
            string FileName = GetServerListFileName();
            try
            {
                list.Save(FileName);
            }catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }
        /// <summary>
        /// Rebuilds the combo from scratch, so any earlier selection is lost and the user must pick
        /// a connection again.
        /// </summary>
        void listDbServers()
        {
            cmbConnect.Items.Clear();
            cmbConnect.Text = "";
            for (int i = 0; i < list.Count; i++)
                cmbConnect.Items.Add(list[i]);
        }
        /// <summary>
        /// When the file is missing, the empty list created in the constructor stays in use. When
        /// reading fails, the message is shown and the earlier list is kept.
        /// </summary>
        void initDbServerFromFile(string pFileName)
        {
            if (!File.Exists(pFileName))
                return;
            Stream stream = null;
            try
            {
                list = ServerList.FromFile(pFileName, true);
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
            
        }
        /// <summary>
        /// Same pattern as initDbServerFromFile: a missing file leaves the empty Projects from the
        /// constructor, and a read error only shows a message.
        /// </summary>
        void initProject()
        {
            string fileName = string.Format("{0}\\{1}", AppContext.WorkFold, Projects.PROJECTS_FILE_NAME);
            if (!File.Exists(fileName))
                return;
            
            try
            {
                proList = Projects.FromFile(fileName);
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }

       

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExprotDataTable));
            this.cmbConnect = new System.Windows.Forms.ComboBox();
            this.btnBuild = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageOut = new System.Windows.Forms.TabPage();
            this.txtOut = new System.Windows.Forms.RichTextBox();
            this.tabPageError = new System.Windows.Forms.TabPage();
            this.txtError = new System.Windows.Forms.RichTextBox();
            this.tabPageViewStruct = new System.Windows.Forms.TabPage();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.tabPageSeleteEntity = new System.Windows.Forms.TabPage();
            this.treeEntity = new System.Windows.Forms.TreeView();
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuOpenProject = new System.Windows.Forms.MenuItem();
            this.menuSaveImport = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuClose = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnDele = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnView = new System.Windows.Forms.Button();
            this.btnDeleProject = new System.Windows.Forms.Button();
            this.btnNewProject = new System.Windows.Forms.Button();
            this.cmbProject = new System.Windows.Forms.ComboBox();
            this.fileSystemWatcher1 = new System.IO.FileSystemWatcher();
            this.imageTree = new System.Windows.Forms.ImageList(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPageOut.SuspendLayout();
            this.tabPageError.SuspendLayout();
            this.tabPageViewStruct.SuspendLayout();
            this.tabPageSeleteEntity.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbConnect
            // 
            this.cmbConnect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbConnect.Location = new System.Drawing.Point(16, 24);
            this.cmbConnect.Name = "cmbConnect";
            this.cmbConnect.Size = new System.Drawing.Size(216, 20);
            this.cmbConnect.TabIndex = 1;
            this.cmbConnect.SelectedIndexChanged += new System.EventHandler(this.cmbConnect_SelectedIndexChanged);
            // 
            // btnBuild
            // 
            this.btnBuild.Location = new System.Drawing.Point(232, 24);
            this.btnBuild.Name = "btnBuild";
            this.btnBuild.Size = new System.Drawing.Size(16, 20);
            this.btnBuild.TabIndex = 2;
            this.btnBuild.Text = "+";
            this.btnBuild.Click += new System.EventHandler(this.btnBuild_Click);
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExport.Enabled = false;
            this.btnExport.Location = new System.Drawing.Point(287, 24);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(129, 23);
            this.btnExport.TabIndex = 3;
            this.btnExport.Text = "向数据库输出结构";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnImport
            // 
            this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImport.Enabled = false;
            this.btnImport.Location = new System.Drawing.Point(287, 22);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(136, 23);
            this.btnImport.TabIndex = 4;
            this.btnImport.Text = "导入到选择的项目中";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPageOut);
            this.tabControl1.Controls.Add(this.tabPageError);
            this.tabControl1.Controls.Add(this.tabPageViewStruct);
            this.tabControl1.Controls.Add(this.tabPageSeleteEntity);
            this.tabControl1.Location = new System.Drawing.Point(8, 144);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(504, 272);
            this.tabControl1.TabIndex = 6;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPageOut
            // 
            this.tabPageOut.Controls.Add(this.txtOut);
            this.tabPageOut.Location = new System.Drawing.Point(4, 21);
            this.tabPageOut.Name = "tabPageOut";
            this.tabPageOut.Size = new System.Drawing.Size(496, 247);
            this.tabPageOut.TabIndex = 1;
            this.tabPageOut.Text = "输出";
            // 
            // txtOut
            // 
            this.txtOut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtOut.Location = new System.Drawing.Point(0, 0);
            this.txtOut.Name = "txtOut";
            this.txtOut.Size = new System.Drawing.Size(496, 247);
            this.txtOut.TabIndex = 0;
            this.txtOut.Text = "";
            // 
            // tabPageError
            // 
            this.tabPageError.Controls.Add(this.txtError);
            this.tabPageError.Location = new System.Drawing.Point(4, 21);
            this.tabPageError.Name = "tabPageError";
            this.tabPageError.Size = new System.Drawing.Size(496, 247);
            this.tabPageError.TabIndex = 0;
            this.tabPageError.Text = "错误";
            // 
            // txtError
            // 
            this.txtError.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtError.Location = new System.Drawing.Point(0, 0);
            this.txtError.Name = "txtError";
            this.txtError.Size = new System.Drawing.Size(496, 247);
            this.txtError.TabIndex = 0;
            this.txtError.Text = "";
            // 
            // tabPageViewStruct
            // 
            this.tabPageViewStruct.Controls.Add(this.treeView1);
            this.tabPageViewStruct.Location = new System.Drawing.Point(4, 21);
            this.tabPageViewStruct.Name = "tabPageViewStruct";
            this.tabPageViewStruct.Size = new System.Drawing.Size(496, 247);
            this.tabPageViewStruct.TabIndex = 2;
            this.tabPageViewStruct.Text = "现数据库结构";
            // 
            // treeView1
            // 
            this.treeView1.CheckBoxes = true;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(496, 247);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
            // 
            // tabPageSeleteEntity
            // 
            this.tabPageSeleteEntity.Controls.Add(this.treeEntity);
            this.tabPageSeleteEntity.Location = new System.Drawing.Point(4, 21);
            this.tabPageSeleteEntity.Name = "tabPageSeleteEntity";
            this.tabPageSeleteEntity.Size = new System.Drawing.Size(496, 247);
            this.tabPageSeleteEntity.TabIndex = 3;
            this.tabPageSeleteEntity.Text = "请选择导出的实体";
            // 
            // treeEntity
            // 
            this.treeEntity.CheckBoxes = true;
            this.treeEntity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeEntity.ImageIndex = 0;
            this.treeEntity.ImageList = this.imageTree;
            this.treeEntity.Location = new System.Drawing.Point(0, 0);
            this.treeEntity.Name = "treeEntity";
            this.treeEntity.SelectedImageIndex = 0;
            this.treeEntity.Size = new System.Drawing.Size(496, 247);
            this.treeEntity.TabIndex = 0;
            this.treeEntity.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItem2});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuOpenProject,
            this.menuSaveImport,
            this.menuItem3,
            this.menuClose});
            this.menuItem1.Text = "文件";
            // 
            // menuOpenProject
            // 
            this.menuOpenProject.Index = 0;
            this.menuOpenProject.Text = "打开项目";
            this.menuOpenProject.Click += new System.EventHandler(this.menuOpenProject_Click);
            // 
            // menuSaveImport
            // 
            this.menuSaveImport.Index = 1;
            this.menuSaveImport.Text = "保存导入的实体";
            this.menuSaveImport.Click += new System.EventHandler(this.menuSaveImport_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 2;
            this.menuItem3.Text = "-";
            // 
            // menuClose
            // 
            this.menuClose.Index = 3;
            this.menuClose.Text = "退出";
            this.menuClose.Click += new System.EventHandler(this.menuClose_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            this.menuItem2.Text = "关于";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbConnect);
            this.groupBox1.Controls.Add(this.btnImport);
            this.groupBox1.Controls.Add(this.btnDele);
            this.groupBox1.Controls.Add(this.btnBuild);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(504, 56);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "请选择数据库连接";
            // 
            // btnDele
            // 
            this.btnDele.Location = new System.Drawing.Point(248, 24);
            this.btnDele.Name = "btnDele";
            this.btnDele.Size = new System.Drawing.Size(16, 20);
            this.btnDele.TabIndex = 7;
            this.btnDele.Text = "X";
            this.btnDele.Click += new System.EventHandler(this.btnDele_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnEdit);
            this.groupBox2.Controls.Add(this.btnView);
            this.groupBox2.Controls.Add(this.btnDeleProject);
            this.groupBox2.Controls.Add(this.btnNewProject);
            this.groupBox2.Controls.Add(this.cmbProject);
            this.groupBox2.Controls.Add(this.btnExport);
            this.groupBox2.Location = new System.Drawing.Point(8, 72);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(504, 56);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "请选择项目";
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(248, 24);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(17, 20);
            this.btnEdit.TabIndex = 10;
            this.btnEdit.Text = "-";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnView
            // 
            this.btnView.Location = new System.Drawing.Point(424, 24);
            this.btnView.Name = "btnView";
            this.btnView.Size = new System.Drawing.Size(64, 23);
            this.btnView.TabIndex = 9;
            this.btnView.Text = "预览";
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // btnDeleProject
            // 
            this.btnDeleProject.Location = new System.Drawing.Point(265, 24);
            this.btnDeleProject.Name = "btnDeleProject";
            this.btnDeleProject.Size = new System.Drawing.Size(16, 20);
            this.btnDeleProject.TabIndex = 8;
            this.btnDeleProject.Text = "X";
            this.btnDeleProject.Click += new System.EventHandler(this.btnDeleProject_Click);
            // 
            // btnNewProject
            // 
            this.btnNewProject.Location = new System.Drawing.Point(232, 24);
            this.btnNewProject.Name = "btnNewProject";
            this.btnNewProject.Size = new System.Drawing.Size(16, 20);
            this.btnNewProject.TabIndex = 3;
            this.btnNewProject.Text = "+";
            this.btnNewProject.Click += new System.EventHandler(this.btnNewProject_Click);
            // 
            // cmbProject
            // 
            this.cmbProject.Location = new System.Drawing.Point(16, 24);
            this.cmbProject.Name = "cmbProject";
            this.cmbProject.Size = new System.Drawing.Size(216, 20);
            this.cmbProject.TabIndex = 0;
            this.cmbProject.SelectedIndexChanged += new System.EventHandler(this.cmbProject_SelectedIndexChanged);
            // 
            // fileSystemWatcher1
            // 
            this.fileSystemWatcher1.EnableRaisingEvents = true;
            this.fileSystemWatcher1.NotifyFilter = System.IO.NotifyFilters.LastWrite;
            this.fileSystemWatcher1.SynchronizingObject = this;
            this.fileSystemWatcher1.Changed += new System.IO.FileSystemEventHandler(this.fileSystemWatcher1_Changed);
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
            // ExprotDataTable
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(520, 425);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tabControl1);
            this.Menu = this.mainMenu1;
            this.Name = "ExprotDataTable";
            this.Text = "导入导出数据结构";
            this.Load += new System.EventHandler(this.ExprotDataTable_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPageOut.ResumeLayout(false);
            this.tabPageError.ResumeLayout(false);
            this.tabPageViewStruct.ResumeLayout(false);
            this.tabPageSeleteEntity.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Callers must have checked that a connection is selected; btnExport, which calls this, is
        /// enabled only while a project is selected. The order is Load with the connection
        /// settings, then register the mapping files, then Creat. UnLoad in finally runs even when
        /// Load or registration throws.
        /// </summary>
        void runCreatSchema()
        {
            DbServer srv = (DbServer)cmbConnect.SelectedItem;

            RunGenerator g = new RunGenerator(AppContext.Project.AssemblyFullFileName);
            // generator_OnFinish writes the completion line and re-enables btnExport. Only this
            // create path subscribes to it; the preview path does not.
            g.OnFinish += new EventHandler(generator_OnFinish);

            try
            {
                g.Load(srv.ConnectionDriverClass, srv.ConnectionProvider, srv.Dialect, srv.ConnectString);
                addLookSelectEntity(g, rootEntity.Nodes);
                g.Creat();
            }
            catch (System.Exception c)
            {
                System.Windows.Forms.MessageBox.Show(c.Message);
            }
            finally
            {
                g.UnLoad();
            }
            
        }


        /// <summary>
        /// Same Load, register and UnLoad sequence as runCreatSchema, but it ends in
        /// PreViewSchemaCreationScript and writes no completion line.
        /// </summary>
        void runPreViewSchema()
        {
            DbServer srv= (DbServer)cmbConnect.SelectedItem;
            
            RunGenerator g = new RunGenerator(AppContext.Project.AssemblyFullFileName );
            
            try
            {
                g.Load(srv.ConnectionDriverClass, srv.ConnectionProvider, srv.Dialect, srv.ConnectString);
                addLookSelectEntity(g, rootEntity.Nodes);
                g.PreViewSchemaCreationScript();
            }
            catch (System.Exception c)
            {
                System.Windows.Forms.MessageBox.Show(c.Message);
            }
            finally
            {
                g.UnLoad();
            }

        }
        /// <summary>
        /// Walks the entity tree depth-first, so a node's children are registered before the node
        /// itself. Nodes are skipped when their Tag is not an Entity, when its Kind is not Entity,
        /// or when it uses SUB_CLASS inheritance. Every other entity is registered, checked or not.
        /// Only a checked node passes its TableName; an unchecked one passes null. Example: a
        /// checked entity "Order" in project folder C:\p registers C:\p\Order.hbm.xml with its own
        /// table name.
        /// </summary>
        void addLookSelectEntity(RunGenerator pGenerator, TreeNodeCollection pNodes)
        {
            foreach (TreeNode item in pNodes)
            {
                if (item.Nodes.Count>0)
                    addLookSelectEntity(pGenerator,item.Nodes);
                Entity et = item.Tag as Entity;
                if (et == null)
                    continue;
                if (et.Kind != EntityKinds.Entity)
                    continue;
                if (et.InheritMethod == InheritMethod.SUB_CLASS)
                    continue;
                string tableName = null;
                string hbmFile = string.Format("{0}\\{1}.hbm.xml", AppContext.Project.Patch, et.EntityName);
                // A missing mapping file is reported only for checked nodes; unchecked ones are
                // skipped without a message.
                if (!File.Exists(hbmFile))
                {
                    if (item.Checked)
                        txtOut.AppendText(string.Format("跳过实体[{0}]，没有找到其hbm文件[{1}]\r\n", et.EntityName, hbmFile));
                    continue;
                }
                try
                {
                    if (item.Checked)
                        tableName = et.TableName;
                    pGenerator.AddHbmFile(hbmFile, tableName);
                }catch(System.Exception ex)
                {
                    // The error is wrapped so that the message box shown by the caller names the
                    // entity that failed; the original exception stays as the inner exception.
                    throw new System.Exception(
                        string.Format("添加实体{0}时出现错误：{1}", et.EntityName, ex.Message)
                        , ex);
                }

            }
        }

        /// <summary>
        /// Builds the same folder\EntityName.hbm.xml path as addLookSelectEntity, and returns an
        /// empty string when that file does not exist.
        /// </summary>
        string getFileFullName(Entity pEntity)
        {
            string FileName = 
                string.Format("{0}\\{1}.hbm.xml",AppContext.Project.Patch,pEntity.EntityName);
            if (File.Exists(FileName))
                return FileName;
            else
                return "";
        }



		private void generator_OnFinish(object sender, System.EventArgs e)
		{
			txtOut.AppendText("输出完成！\r\n");
			btnExport.Enabled=true;
		}

        /// <summary>
        /// The order matters: connections and projects are loaded and listed first, then the column
        /// types and cascades are registered, and only then is the single table root attached to
        /// treeView1.
        /// </summary>
        private void ExprotDataTable_Load(object sender, System.EventArgs e)
        {
            initDbServerFromFile(GetServerListFileName());
            listDbServers();
            initProject();
            listProjects();
            initTypeList();
            treeView1.Nodes.Add(rootNode);
            Text = ProjectPath;
        }

        /// <summary>
        /// Both text boxes are cleared and the Output tab is shown. DoEvents lets the form repaint
        /// before the synchronous generator run blocks the UI thread.
        /// </summary>
        private void btnExport_Click(object sender, System.EventArgs e)
        {
            txtOut.Text = "";
            txtError.Text = "";
            if (cmbConnect.SelectedItem == null)
            {
                System.Windows.Forms.MessageBox.Show("请选择一个数据连接");
                return;
            }
            tabControl1.SelectedIndex = 0;
            System.Windows.Forms.Application.DoEvents();
            runCreatSchema();
        }

        /// <summary>
        /// Same checks and tab switch as btnExport_Click, but it runs the preview.
        /// </summary>
        private void btnView_Click(object sender, System.EventArgs e)
        {
            txtOut.Text = "";
            txtError.Text = "";
            if (cmbConnect.SelectedItem == null)
            {
                System.Windows.Forms.MessageBox.Show("请选择一个数据连接");
                return;
            }
            tabControl1.SelectedIndex = 0;
            System.Windows.Forms.Application.DoEvents();
            runPreViewSchema();
        }

        /// <summary>
        /// The list is changed only when the dialog returns OK.
        /// </summary>
        private void btnBuild_Click(object sender, System.EventArgs e)
        {
            ConnectBuildor f = new ConnectBuildor();
            if (f.ShowDialog() == DialogResult.OK)
            {
                list.Add(f.Server);
                saveDbServer();
                listDbServers();
            }
            
        }

        /// <summary>
        /// Single root of treeView1. Table nodes are added under it by AddTableNode, and
        /// btnImport_Click reads its children.
        /// </summary>
        TreeNode rootNode;
        //最近一次读表结构；之前的读取不再往树上加表
        DbSchemaWorkItem tableWorkItem;
        /// <summary>
        /// Each call creates a new work item and makes it the current one before queueing it. An
        /// older read that is still running sees that its item is no longer tableWorkItem: it stops
        /// at its next table, and any nodes it still posts are dropped.
        /// </summary>
        void listTableStruct()
        {
            rootNode.Nodes.Clear();
            rootNode.Text ="转换中...";
            DbSchemaWorkItem item = new DbSchemaWorkItem();
            item.DbConnect = ((DbServer)cmbConnect.SelectedItem);
            item.RootNode = rootNode;
            tableWorkItem = item;
            ThreadPool.QueueUserWorkItem(buildTablesNode, item);
        }
        private delegate void AddTableNodeHandler(DbSchemaWorkItem pItem, TreeNode pNode);
        /// <summary>
        /// When called off the UI thread, it posts itself back through BeginInvoke and returns at
        /// once. On the UI thread it adds the node only if the item is still current. Called
        /// directly on the UI thread from btnImport_Click, it adds the node at once.
        /// </summary>
        void AddTableNode(DbSchemaWorkItem pItem, TreeNode pNode)
        {
            if (treeView1.InvokeRequired)
            {
                AddTableNodeHandler he = new AddTableNodeHandler(AddTableNode);
                object[] paramt = { pItem, pNode };
                this.BeginInvoke(he, paramt);
            }
            else if (pItem == tableWorkItem)
                rootNode.Nodes.Add(pNode);
        }
        /// <summary>
        /// Uses the connection's table cursor: ListTables, then NextTable and, for each table,
        /// NextColumn. Each table node is built in full, with one child per column tagged with its
        /// ColumnInfo, before it is handed to AddTableNode. The lock on the DbServer object makes
        /// overlapping reads on the same connection take turns.
        /// </summary>
        void buildTablesNode(object pStateObject)
        {
            DbSchemaWorkItem item = pStateObject as DbSchemaWorkItem;
            DbServer srv = item.DbConnect; ;
            if (srv == null)
                return;
            //同一连接的表游标一次只给一个线程用
            lock (srv)
            try
            {
                srv.ListTables();
                TableInfo table;
                while (item == tableWorkItem && srv.NextTable(out table))
                {
                    TreeNode tableNode = new TreeNode();
                    tableNode.Text = table.TableName;

                    ColumnInfo column;
                    while (srv.NextColumn(out column))
                    {
                        TreeNode columnNode = new TreeNode();
                        // The column node shows only the data type name; the column name is kept
                        // in the ColumnInfo tag.
                        columnNode.Text = column.DataTypeName;
                        columnNode.Tag = column;
                        tableNode.Nodes.Add(columnNode);
                    }
                    tableNode.Tag = table;
                    AddTableNode(item, tableNode);
                }
                //读完：恢复根节点的名称
                this.BeginInvoke(new MethodInvoker(delegate { if (item == tableWorkItem) rootNode.Text = "所有表"; }));
            }
            catch (System.Exception e)
            {
                //连不上数据库等：在线程池线程上不能让异常结束程序，在界面线程显示
                this.BeginInvoke(new MethodInvoker(delegate { if (item == tableWorkItem) rootNode.Text = e.Message; }));
            }
        }

        /// <summary>
        /// Does nothing until a project is selected. After an import (bImport), the tree shows the
        /// imported entities with their columns and without checkboxes. Otherwise it shows
        /// checkable entities for export.
        /// </summary>
        void listEntity()
        {
            if (AppContext.Project == null)
                return;
            treeEntity.CheckBoxes = true;
            rootEntity.Nodes.Clear();
            treeEntity.Nodes.Clear();
            treeEntity.Nodes.Add(rootEntity);
            if (bImport)
            {
                rootEntity.Text = "已导入未保存的实体";
                treeEntity.CheckBoxes = false;
            }
            else
            {
                rootEntity.Text = "请选择导出的实体";
                treeEntity.CheckBoxes = true;
            }

            listEntity(rootEntity, rootFrog.Frogs);
            
        }
        /// <summary>
        /// Only entities whose Kind is Entity and object groups get nodes. An entity of any other
        /// kind is skipped together with its children. For any other item, node stays pNode, so its
        /// children attach to the parent. Example of a column line in import mode: column NAME
        /// whose type needs a length of 50 becomes "NAME[&lt;type&gt;(50)]", and a primary key gets
        /// "[pk]" added.
        /// </summary>
        void listEntity(TreeNode pNode, FrogObjectCollection pFrogs)
        {
            TreeNode node = null;
            
            foreach (FrogObject item in pFrogs)
            {
                string sText;
                node = pNode;
                if (item is Entity)
                {
                    Entity entity = (Entity)item;
                    if (entity.Kind != EntityKinds.Entity)
                        continue;
                    TreeNode node1 = pNode.Nodes.Add(entity.EntityName);
                    node1.Tag = entity;
                    node1.ImageIndex = 0;
                    node = node1;
                    if (bImport)
                        foreach (MemberProperty property in entity.MemberPropertys)
                        {
                            TreeNode node2 = new TreeNode();
                            sText = property.ColumnType.ToString();
                            string sPk = "";
                            if (property.ColumnType.NeedLength)
                                sText += string.Format("({0})", property.Length);
                            if (property.IsPrimaryKey)
                                sPk = "[pk]";
                            node2.Text =
                                string.Format("{0}[{1}]{2}", property.ColumnName, sText, sPk);
                            node1.Nodes.Add(node2);
                        }
                }
                if (item is ObjectGroup)
                {
                    ObjectGroup group=(ObjectGroup)item;
                    TreeNode node1 = pNode.Nodes.Add(group.Name);
                    node1.Tag = group;
                    node1.ImageIndex = 1;
                    node1.SelectedImageIndex = 2;
                    node = node1;
                }
                FrogObjectCollection chs = item.GetChildrenFrog();
                if (chs != null)
                    if (chs.Count > 0)
                        listEntity(node, chs);

            }

        }
        /// <summary>
        /// Called from Load. An exception stops the rest of the work, so one failing type assembly
        /// also leaves the cascade registry empty after its Clear.
        /// </summary>
        public void initTypeList()
        {
            try
            {

                ColumnTypes.Clear();
                foreach (string item in AppContext.Config.TypeAssemblys)
                {
                    // Each type assembly listed in the configuration is loaded by name from the
                    // work folder.
                    ColumnTypes.AddFromAssembly(string.Format("{0}\\{1}", AppContext.WorkFold, item));
                }

                CascadeContext.Clear();
                CascadeContext.RegistCascade(new Cascades.None());
                CascadeContext.RegistCascade(new Cascades.SaveUpdate());
                CascadeContext.RegistCascade(new Cascades.Delete());
                CascadeContext.RegistCascade(new Cascades.DeleteOrphan());
                CascadeContext.RegistCascade(new Cascades.All());
                CascadeContext.RegistCascade(new Cascades.AllDeleteOrphan());
                
            }
            catch(System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        private void goExportTest()
        {
            
        }
        /// <summary>
        /// Tab 2 shows the live database structure and tab 3 the project's entities. Both are
        /// rebuilt each time their tab is selected.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            switch (tabControl1.SelectedIndex)
            {
                case 2:
                    listTableStruct();
                    break;
                case 3:
                    listEntity();
                    break;
            }
            
            
        }

        /// <summary>
        /// Import needs a selected connection. When the structure tab is open, the tables are read
        /// again for the new connection.
        /// </summary>
        private void cmbConnect_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (cmbConnect.SelectedItem == null)
                btnImport.Enabled = false;
            else
                btnImport.Enabled = true;
            if (tabControl1.SelectedIndex == 2)
                listTableStruct();
        }

        private void btnDele_Click(object sender, System.EventArgs e)
        {
            DbServer srv = (DbServer)cmbConnect.SelectedItem;
            if (srv == null)
                return;
            list.Remove(srv);
            saveDbServer();
            listDbServers();
        }

        /// <summary>
        /// Needs a selected project. When the structure tab is not shown and the user agrees to
        /// import all tables, the tables are read first if the tree is empty, and then the root is
        /// checked. AfterCheck then checks every table and column. Only checked tables are
        /// imported, and only their checked columns become properties.
        /// </summary>
        private void btnImport_Click(object sender, System.EventArgs e)
        {
            
            if (cmbProject.SelectedItem == null)
            {
                System.Windows.Forms.MessageBox.Show("请选择一个导入的项目");
                return;
            }
            if (tabControl1.SelectedIndex != 2)
            {
                if (System.Windows.Forms.MessageBox.Show("录入所有表", "询问", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    // This reading runs on the UI thread. AddTableNode therefore adds each node at
                    // once, and the tree is complete before the loop below runs.
                    if (rootNode.Nodes.Count == 0)
                    {
                        //没有打开过数据库结构页：先在这里读出所有表
                        tableWorkItem = new DbSchemaWorkItem();
                        tableWorkItem.DbConnect = (DbServer)cmbConnect.SelectedItem;
                        buildTablesNode(tableWorkItem);
                    }
                    rootNode.Checked = true;
                }
                
            }
            int msgExistsCount = 0;
            bool bYesAll = false;

            foreach (TreeNode tableNode in rootNode.Nodes)
            {
                if (!tableNode.Checked)
                    continue;
                TableInfo table = (TableInfo)tableNode.Tag;
                Entity entity = new Entity();
                System.Console.Out.WriteLine(string.Format("准备导入 {0}表...", table.TableName));
                entity.EntityName = table.TableName;
                FrogObject fe = FrogContext.GetEntity(typeof(Entity), entity.EntityName);
                if (fe != null)
                {
                    // After every four confirmed replacements, the user is asked once whether to
                    // replace all. Example: with six existing names and Yes each time, the fifth
                    // name first shows the replace-all prompt. Cancel counts as No.
                    if (msgExistsCount == 4 && !bYesAll)
                    {
                        if (System.Windows.Forms.MessageBox.Show("是否全部存在的实体都进行替换"
                            , "是否全部替换"
                            , System.Windows.Forms.MessageBoxButtons.YesNoCancel,
                            System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                            bYesAll = true;
                        msgExistsCount = 0;
                    }
                    string msg = string.Format("项目中已存在同名实体：{0}，替换请按“是”", entity.EntityName);
                    if (bYesAll || System.Windows.Forms.MessageBox.Show(msg, "是否替换"
                        , System.Windows.Forms.MessageBoxButtons.YesNoCancel,
                        System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        msgExistsCount++;
                        System.Console.Out.WriteLine(string.Format("删除旧实体"));
                        // The old entity is removed from its container when it has one, otherwise
                        // from the root list that initEnityContextAndList shared with FrogContext.
                        FrogObject fc = fe.GetContainerFrog();
                        if (fc != null)
                            fc.RemoveChild(fe);
                        else
                            FrogContext.RootFrogs.Remove(fe);
                    }
                    else
                    {
                        System.Console.Out.WriteLine(string.Format("跳过 {0}实体的导入", entity.EntityName ));
                        continue;
                    }
                }
                int i = 0;
                
                foreach (TreeNode columnNode in tableNode.Nodes)
                {
                    if (!columnNode.Checked)
                        continue;
                    i++;
                    ColumnInfo column = (ColumnInfo)columnNode.Tag;
                    MemberProperty property = new MemberProperty();
                    property.PropertyName = column.ColumnName;
                    // Each property takes its name, primary-key flag, length and nullability from
                    // the column's ColumnInfo; NotNull is the reverse of AllowDBNull.
                    property.ColumnType = ColumnTypes.GetType(column.FrogTypeName);
                                        
                    property.IsPrimaryKey = column.IsPrimaryKey;
                    property.Length = column.MaxLength;
                    property.NotNull = !column.AllowDBNull;
                    entity.AddProperty(property);
                }
                rootFrog.GuideIn(entity);
                System.Console.Out.WriteLine(string.Format("完成，共导入 {0}个字段。", i));
            }
            System.Windows.Forms.MessageBox.Show("已导入到内存中，点击保存才会更新项目下的Frog记录");
            if(EntityChanged!=null)
                EntityChanged(this, new System.EventArgs());
            // Switches the entity tab to import mode. The imported entities live only in rootFrog
            // until they are saved from the menu.
            bImport = true;
            tabControl1.TabPages[3].Text = "已导入未保存实体";
        }
        /// <summary>
        /// Set for each project by initEnityContextAndList. Both stay null until a project is
        /// selected.
        /// </summary>
        FrogsFile frogFile = null;
        FrogContainer rootFrog = null;
        TreeNode rootEntity = null;

        /// <summary>
        /// Used by both trees. Setting a child's Checked raises AfterCheck for that child, so a
        /// check or uncheck spreads down the whole subtree. Parents are not updated when a child
        /// changes.
        /// </summary>
        private void treeView1_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            foreach (TreeNode item in e.Node.Nodes)
            {
                item.Checked = e.Node.Checked;
            }
        }

        private void menuOpenProject_Click(object sender, System.EventArgs e)
        {
            showNewProject();
        }

        private void menuClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void listProjects()
        {
            cmbProject.Items.Clear();
            foreach (AppProject item in proList)
            {
                
                cmbProject.Items.Add(item);
            }
        }
        /// <summary>
        /// Clearing the selection disables export and the file watcher. Selecting a project makes
        /// it the global current project and watches only its assembly file.
        /// </summary>
        private void cmbProject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (cmbProject.SelectedItem == null)
            {
                btnExport.Enabled = false;
                fileSystemWatcher1.EnableRaisingEvents = false;
                return;
            }
            else
                btnExport.Enabled = true;
            AppProject pro = (AppProject)cmbProject.SelectedItem;
            AppContext.Project = pro;
            fileSystemWatcher1.Path=pro.AssemblyFold;
            fileSystemWatcher1.Filter = pro.AssemblyFileName;
            fileSystemWatcher1.EnableRaisingEvents = true;
            initEnityContextAndList();
            
        }
        /// <summary>
        /// Reads the project's current object tree and shares its root list with FrogContext, so
        /// imports and name lookups work on the same tree. Any imported entities that were not
        /// saved are lost, because rootFrog is replaced.
        /// </summary>
        void initEnityContextAndList()
        {
            frogFile = new FrogsFile(AppContext.Project.Patch);
            rootFrog = frogFile.GetCurrentFrogs();
            PelnoNia.Generator.FrogContext.RootFrogs = rootFrog.Frogs;

            bImport = false;
            rootEntity.Text = "请选择导出的实体";
            rootEntity.ImageIndex = 3;
            txtOut.Text = "";
            txtError.Text = "";

            listEntity();

        }
        bool bImport = false;
        /// <summary>
        /// Flush follows Save. Any failure, including a null frogFile when no project is selected,
        /// is shown only as a message.
        /// </summary>
        private void menuSaveImport_Click(object sender, System.EventArgs e)
        {
            try
            {
                frogFile.Save(rootFrog);
                frogFile.Flush();
                System.Windows.Forms.MessageBox.Show("保存完成");
                
            }
            catch(System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// The watcher filters on LastWrite and is synchronized to this form, so this runs on the
        /// UI thread. The file name is compared without regard to case, and a match reloads the
        /// entity tree.
        /// </summary>
        private void fileSystemWatcher1_Changed(object sender, FileSystemEventArgs e)
        {
            if (e.Name.ToLower() == AppContext.Project.AssemblyFileName.ToLower())
            {
                initEnityContextAndList();
            }
        }

        private void btnNewProject_Click(object sender, System.EventArgs e)
        {
            showNewProject();
        }
        /// <summary>
        /// Adds the new project, writes the whole list to the projects file, and relists the combo;
        /// nothing changes when the dialog is cancelled.
        /// </summary>
        void showNewProject()
        {
            PelnoNia.Generator.Schema.Gui.NewProject f = new NewProject();
            if (f.ShowDialog() == DialogResult.OK)
            {
                AppProject item = new AppProject();
                item.AssemblyFullFileName = f.AssemblyFile;
                item.Patch = f.Path;
                item.Name = f.ProjectName;
                proList.Add(item);
                proList.Save(string.Format("{0}\\{1}", AppContext.WorkFold, Projects.PROJECTS_FILE_NAME));

                listProjects();

            }
        }

        /// <summary>
        /// A failed save is reported, but the project has already been removed from the in-memory
        /// list.
        /// </summary>
        private void btnDeleProject_Click(object sender, System.EventArgs e)
        {
            object obj = cmbProject.SelectedItem; 
            if (obj == null)
                return;
            try
            {
                AppProject pro = (AppProject)obj;
                proList.Remove(pro);
                proList.Save(string.Format("{0}\\{1}", AppContext.WorkFold, Projects.PROJECTS_FILE_NAME));
                listProjects();

            }
            catch(System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Edits the selected AppProject object in place, so the change stays in memory even when
        /// the save that follows fails.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            object obj = cmbProject.SelectedItem;
            if (obj == null)
                return;
            AppProject item = (AppProject)obj;
            PelnoNia.Generator.Schema.Gui.NewProject f = new NewProject();
            f.AssemblyFile = item.AssemblyFullFileName;
            f.Path = item.Patch;
            f.ProjectName = item.Name;

            if (f.ShowDialog() == DialogResult.OK)
            {
                item.AssemblyFullFileName = f.AssemblyFile;
                item.Patch = f.Path;
                item.Name = f.ProjectName;
               
                try
                {
                    proList.Save(string.Format("{0}\\{1}", AppContext.WorkFold, Projects.PROJECTS_FILE_NAME));
                    listProjects();
                }
                catch(System.Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        // 利用进程的名字以及进程的可执行文件名进行运行实例的判断
        public static Process RunningInstance() 
        { 
        //取得当前活动进程的实例 
         Process current   =   Process.GetCurrentProcess(); 
        //取得和当前活动进程的实例名字一样的实例集合 
         Process[] processes   =   Process.GetProcessesByName(current.ProcessName); 
        //如果此进程的 ID 不等于现有进程的 ID 且可执行文件名称相同，则返回该进程
        foreach(Process process in processes) 
        { 
        // The current process appears in its own name lookup and is skipped by its Id.
        if(process.Id   !=   current.Id) 
        { 
        // The slashes in the assembly path are turned into backslashes before it is compared with
        // the other process's module file name. The comparison is exact and case-sensitive, and
        // the first match is returned.
        if(Assembly.GetExecutingAssembly().Location.Replace("/","\\")   ==   process.MainModule.FileName) 
        { 
            return process;
        } 
        } 
        } 

            return null;
        }

        /// <summary>
        /// The window handle comes from the other process. It is restored first and then brought to
        /// the foreground.
        /// </summary>
        public static void HandleRunningInstance(Process instance) 
        {
            ShowWindowAsync(instance.MainWindowHandle,SW_SHOWNORMAL); 
            SetForegroundWindow(instance.MainWindowHandle); 
        }

        [STAThread]
        static void Main(string[] args)
        {
            // A second start only activates the window of the first instance and then exits
            // without creating a form.
            Process runningInstance = RunningInstance();
            if (runningInstance == null)
            {
                ExprotDataTable f = new ExprotDataTable();
                // The optional first argument becomes ProjectPath and is shown only as the window
                // title.
                if (args.Length > 0)
                    f.ProjectPath = args[0];
                System.Windows.Forms.Application.Run(f);
            }
            else
            {
                HandleRunningInstance(runningInstance);
            } 
        
        }
    }
}
