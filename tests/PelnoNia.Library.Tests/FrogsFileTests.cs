/*
 * Exercises the object file store and the model's equality rules against real files in a fresh
 * temporary folder per test. The tests fix the expected life cycle: Save followed by Flush leaves
 * only the main file, reading migrates the old entity file into the temporary file, a failed Flush
 * keeps what was saved, and SetExpire moves old files to .bak. Two tests also touch the code panel
 * and shared static state in FrogContext.RootFrogs.
 */
using System.IO;
using System.Linq;
using PelnoNia.Generator;
using PelnoNia.Generator.Enumspace;
using Xunit;

namespace PelnoNia.Library.Tests
{
    public class FrogsFileTests
    {
        /// <summary>
        /// A random folder name keeps the tests from seeing each other's files.
        /// </summary>
        private static string newFold()
        {
            string fold = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(fold);
            return fold;
        }

        [Fact]
        public void SavedFlushedAndReadBack()
        {
            string fold = newFold();
            FrogContainer container = new FrogContainer();
            ObjectGroup group = new ObjectGroup();
            group.Name = "订单";
            Entity order = new Entity();
            order.EntityName = "Order";
            order.TableName = "T_Order";
            MemberProperty id = new MemberProperty();
            id.PropertyName = "ID";
            id.ColumnName = "ID";
            id.ColumnTypeName = "Int32";
            id.IsPrimaryKey = true;
            order.MemberPropertys.Add(id);
            Entity line = new Entity();
            line.EntityName = "OrderLine";
            order.AddChildEntity(line);
            group.AddChild(order);
            EnumObject state = new EnumObject();
            state.Name = "OrderState";
            EnumField field = new EnumField();
            field.Name = "Open";
            field.Value = 2;
            state.FieldList.Add(field);
            container.Frogs.Add(group);
            container.Frogs.Add(state);

            // Save alone is not the end state: after Flush the main file must exist and the
            // temporary file must be gone.
            FrogsFile file = new FrogsFile(fold);
            file.Save(container);
            file.Flush();
            Assert.True(File.Exists(Path.Combine(fold, FrogsFile.FILE_NAME)));
            Assert.False(File.Exists(Path.Combine(fold, FrogsFile.TEMP_FILE_NAME)));

            FrogContainer read = new FrogsFile(fold).GetCurrentFrogs();
            // The enum added second is read back at index 0 and the group at index 1, so the read
            // order differs from the insertion order.
            ObjectGroup readGroup = Assert.IsType<ObjectGroup>(read.Frogs[1]);
            Assert.Equal("订单", readGroup.Name);
            Entity readOrder = Assert.IsType<Entity>(readGroup.FrogObjects[0]);
            Assert.Equal("T_Order", readOrder.TableName);
            Assert.Equal("ID", readOrder.PrimaryKey.PropertyName);
            Entity readLine = Assert.IsType<Entity>(readOrder.Childs[0]);
            // The child's Parent must be the read-back order itself, so parent links are rebuilt
            // on load.
            Assert.Same(readOrder, readLine.Parent);
            EnumObject readState = Assert.IsType<EnumObject>(read.Frogs[0]);
            Assert.Equal(2, readState.FieldList["Open"].Value);
        }

        [Fact]
        public void OldEntityFileIsMigrated()
        {
            string fold = newFold();
            // The old format names its elements Property, Column, Type, Length and NotNull;
            // Column, Length and NotNull are checked against the migrated property below.
            File.WriteAllText(Path.Combine(fold, "nhfrogentity.xnf"),
                "<Entities><Entity><EntityName>User</EntityName><TableName>T_User</TableName>" +
                "<MemberPropertys><MemberProperty><Property>Name</Property><Column>C_Name</Column>" +
                "<Type>String</Type><Length>40</Length><NotNull>true</NotNull></MemberProperty></MemberPropertys>" +
                "<Childs><Entity><EntityName>Admin</EntityName></Entity></Childs></Entity></Entities>");

            // A backup from an earlier migration already exists, and the migration must still go
            // ahead.
            File.WriteAllText(Path.Combine(fold, "nhfrogentity.xnf.bak"), "早先迁移留下的备份");
            FrogContainer read = new FrogsFile(fold).GetCurrentFrogs();

            Entity user = Assert.IsType<Entity>(Assert.Single(read.Frogs));
            Assert.Equal("T_User", user.TableName);
            MemberProperty name = user.MemberPropertys[0];
            Assert.Equal("C_Name", name.ColumnName);
            Assert.Equal(40, name.Length);
            Assert.True(name.NotNull);
            Assert.Equal("Admin", ((Entity)user.Childs[0]).EntityName);
            // Afterwards the old file is gone, a backup exists and the migrated data sits in the
            // temporary file, not yet in the main file.
            Assert.True(File.Exists(Path.Combine(fold, "nhfrogentity.xnf.bak")));
            Assert.False(File.Exists(Path.Combine(fold, "nhfrogentity.xnf")));
            Assert.True(File.Exists(Path.Combine(fold, FrogsFile.TEMP_FILE_NAME)));
        }

