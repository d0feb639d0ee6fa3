/*
 * Checks what the entity model produces. SimpleCodeGenerator turns an Entity into C# source, and
 * HbmGenerator turns it into an NHibernate mapping that is validated against the schema embedded
 * in the NHibernate assembly. Tests build entities in memory through the entity and prop helpers.
 * Before that, the constructor reloads column types and attribute generators from frog.config and
 * sets the project namespace and assembly name to Shop, on which the expected type names depend.
 * Generated classes are also compiled in memory to check their behaviour, and two tests show
 * parameter editor controls on a form and read their private fields by reflection.
 */
using System;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using Microsoft.CSharp;
using PelnoNia.Generator;
using PelnoNia.Generator.CodeAttribute;
using PelnoNia.Generator.Config;
using PelnoNia.Generator.TypeList;
using Xunit;

namespace PelnoNia.TypeList.Tests
{
    public class TypeListTests
    {
        /// <summary>
        /// Used as both namespace and assembly name, so mapped class names read like
        /// Shop.Order,Shop.
        /// </summary>
        private const string NS = "Shop";

        /// <summary>与主窗口 initTypeList 相同：按 frog.config 载入列类型和属性生成器</summary>
        public TypeListTests()
        {
            FrogConfig config = FrogConfig.FromFile();
            // ColumnTypes and CodeAttributeContext.Current are shared state, so both are cleared
            // before loading to keep entries from piling up across test instances.
            ColumnTypes.Clear();
            foreach (string file in config.TypeAssemblys)
                ColumnTypes.AddFromAssembly(string.Format("{0}\\{1}", FrogConfig.WorkFold, file));
            CodeAttributeContext.Current.ClearGenerators();
            foreach (AttributeAssembly assembly in config.AttributeAssemblies)
                CodeAttributeContext.Current.AddGenerator(assembly.Name, assembly.Assembly);
            ProjectContext.NamespaceName = NS;
            ProjectContext.AssemblyName = NS;
        }

        private static MemberProperty prop(Entity pEntity, string pName, string pType, ColumnTypeParameter pPara)
        {
            MemberProperty p = new MemberProperty();
            p.PropertyName = pName;
            // ColumnTypeName is set first so that ColumnType, read on the next line, supplies
            // DefaultLength; a String property gets 50, which the Name mapping below expects.
            p.ColumnTypeName = pType;
            p.Length = p.ColumnType.DefaultLength;
            if (pPara != null) p.SerialColumnTypeParameter(pPara);
            pEntity.AddProperty(p);
            return p;
        }

        private static Entity entity(string pName)
        {
            Entity e = new Entity();
            e.EntityName = pName;
            // Every helper-built entity starts with an Int32 ID flagged as primary key, and
            // ResetPrimaryKey runs after the flag is set.
            prop(e, "ID", "Int32", null).IsPrimaryKey = true;
            e.ResetPrimaryKey();
            return e;
        }

        private static string csharp(Entity pEntity, bool pFramework2_0)
        {
            // pFramework2_0 switches collection typing: true gives a generic IList<OrderLine> for
            // Lines, and false gives a plain System.Collections.IList for Roles, as the tests
            // below assert.
            return SimpleCodeGenerator.GetCSharpCodeString(NS, pEntity, false, pFramework2_0, false, new CodeAttach());
        }

        /// <summary>生成 hbm.xml，按 NHibernate 的映射架构校验后返回</summary>
        private static XmlDocument hbm(Entity pEntity, MemberPropertyCollection pBaseProperties, out XmlNamespaceManager pNs)
        {
            string xml = new HbmGenerator(NS, pEntity, "2.2", false).GenerateCode(pBaseProperties, true);
            XmlReaderSettings settings = new XmlReaderSettings();
            // With schema validation on and no validation handler attached, any mapping that
            // breaks the XSD, including element order, makes Load throw and fails the test.
            settings.ValidationType = ValidationType.Schema;
            settings.Schemas.Add(XmlSchema.Read(typeof(NHibernate.Cfg.Configuration).Assembly
                .GetManifestResourceStream("NHibernate.nhibernate-mapping.xsd"), null));
            XmlDocument doc = new XmlDocument();
            doc.Load(XmlReader.Create(new System.IO.StringReader(xml), settings));
            pNs = new XmlNamespaceManager(doc.NameTable);
            // The mapping uses a default namespace, so XPath needs the h prefix bound to it.
            pNs.AddNamespace("h", "urn:nhibernate-mapping-2.2");
            return doc;
        }

