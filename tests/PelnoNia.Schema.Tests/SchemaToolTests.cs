/*
 * Exercises the schema tool against a live MySQL server named by the FROG_TEST_MYSQL connection
 * string. It covers reading table structure through MySqlServer, importing tables into a project
 * through the ExprotDataTable window, saving and reloading the connection and project lists, and
 * previewing or creating schema through RunGenerator. Several tests drop and recreate
 * frog_schema_t, so they share database state. The window is driven through private controls read
 * by reflection, while a WinForms timer answers any modal dialog it opens. ColumnTypes is static
 * and xUnit creates a new instance for each test, so the constructor rebuilds the type list before
 * every test.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.CSharp;
using MySql.Data.MySqlClient;
using PelnoNia.Generator;
using PelnoNia.Generator.Config;
using PelnoNia.Generator.Schema;
using PelnoNia.Generator.Schema.Forms;
using PelnoNia.Generator.Schema.Gui;
using Xunit;

namespace PelnoNia.Schema.Tests
{
    /// <summary>结构工具的各项工作：读库结构、导入、连接与项目列表、结构脚本与输出到库</summary>
    public class SchemaToolTests
    {
        /// <summary>
        /// Nine-column table rebuilt by testTable and read back by the structure, import and
        /// server-list tests.
        /// </summary>
        private const string TABLE = "frog_schema_t";

        /// <summary>与 ExprotDataTable.initTypeList 相同：按 frog.config 载入列类型插件</summary>
        public SchemaToolTests()
        {
            // Clearing first keeps the static type list from collecting duplicates when several
            // test instances load the same plug-ins.
            ColumnTypes.Clear();
            foreach (string item in PelnoNia.Generator.Schema.Gui.AppContext.Config.TypeAssemblys)
                ColumnTypes.AddFromAssembly(string.Format("{0}\\{1}", PelnoNia.Generator.Schema.Gui.AppContext.WorkFold, item));
        }

        /// <summary>由 .ci/run 设置的 FROG_TEST_MYSQL 建立 MySQL 连接</summary>
        private static MySqlServer server()
        {
            // MySqlConnectionStringBuilder splits the variable into its parts; Port is unsigned
            // there, hence the cast to int.
            MySqlConnectionStringBuilder b = new MySqlConnectionStringBuilder(Environment.GetEnvironmentVariable("FROG_TEST_MYSQL"));
            MySqlServer srv = new MySqlServer(b.Server, (int)b.Port, b.Database, b.UserID, b.Password);
            // The name appears in ToString, which the reload test expects as "[MySql]test".
            srv.Name = "test";
            return srv;
        }

        private static void execute(string pSql)
        {
            // Each statement gets its own connection, opened and disposed here, so nothing from
            // one call carries into the next.
            using (MySqlConnection c = new MySqlConnection(server().ConnectString))
            {
                c.Open();
                new MySqlCommand(pSql, c).ExecuteNonQuery();
            }
        }

        /// <summary>像窗口的 buildTablesNode 那样遍历，返回指定表的列</summary>
        private static ColumnInfo[] columns(DbServer pServer, string pTable)
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            TableInfo table;
            ColumnInfo column;
            // ListTables starts the walk, NextTable moves to the next table and NextColumn yields
            // that table's columns. Columns of every table are read, and only those of pTable are
            // kept, in the order NextColumn returns them. An unknown table gives an empty array.
            pServer.ListTables();
            while (pServer.NextTable(out table))
                while (pServer.NextColumn(out column))
                    if (table.TableName == pTable)
                        list.Add(column);
            return (ColumnInfo[])list.ToArray(typeof(ColumnInfo));
        }

        private static ColumnInfo[] testTable()
        {
            // Dropping first lets the create succeed on every call, so the table has exactly the
            // nine columns asserted below.
            execute("DROP TABLE IF EXISTS " + TABLE);
            execute("CREATE TABLE " + TABLE + " (id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, code CHAR(8) NOT NULL,"
                + " title VARCHAR(30), body TEXT, price DECIMAL(10,2) NOT NULL, made DATETIME, active TINYINT(1), qty BIGINT, pic BLOB)");
            return columns(server(), TABLE);
        }

        private static void assertColumn(ColumnInfo pColumn, string pName, string pType, int pLength, bool pNull, bool pKey)
        {
            Assert.Equal(pName, pColumn.ColumnName);
            Assert.Equal(pType, pColumn.FrogTypeName);
            Assert.Equal(pLength, pColumn.MaxLength);
            Assert.Equal(pNull, pColumn.AllowDBNull);
            Assert.Equal(pKey, pColumn.IsPrimaryKey);
        }

        [Fact]
        public void DatabaseStructure_ReadThroughMySqlServer()
        {
            ColumnInfo[] c = testTable();
            // Expected mapping traced from the create statement: INT gives Int32; CHAR(8) and
            // VARCHAR(30) give String with their lengths; TEXT gives StringClob with length 5000;
            // DECIMAL gives Decimal with length 0; TINYINT(1) gives Boolean; BIGINT gives Int64;
            // and BLOB gets an empty type name. NOT NULL and PRIMARY KEY show up in AllowDBNull
            // and IsPrimaryKey.
            Assert.Equal(9, c.Length);
            assertColumn(c[0], "id", "Int32", 0, false, true);
            assertColumn(c[1], "code", "String", 8, false, false);
            assertColumn(c[2], "title", "String", 30, true, false);
            assertColumn(c[3], "body", "StringClob", 5000, true, false);
            assertColumn(c[4], "price", "Decimal", 0, false, false);
            assertColumn(c[5], "made", "DateTime", 0, true, false);
            assertColumn(c[6], "active", "Boolean", 0, true, false);
            assertColumn(c[7], "qty", "Int64", 0, true, false);
            assertColumn(c[8], "pic", "", 0, true, false);
            // DataTypeName joins the column name with the native type in brackets.
            Assert.Equal("title[varchar(30)]", c[2].DataTypeName);
            Assert.Equal(TABLE, c[2].TableName);

            //读不出结构时出错，不当作空库或没有列的表
            MySqlConnectionStringBuilder b = new MySqlConnectionStringBuilder(Environment.GetEnvironmentVariable("FROG_TEST_MYSQL"));
            // A wrong password, made by appending an x to the real one, must make ListTables
            // throw.
            Assert.ThrowsAny<Exception>(() => new MySqlServer(b.Server, (int)b.Port, b.Database, b.UserID, b.Password + "x").ListTables());
            // A view whose base table has been dropped stays in the database, but its columns
            // cannot be read, so the walk must throw instead of returning nothing.
            execute("CREATE TABLE frog_schema_gone (id INT)");
            execute("CREATE OR REPLACE VIEW frog_schema_view AS SELECT id FROM frog_schema_gone");
            execute("DROP TABLE frog_schema_gone");
            try
            {
                Assert.ThrowsAny<Exception>(() => columns(server(), "frog_schema_view"));
            }
            finally
            {
                // columns walks every table whatever name it is given, so leaving this broken view
                // behind would make every later structure read throw as well.
                execute("DROP VIEW frog_schema_view");
            }
        }

        private static object field(object pObj, string pName)
        {
            // Reads a private instance field by name; with a wrong name GetField returns null and
            // the call fails.
            return pObj.GetType().GetField(pName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pObj);
        }

        [Fact]
        public void Import_ThroughTheWindow_IntoTheProject()
        {
            testTable();
            // A unique temporary directory with an empty bin folder serves as the project location
            // that Patch points at.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "frogimport" + Guid.NewGuid().ToString("N"))).FullName;
            Directory.CreateDirectory(Path.Combine(dir, "bin"));
            AppProject project = new AppProject();
            project.Patch = dir;
            project.AssemblyFullFileName = Path.Combine(dir, "bin/Shop.dll");
            // The original console writers are kept so finally can restore them after the window
            // is disposed.
            TextWriter output = Console.Out, error = Console.Error;
            ExprotDataTable window = new ExprotDataTable();
            // “录入所有表”、“替换”和“已导入到内存中”的消息框都按“是”
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 100;
            // A WinForms timer ticks only while a message loop runs, which a modal dialog
            // provides. Each tick answers the first modal form with Yes, and setting DialogResult
            // closes that form.
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f.Modal) { f.DialogResult = DialogResult.Yes; return; }
            };
            Entity first;
            try
            {
                window.Show();
                t.Start();
                ComboBox projects = (ComboBox)field(window, "cmbProject");
                // Items.Add returns the new index, so adding and selecting happen in one
                // statement.
                projects.SelectedIndex = projects.Items.Add(project);
                ComboBox connects = (ComboBox)field(window, "cmbConnect");
                connects.SelectedIndex = connects.Items.Add(server());
                Button import = (Button)field(window, "btnImport");
                import.PerformClick();   // 没有打开过数据库结构页：录入所有表
                // The first import, made before any structure read, must already have registered
                // an entity for the table.
                first = (Entity)FrogContext.GetEntity(typeof(Entity), TABLE);
                Assert.NotNull(first);

                TabControl tabs = (TabControl)field(window, "tabControl1");
                tabs.SelectedIndex = 2;   // 读库结构，很快又切换回来
                tabs.SelectedIndex = 0;
                // Selecting the structure tab again right after leaving it must still leave one
                // set of table nodes, which the distinct-name check below verifies.
                tabs.SelectedIndex = 2;
                TreeNode root = (TreeNode)field(window, "rootNode");
                // Polls for up to 200 rounds of 50 ms, about ten seconds, pumping messages with
                // DoEvents so the window can finish the read and set the root text.
                for (int i = 0; i < 200 && root.Text != "所有表"; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Assert.Equal("所有表", root.Text);
                TreeNode[] tables = root.Nodes.Cast<TreeNode>().ToArray();
                Assert.Equal(tables.Length, tables.Select(n => n.Text).Distinct().Count());
                // Only the test table is checked; the second import then reaches the replace
                // prompt, which the timer answers with Yes.
                tables.Single(n => n.Text == TABLE).Checked = true;
                import.PerformClick();
            }
            finally
            {
                // The timer is stopped in finally so it answers no dialogs raised later by other
                // tests.
                t.Stop();
                window.Dispose();
                Console.SetOut(output);
                Console.SetError(error);
            }

            Entity e = (Entity)FrogContext.GetEntity(typeof(Entity), TABLE);
            // The second import replaced the entity object instead of updating the first one.
            Assert.NotSame(first, e);
            Assert.Equal("id", e.PrimaryKey.PropertyName);
            // MemberPropertys follows the column order: index 1 is code (CHAR(8) NOT NULL), 2 is
            // the nullable title, and 8 is the BLOB column whose empty type name became
            // ColumnTypeNotDefine.
            Assert.Equal("String", e.MemberPropertys[1].ColumnType.TypeName);
            Assert.Equal(8, e.MemberPropertys[1].Length);
            Assert.True(e.MemberPropertys[1].NotNull);
            Assert.False(e.MemberPropertys[2].NotNull);
            Assert.IsType<ColumnTypeNotDefine>(e.MemberPropertys[8].ColumnType);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void Window_ShowsTypeAssemblyAndServerFailures()
        {
            // Config is the static configuration shared with other tests, so its assembly list is
            // swapped here and restored in finally.
            FrogConfig config = PelnoNia.Generator.Schema.Gui.AppContext.Config;
            string[] types = config.TypeAssemblys;
            config.TypeAssemblys = new string[] { "NoSuchTypes.dll" };
            bool shown = false;
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 100;
            // This handler stops the timer at the first modal form, records that it was seen and
            // closes it with OK.
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f.Modal) { t.Stop(); shown = true; f.DialogResult = DialogResult.OK; return; }
            };
            // The timer starts before the window exists, so a dialog raised while Show loads the
            // missing plug-in is caught.
            t.Start();
            ExprotDataTable window = new ExprotDataTable();
            try
            {
                window.Show();   // 载入列类型插件失败：显示出来，不被标题覆盖
                Assert.True(shown);

                // 本机没有 SQL Server：结构页显示错误，程序不结束
                ComboBox connects = (ComboBox)field(window, "cmbConnect");
                connects.SelectedIndex = connects.Items.Add(new Sql2kServer(false, "localhost", "Northwind", "sa", "pw"));
                ((TabControl)field(window, "tabControl1")).SelectedIndex = 2;
                TreeNode root = (TreeNode)field(window, "rootNode");
                // Waits up to about ten seconds while the root still shows the in-progress text;
                // the failed read must leave a different text and no table nodes.
                for (int i = 0; i < 200 && root.Text == "转换中..."; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Assert.NotEqual("转换中...", root.Text);
                Assert.Empty(root.Nodes);
            }
            finally
            {
                config.TypeAssemblys = types;
                window.Dispose();
            }
        }

        [Fact]
        public void ServersAndProjects_SurviveSaveAndReload()
        {
            testTable();
            // GetTempFileName creates an empty file, which Save then writes over.
            string servers = Path.GetTempFileName();
            ServerList list = new ServerList();
            list.Add(server());
            Sql2kServer sql = new Sql2kServer(false, "db1", "Northwind", "sa", "pw");
            sql.Name = "mssql";
            list.Add(sql);
            list.Save(servers);
            list.Remove(sql);
            list.Save(servers);   // 较短的列表写在原文件之上
            // Passing false keeps the file even when it cannot be read; the call with true below
            // deletes it.
            ServerList back = ServerList.FromFile(servers, false);
            Assert.Equal(1, back.Count);
            Assert.Equal("[MySql]test", back[0].ToString());
            Assert.Equal(server().ConnectString, back[0].ConnectString);
            Assert.Equal(9, columns(back[0], TABLE).Length);   // 重新读入的连接仍能读库结构

            list.Add(sql);
            list.Save(servers);
            // Reloading keeps each entry's concrete server type, here Sql2kServer at index 1.
            Assert.IsType<Sql2kServer>(ServerList.FromFile(servers, false)[1]);
            File.WriteAllText(servers, "不是连接列表");
            Assert.Equal(0, ServerList.FromFile(servers, true).Count);   // 读不出：删除文件，得到空列表
            Assert.False(File.Exists(servers));

            string projects = Path.GetTempFileName();
            // Project paths are saved as given; they need not exist for the round trip.
            Projects proList = new Projects();
            AppProject p = new AppProject();
            p.Name = "shop";
            p.Patch = "/work/shop";
            p.AssemblyFullFileName = "/work/shop/bin/Shop.dll";
            proList.Add(p);
            proList.Save(projects);
            AppProject pBack = Projects.FromFile(projects)[0];
            Assert.Equal("/work/shop", pBack.Patch);
            Assert.Equal("/work/shop/bin/Shop.dll", pBack.AssemblyFullFileName);
            File.Delete(projects);
        }

        /// <summary>
        /// Mapping template: {0} is the class name inside namespace and assembly Shop, and {1} is
        /// the table name. Title maps with length 40 and not null.
        /// </summary>
        private const string HBM = "<hibernate-mapping xmlns=\"urn:nhibernate-mapping-2.2\"><class name=\"Shop.{0},Shop\" table=\"{1}\">"
            + "<id name=\"Id\" type=\"Int32\"><generator class=\"native\" /></id>"
            + "<property name=\"Title\" type=\"String\" length=\"40\" not-null=\"true\" /></class></hibernate-mapping>";

        /// <summary>一个项目：两个 hbm.xml 和编译好的实体程序集 bin/Shop.dll</summary>
        private static string project()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "frogschema" + Guid.NewGuid().ToString("N"))).FullName;
            Directory.CreateDirectory(Path.Combine(dir, "bin"));
            // Shop.dll is compiled into the project's bin folder with virtual properties, as
            // NHibernate proxies require.
            CompilerParameters cp = new CompilerParameters();
            cp.OutputAssembly = Path.Combine(dir, "bin/Shop.dll");
            CompilerResults r = new CSharpCodeProvider().CompileAssemblyFromSource(cp,
                "namespace Shop { public class FrogOrder { public virtual int Id { get; set; } public virtual string Title { get; set; } }"
                + " public class FrogLine { public virtual int Id { get; set; } public virtual string Title { get; set; } } }");
            Assert.Empty(r.Errors);
            File.WriteAllText(Path.Combine(dir, "FrogOrder.hbm.xml"), string.Format(HBM, "FrogOrder", "frog_schema_order"));
            File.WriteAllText(Path.Combine(dir, "FrogLine.hbm.xml"), string.Format(HBM, "FrogLine", "frog_schema_line"));
            return dir;
        }

        /// <summary>与窗口的 runPreViewSchema / runCreatSchema 相同：在单独的 AppDomain 中运行 NHibernate</summary>
        private static int shadowCopies()
        {
            // Counts copies of Shop.dll anywhere under the pelnonia ShadowCopyCache in the temp
            // directory, or returns 0 when that folder does not exist yet.
            string cache = Path.Combine(Path.GetTempPath(), "pelnonia", "ShadowCopyCache");
            return Directory.Exists(cache) ? Directory.GetFiles(cache, "Shop.dll", SearchOption.AllDirectories).Length : 0;
        }

        private static string run(string pProject, bool pCreate)
        {
            // The count taken before loading is the baseline: it must rise by one while the
            // generator is loaded and drop back to it after UnLoad.
            int copies = shadowCopies();
            TextWriter old = Console.Out;
            StringWriter sw = new StringWriter();
            // The generator writes its script to Console.Out, so a StringWriter captures it as
            // this method's result.
            Console.SetOut(sw);
            DbServer srv = server();
            RunGenerator g = new RunGenerator(Path.Combine(pProject, "bin/Shop.dll"));
            try
            {
                g.Load(srv.ConnectionDriverClass, srv.ConnectionProvider, srv.Dialect, srv.ConnectString);
                // The first mapping is added with its table name and the second with null; the
                // preview test expects only the first table in the script.
                g.AddHbmFile(Path.Combine(pProject, "FrogOrder.hbm.xml"), "frog_schema_order");
                g.AddHbmFile(Path.Combine(pProject, "FrogLine.hbm.xml"), null);
                Assert.Equal(copies + 1, shadowCopies());   // 影子复制在程序的缓存目录里
                if (pCreate)
                    g.Creat();
                else
                    g.PreViewSchemaCreationScript();
            }
            finally
            {
                // UnLoad and the console reset sit in finally, so a failed assertion still
                // releases the generator and restores output.
                g.UnLoad();
                Console.SetOut(old);
            }
            Assert.Equal(copies, shadowCopies());   // 卸载时删除
            Directory.Delete(pProject, true);
            return sw.ToString();
        }

        [Fact]
        public void PreView_ScriptOfCheckedEntities()
        {
            // The expected column text follows the Title mapping in HBM: length 40, not null.
            string script = run(project(), false);
            Assert.Contains("create table dbo.frog_schema_order", script);
            Assert.Contains("Title NVARCHAR(40) not null", script);
            Assert.DoesNotContain("frog_schema_line", script);
        }

        [Fact]
        public void Export_CreatesSchemaInDatabase()
        {
            // Dropping the order table first means it exists afterwards only if Creat created it.
            execute("DROP TABLE IF EXISTS frog_schema_order");
            string script = run(project(), true);
            Assert.Contains("create table frog_schema_order", script);
            ColumnInfo[] c = columns(server(), "frog_schema_order");
            Assert.Equal(2, c.Length);
            // Read back through MySqlServer: Id is the Int32 primary key and Title is a non-null
            // String of length 40, as mapped.
            assertColumn(c[0], "Id", "Int32", 0, false, true);
            assertColumn(c[1], "Title", "String", 40, false, false);
            Assert.Equal(2, columns(server(), "frog_schema_line").Length);
        }
    }
}
