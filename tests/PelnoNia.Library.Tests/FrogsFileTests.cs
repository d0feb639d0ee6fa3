using System.IO;
using PelnoNia.Generator;
using PelnoNia.Generator.Enumspace;
using Xunit;

namespace PelnoNia.Library.Tests
{
    public class FrogsFileTests
    {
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

            FrogsFile file = new FrogsFile(fold);
            file.Save(container);
            file.Flush();
            Assert.True(File.Exists(Path.Combine(fold, FrogsFile.FILE_NAME)));
            Assert.False(File.Exists(Path.Combine(fold, FrogsFile.TEMP_FILE_NAME)));

            FrogContainer read = new FrogsFile(fold).GetCurrentFrogs();
            ObjectGroup readGroup = Assert.IsType<ObjectGroup>(read.Frogs[1]);
            Assert.Equal("订单", readGroup.Name);
            Entity readOrder = Assert.IsType<Entity>(readGroup.FrogObjects[0]);
            Assert.Equal("T_Order", readOrder.TableName);
            Assert.Equal("ID", readOrder.PrimaryKey.PropertyName);
            Entity readLine = Assert.IsType<Entity>(readOrder.Childs[0]);
            Assert.Same(readOrder, readLine.Parent);
            EnumObject readState = Assert.IsType<EnumObject>(read.Frogs[0]);
            Assert.Equal(2, readState.FieldList["Open"].Value);
        }

        [Fact]
        public void OldEntityFileIsMigrated()
        {
            string fold = newFold();
            File.WriteAllText(Path.Combine(fold, "nhfrogentity.xnf"),
                "<Entities><Entity><EntityName>User</EntityName><TableName>T_User</TableName>" +
                "<MemberPropertys><MemberProperty><Property>Name</Property><Column>C_Name</Column>" +
                "<Type>String</Type><Length>40</Length><NotNull>true</NotNull></MemberProperty></MemberPropertys>" +
                "<Childs><Entity><EntityName>Admin</EntityName></Entity></Childs></Entity></Entities>");

            FrogContainer read = new FrogsFile(fold).GetCurrentFrogs();

            Entity user = Assert.IsType<Entity>(Assert.Single(read.Frogs));
            Assert.Equal("T_User", user.TableName);
            MemberProperty name = user.MemberPropertys[0];
            Assert.Equal("C_Name", name.ColumnName);
            Assert.Equal(40, name.Length);
            Assert.True(name.NotNull);
            Assert.Equal("Admin", ((Entity)user.Childs[0]).EntityName);
            Assert.True(File.Exists(Path.Combine(fold, "nhfrogentity.xnf.bak")));
            Assert.False(File.Exists(Path.Combine(fold, "nhfrogentity.xnf")));
            Assert.True(File.Exists(Path.Combine(fold, FrogsFile.TEMP_FILE_NAME)));
        }
    }
}