        private static void hasNode(XmlDocument pDoc, XmlNamespaceManager pNs, string pXPath)
        {
            // On failure the message shows the XPath and the whole generated mapping.
            Assert.True(pDoc.SelectSingleNode(pXPath, pNs) != null, pXPath + "\n" + pDoc.OuterXml);
        }

        [Fact]
        public void EntityGeneratesClassAndMapping()
        {
            Entity order = entity("Order");
            // The Version column type yields a long property and a version element.
            prop(order, "Version", "Version", null);
            StringParameter name = new StringParameter();
            name.ForbidEmpty = true;
            prop(order, "Name", "String", name).NotNull = true;
            // A non-null DateTime is initialised to DateTime.Now in the generated class.
            prop(order, "Created", "DateTime", null).NotNull = true;
            EnumObjectParameter status = new EnumObjectParameter();
            status.EnumName = "OrderStatus";
            prop(order, "Status", "Enum", status);
            ItemsParameter lines = new ItemsParameter();
            lines.EntityName = "OrderLine";
            lines.RelationField = "OrderID";
            lines.Inverse = true;
            lines.Cascade = "all-delete-orphan";
            prop(order, "Lines", "Items", lines);
            EntityObjectParameter customer = new EntityObjectParameter();
            customer.EntityName = "Customer";
            customer.LazyMethod = "proxy";
            // ColumnName overrides the mapped column, giving column='CustomerID' on the
            // many-to-one.
            prop(order, "Customer", "EntityObject", customer).ColumnName = "CustomerID";

            string code = csharp(order, true);
            Assert.Contains("public int ID", code);
            Assert.Contains("public long Version", code);
            Assert.Contains("public string Name", code);
            Assert.Contains("public DateTime Created", code);
            Assert.Contains("this.Created=DateTime.Now", code);
            Assert.Contains("public OrderStatus Status", code);
            Assert.Contains("public System.Collections.Generic.IList<OrderLine> Lines", code);
            Assert.Contains("public Customer Customer", code);

            // 生成的类能编译，ForbidEmpty 的 set 拒绝 '' 和 null
            Entity orderLine = entity("OrderLine");
            // Order refers to Customer, OrderLine and OrderStatus, so their classes are compiled
            // with it; the enum is supplied by hand with a short underlying type.
            CompilerParameters options = new CompilerParameters(new string[] { "System.dll", "System.Xml.dll" });
            options.GenerateInMemory = true;
            CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(options, code,
                csharp(entity("Customer"), true), csharp(orderLine, true),
                "namespace Shop { public enum OrderStatus : short { New } }");
            Assert.True(built.Errors.Count == 0, built.Errors.Count > 0 ? built.Errors[0].ToString() : "");
            object instance = Activator.CreateInstance(built.CompiledAssembly.GetType("Shop.Order"));
            PropertyInfo nameProperty = instance.GetType().GetProperty("Name");
            // A valid value is set first. Each rejected set then throws ArgumentException, which
            // reflection wraps in TargetInvocationException, and the final check shows the stored
            // value stayed unchanged.
            nameProperty.SetValue(instance, "张三", null);
            foreach (string empty in new string[] { "", null })
            {
                TargetInvocationException ex = Assert.Throws<TargetInvocationException>(
                    () => nameProperty.SetValue(instance, empty, null));
                Assert.IsType<ArgumentException>(ex.InnerException);
            }
            Assert.Equal("张三", nameProperty.GetValue(instance, null));

            XmlNamespaceManager ns;
            XmlDocument doc = hbm(order, new MemberPropertyCollection(), out ns);
            string c = "/h:hibernate-mapping/h:class[@name='Shop.Order,Shop']/";
            hasNode(doc, ns, c + "h:id[@name='ID' and @type='Int32']/h:generator[@class='native']");
            hasNode(doc, ns, c + "h:version[@name='Version']");
            hasNode(doc, ns, c + "h:property[@name='Name' and @type='String' and @length='50' and @not-null='true']");
            hasNode(doc, ns, c + "h:property[@name='Created' and @type='System.DateTime']");
            hasNode(doc, ns, c + "h:property[@name='Status' and @type='Shop.OrderStatus,Shop']");
            // Lines leaves Lazy unset and maps with lazy='false', while Roles below sets it and
            // maps with lazy='true'; inverse and cascade come straight from the parameter.
            hasNode(doc, ns, c + "h:bag[@name='Lines' and @inverse='true' and @cascade='all-delete-orphan' and @lazy='false']"
                + "[h:key/@column='OrderID'][h:one-to-many/@class='Shop.OrderLine,Shop']");
            hasNode(doc, ns, c + "h:many-to-one[@name='Customer' and @column='CustomerID' and @class='Shop.Customer,Shop' and @lazy='proxy']");
        }