        [Fact]
        public void FlushThatCannotWriteKeepsTheSavedObjects()
        {
            string fold = newFold();
            FrogContainer container = new FrogContainer();
            EnumObject state = new EnumObject();
            state.Name = "OrderState";
            container.Frogs.Add(state);
            FrogsFile file = new FrogsFile(fold);
            file.Save(container);
            //对象文件写不进去
            Directory.CreateDirectory(Path.Combine(fold, FrogsFile.FILE_NAME));
            Assert.ThrowsAny<System.Exception>(() => file.Flush());

            Directory.Delete(Path.Combine(fold, FrogsFile.FILE_NAME));
            // A fresh store still reads the enum once the blocking directory is removed, so the
            // failed Flush did not lose the saved data.
            EnumObject read = Assert.IsType<EnumObject>(Assert.Single(new FrogsFile(fold).GetCurrentFrogs().Frogs));
            Assert.Equal("OrderState", read.Name);

            //临时文件读不出：留着，不删除
            File.WriteAllText(Path.Combine(fold, FrogsFile.TEMP_FILE_NAME), "<FrogContainer>");
            // The root element is never closed, so the content cannot be parsed and this Flush
            // throws as well.
            Assert.ThrowsAny<System.Exception>(() => file.Flush());
            Assert.True(File.Exists(Path.Combine(fold, FrogsFile.TEMP_FILE_NAME)));
        }

        [Fact]
        public void ObjectsWithTheSameNameAreEqualOrderedAndRemovedAlike()
        {
            MemberProperty[] props = new MemberProperty[2];
            Entity[] entities = new Entity[2];
            EntityList list = new EntityList();
            for (int i = 0; i < 2; i++)
            {
                props[i] = new MemberProperty();
                props[i].PropertyName = "Name";
                props[i].ColumnName = "C_Name";
                entities[i] = new Entity();
                entities[i].EntityName = "Order";
                list.Add(entities[i]);
            }
            // Properties with the same PropertyName and ColumnName are equal with matching hash
            // codes, yet not equal to null or to a plain string.
            Assert.True(props[0].Equals(props[1]));
            Assert.Equal(props[0].GetHashCode(), props[1].GetHashCode());
            Assert.False(props[0].Equals(null) || props[0].Equals("C_Name"));
            // Neither < ordering holds between equal objects, for properties and for entities
            // alike.
            Assert.False(props[0] < props[1] || props[1] < props[0]);
            Assert.False(entities[0] < entities[1] || entities[1] < entities[0]);
            // Two separate instances of this type hash the same.
            Assert.Equal(new ColumnTypeNotDefine().GetHashCode(), new ColumnTypeNotDefine().GetHashCode());

            // Remove by name takes out both entities named Order, so the count drops to 0.
            list.Remove("Order");
            Assert.Equal(0, list.Count);

            //还没有显示视图时粘贴
            CodePlanel planel = new CodePlanel(new System.Windows.Forms.Panel());
            planel.FrogObject = entities[0];
            // Paste must still add the very same property instance to the bound entity's member
            // list.
            planel.Paste(props[0]);
            Assert.Same(props[0], entities[0].MemberPropertys[0]);
        }

        [Fact]
        public void SetExpireReplacesAnEarlierBackup()
        {
            string fold = newFold();
            // Each old file gets a current copy and an older .bak copy.
            foreach (string name in new string[] { EntitiesFile.FILE_NAME, EnumObjectListFile.FILE_NAME })
            {
                File.WriteAllText(Path.Combine(fold, name), "新");
                File.WriteAllText(Path.Combine(fold, name + ".bak"), "旧");
            }
            new EntitiesFile(fold).SetExpire();
            new EnumObjectListFile(fold).SetExpire();
            foreach (string name in new string[] { EntitiesFile.FILE_NAME, EnumObjectListFile.FILE_NAME })
            {
                Assert.False(File.Exists(Path.Combine(fold, name)));
                // SetExpire removes the file and its .bak then holds the current content,
                // replacing the earlier backup.
                Assert.Equal("新", File.ReadAllText(Path.Combine(fold, name + ".bak")));
            }
        }

        [Fact]
        public void EntityContextCollectsEveryGroupedEntityAndMatchesWholeBaseNames()
        {
            ObjectGroup group = new ObjectGroup();
            EnumObject state = new EnumObject();
            state.Name = "OrderState";
            group.AddChild(state);
            foreach (string name in new string[] { "Order", "OrderLine" })
            {
                Entity e = new Entity();
                e.EntityName = name;
                group.AddChild(e);
            }
            FrogObjectCollection root = new FrogObjectCollection();
            root.Add(group);
            foreach (string name in new string[] { "Base", "MyBase" })
            {
                Entity b = new Entity();
                b.EntityName = name;
                b.Kind = EntityKinds.BaseEntity;
                MemberProperty p = new MemberProperty();
                p.PropertyName = name + "Code";
                b.MemberPropertys.Add(p);
                root.Add(b);
            }
            // RootFrogs is static shared state that EntityContext reads below, so it must be set
            // first.
            FrogContext.RootFrogs = root;

            EntityList list = EntityContext.Entitys;
            // Four entities: the two inside the group plus the two base entities at the root; the
            // enum in the group is not counted.
            Assert.Equal(4, list.Count);
            Assert.True(list.Contains("Order") && list.Contains("OrderLine"));
            CodeAttach attach = new CodeAttach();
            // The name list "MyBase," matches whole names only, so Base, which is contained in
            // MyBase, contributes nothing and only MyBaseCode is collected.
            EntityContext.GetBaseEntityProperties(root, "MyBase,", ref attach);
            Assert.Equal("MyBaseCode", Assert.Single(attach.MemberProperties.Cast<MemberProperty>()).PropertyName);
        }
    }
}