        [Fact]
        public void ManyToManyCustomCollectionAndPropertyRef()
        {
            Entity user = entity("User");
            ItemsParameter roles = new ItemsParameter();
            roles.EntityName = "Role";
            // ByMany maps the collection through the UserRole link table, keyed by UserID with
            // RoleID pointing at Role, and with no cascade set it maps to cascade='none'.
            roles.ByMany = true;
            roles.ManyTable = "UserRole";
            roles.ManyKeyField = "UserID";
            roles.ManyItemField = "RoleID";
            roles.Lazy = true;
            prop(user, "Roles", "Items", roles);
            ItemsParameter groups = new ItemsParameter();
            groups.EntityName = "Group";
            groups.RelationField = "UserID";
            // IsCustomCollection types the property as the entity's collection class,
            // GroupCollection, instead of an IList.
            groups.IsCustomCollection = true;
            prop(user, "Groups", "Items", groups);
            EntityObjectParameter dept = new EntityObjectParameter();
            dept.EntityName = "Dept";
            // With IsRefPrimaryKey false and a PropertyRef, the many-to-one carries property-ref
            // and no lazy attribute at all.
            dept.PropertyRef = "Code";
            dept.IsRefPrimaryKey = false;
            prop(user, "Dept", "EntityObject", dept);

            string code = csharp(user, false);
            Assert.Contains("public System.Collections.IList Roles", code);
            Assert.Contains("public GroupCollection Groups", code);

            XmlNamespaceManager ns;
            XmlDocument doc = hbm(user, new MemberPropertyCollection(), out ns);
            string c = "/h:hibernate-mapping/h:class/";
            hasNode(doc, ns, c + "h:bag[@name='Roles' and @table='UserRole' and @lazy='true' and @cascade='none']"
                + "[h:key/@column='UserID'][h:many-to-many[@class='Shop.Role,Shop' and @column='RoleID']]");
            hasNode(doc, ns, c + "h:many-to-one[@name='Dept' and @property-ref='Code' and not(@lazy)]");

            //不通过多对多表的参数：多对多表的输入不显示
            FrogContext.RootFrogs = new FrogObjectCollection();
            ItemsCustomControl control = new ItemsCustomControl();
            control.ColumnTypeParameter = groups;
            System.Windows.Forms.Form form = new System.Windows.Forms.Form();
            form.Controls.Add(control);
            // Control.Visible reads false whenever the parent form is hidden, so the form is shown
            // first for the panel check to reflect the control's own choice.
            form.Show();
            Assert.False(((System.Windows.Forms.Panel)typeof(ItemsCustomControl).GetField("panel1", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(control)).Visible);
            form.Dispose();
        }

        [Fact]
        public void PlugInLoadsSealedTypesAndSkipsAbstractOnes()
        {
            // The plug-in is written to a real file because AddFromAssembly loads from a path, and
            // it references the ColumnType assembly so it can derive from ColumnType.
            CompilerParameters options = new CompilerParameters(new string[] { "System.dll", "System.Xml.dll", "System.Windows.Forms.dll", typeof(ColumnType).Assembly.Location },
                System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName() + ".dll"));
            CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(options,
                "public abstract class MoneyBase : PelnoNia.Generator.ColumnType { }"
                + " public sealed class Money : MoneyBase { public override string TypeName { get { return \"Money\"; } } }");
            Assert.True(built.Errors.Count == 0, built.Errors.Count > 0 ? built.Errors[0].ToString() : "");
            ColumnTypes.AddFromAssembly(options.OutputAssembly);
            // Only the sealed Money is looked up; the lookup by type name returns an object whose
            // ToString gives that name.
            Assert.Equal("Money", ColumnTypes.GetType("Money").ToString());
        }

        [Fact]
        public void FieldListAttributeOnProperty()
        {
            Entity order = entity("Order");
            MemberProperty name = prop(order, "Name", "String", null);
            name.IsUseCustomAttr = true;
            // Paramater is semicolon-separated: "2;名称;{0};80;" becomes ListPos=2, Caption="名称",
            // Format="{0}" and ListWidth="80" in the attribute asserted below.
            name.GetCustomAttribute("FieldList").Paramater = "2;名称;{0};80;";
            prop(order, "Memo", "String", null);

            string code = csharp(order, true);
            Assert.Contains("[FieldList(ListPos=2, ListWidth=\"80\", Caption=\"名称\", Format=\"{0}\")]", code);
            // Splitting on the attribute opening gives one more piece than there are occurrences,
            // so this asserts exactly one FieldList; Memo, which has no custom attributes, gets
            // none.
            Assert.Equal(1, code.Split(new string[] { "[FieldList(" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void ChildEntityMappedAsSubclass()
        {
            Entity person = entity("Person");
            prop(person, "Active", "Boolean", null);
            // Discriminator and Version are column types that become the class's discriminator and
            // version elements in the mapping.
            prop(person, "Kind", "Discriminator", null);
            prop(person, "Version", "Version", null);
            Entity employee = new Entity();
            employee.EntityName = "Employee";
            employee.InheritMethod = InheritMethod.SUB_CLASS;
            prop(employee, "Salary", "Decimal", null);
            // Employee is a SUB_CLASS child of Person, so its C# derives from Person and its
            // mapping sits inside Person's.
            person.AddChild(employee);
            Entity audit = new Entity();
            audit.EntityName = "Audit";
            prop(audit, "CreatedBy", "String", null);
            MemberPropertyCollection baseProperties = new MemberPropertyCollection();
            // Audit's properties are collected as base properties and passed to the Person
            // mapping, which then includes CreatedBy.
            EntityContext.GetEntityProperties(audit, baseProperties);

            string code = csharp(employee, true);
            Assert.Contains("public class Employee : Person", code);
            Assert.Contains("public decimal Salary", code);
            // A SUB_CLASS child produces no mapping of its own: the generator returns an empty
            // string for it.
            Assert.Equal("", new HbmGenerator(NS, employee, "2.2", false).GenerateCode(new MemberPropertyCollection(), true));

            // 架构校验元素顺序：id、discriminator、version、属性（含基础实体的）、subclass
            XmlNamespaceManager ns;
            XmlDocument doc = hbm(person, baseProperties, out ns);
            // discriminator-value is the entity name, both on the class and on each subclass.
            string c = "/h:hibernate-mapping/h:class[@name='Shop.Person,Shop' and @discriminator-value='Person']/";
            hasNode(doc, ns, c + "h:discriminator[@column='Kind']");
            hasNode(doc, ns, c + "h:version[@name='Version']");
            hasNode(doc, ns, c + "h:property[@name='Active' and @type='Boolean']");
            hasNode(doc, ns, c + "h:property[@name='CreatedBy']");
            hasNode(doc, ns, c + "h:subclass[@name='Shop.Employee,Shop' and @discriminator-value='Employee']"
                + "/h:property[@name='Salary' and @type='Decimal']");
            // 插件的子类方式同样以实体名区分各子类
            XmlElement inner = new XmlDocument().CreateElement("subclass", "urn:nhibernate-mapping-2.2");
            // BuildInnerHbmElement writes its attributes onto the element passed in.
            new InheritSubclass().BuildInnerHbmElement(inner, employee);
            Assert.Equal("Employee", inner.GetAttribute("discriminator-value"));
        }

        [Fact]
        public void ChoosingAnotherRelatedEntityDropsTheFormerPropertyRef()
        {
            Entity customer = entity("Customer");
            prop(customer, "Code", "String", null);
            Entity dept = entity("Dept");
            FrogObjectCollection root = new FrogObjectCollection();
            root.Add(customer);
            root.Add(dept);
            FrogContext.RootFrogs = root;
            EntityObjectParameter para = new EntityObjectParameter();
            para.EntityName = "Customer";
            para.PropertyRef = "Code";
            para.PropertyRefType = "String";
            para.IsRefPrimaryKey = false;
            EntityObjectCustomControl control = new EntityObjectCustomControl();
            control.ColumnTypeParameter = para;
            System.Windows.Forms.Form form = new System.Windows.Forms.Form();
            form.Controls.Add(control);
            form.Show();
            // Showing the control keeps the existing property-ref, so loading alone does not clear
            // it.
            Assert.Equal("Code", para.PropertyRef);

            ((System.Windows.Forms.ComboBox)typeof(EntityObjectCustomControl).GetField("cmbEntity", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(control)).SelectedItem = dept;
            form.Dispose();
            // The edits stay on the parameter after the form is disposed; switching to Dept clears
            // both property-ref fields to empty strings.
            Assert.Equal("Dept", para.EntityName);
            Assert.Equal("", para.PropertyRef);
            Assert.Equal("", para.PropertyRefType);
        }
    }
}
