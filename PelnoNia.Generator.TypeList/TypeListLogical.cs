/*
 * Parses a list-display parameter string and defines further column types (date/time, enum and
 * binary blob), the parameter for collection relations and the subclass inheritance method.
 * FieldListParaString turns a semicolon-separated string into position, caption, format and width,
 * writes it back with ToString, and is read by FieldListAttributeGenerator. ItemsParameter is
 * edited by ItemsCustomControl and stored through ParameterStringManager with Serial and DeSerial.
 * EnumObject keeps no state: each of its methods rebuilds an EnumObjectParameter from the property
 * before using it.
 */
using System.Windows.Forms;
namespace PelnoNia.Generator.TypeList
{

    namespace CustomAttr
    {
        //列表显示信息
        public class FieldListParaString
        {
            /// <summary>
            /// Expects "position;caption;format;width". For "2;Name;{0:d};80", Position is 2,
            /// Caption is "Name", FormatString is "{0:d}" and PositionWidth is "80". With fewer
            /// than three parts, only PositionWidth is set, to "". A null or empty string returns
            /// early and leaves every field at its default, width included as null. int.Parse
            /// throws if the first part is not a number. The fields are set directly, so IsChanged
            /// stays false.
            /// </summary>
            public FieldListParaString(string pParameter)
            {
                if (string.IsNullOrEmpty(pParameter)) return;
                string[] parameter = pParameter.Split(';');
                if (parameter.Length > 2)
                {
                    mPosition = int.Parse(parameter[0]);
                    mCaption = parameter[1];
                    mFormatString = parameter[2];
                }
                if (parameter.Length > 3) mPositionWidth = parameter[3]; else mPositionWidth = "";
            }

            /// <summary>
            /// Set by the Position, Caption and FormatString setters only when the new value
            /// differs from the old one; nothing in this class clears it.
            /// </summary>
            private bool mIsChanged;

            public bool IsChanged
            {
                get { return mIsChanged; }
                set { mIsChanged = value; }
            }

            private int mPosition;

            public int Position
            {
                get { return mPosition; }
                set
                {
                    if (mPosition == value) return;
                    mPosition = value;
                    IsChanged = true;
                }
            }
            private string mCaption;

            public string Caption
            {
                get { return mCaption; }
                set
                {
                    if (mCaption == value) return;
                    mCaption = value;
                    IsChanged = true;
                }
            }

            private string mFormatString;

            public string FormatString
            {
                get { return mFormatString; }
                set
                {
                    if (mFormatString == value) return;
                    mFormatString = value;
                    IsChanged = true;
                }
            }

            private string mPositionWidth;

            /// <summary>
            /// Unlike the other three properties, assigning this one does not set IsChanged.
            /// </summary>
            public string PositionWidth
            {
                get { return mPositionWidth; }
                set { mPositionWidth = value; }
            }

            /// <summary>
            /// Emits a trailing semicolon, e.g. "2;Name;{0:d};80;". Parsing that string gives five
            /// parts with an empty last one, and parts 0 to 3 are read as before, so the string
            /// round-trips.
            /// </summary>
            public override string ToString()
            {
                return string.Format("{0};{1};{2};{3};", Position, Caption, FormatString, PositionWidth);
            }
        }
    }


    /// <summary>
    /// System.DateTime
    /// </summary>
    public class DateTime : ColumnType
    {
        public DateTime()
        {
        }
        public override string TypeName
        {
            get { return "DateTime"; }
        }
        public override string DotNetTypeName
        {
            get { return "System.DateTime"; }
        }

        /// <summary>
        /// A not-null property becomes the value type DateTime; otherwise .NET 2 output uses
        /// DateTime? and older output uses the Nullables library type. For example, NotNull false
        /// with pIsDotnet2 false gives Nullables.NullableDateTime.
        /// </summary>
        public override string GetDotNetTypeName(MemberProperty pProperty, bool pIsDotnet2)
        {
            if (pProperty.NotNull == true) return "DateTime";//强制处理成值类型

            if (pIsDotnet2) return "DateTime?";
            else
                return "Nullables.NullableDateTime";
        }

        /// <summary>
        /// The mapping type follows the same split, except that with .NET 2 even a nullable
        /// property maps as System.DateTime.
        /// </summary>
        public override string GetHbmTypeName(MemberProperty pProperty, bool pIsDotnet2)
        {
            if (pIsDotnet2 || pProperty.NotNull == true) return "System.DateTime";
            else
                return "Nullables.NHibernate.NullableDateTimeType,Nullables.NHibernate";
        }

        public override bool NeedLength
        {
            get { return false; }
        }
        public override bool CanPrimaryKey
        {
            get { return false; }
        }

        /// <summary>
        /// After the base property code, a not-null property gets a constructor line such as
        /// this.Created=DateTime.Now, so its value-typed field starts at the current time.
        /// </summary>
        public override void BuildCodeMemberProperty(CodeGenerator pCodeGenerator, MemberProperty pProperty)
        {
            base.BuildCodeMemberProperty(pCodeGenerator, pProperty);
            if (pProperty.NotNull == true)
            {
                string constructorString = string.Format("this.{0}=DateTime.Now", pProperty.PropertyName);
                pCodeGenerator.AddConstructorStatement(constructorString);
            }
        }
    }

    /// <summary>
    /// Settings for a collection column: the related entity and field, the cascade mode, lazy,
    /// inverse, custom collection, and an optional many-to-many link table with its two key fields.
    /// Only the first six properties carry XmlAttribute.
    /// </summary>
    public class ItemsParameter : ColumnTypeParameter
    {
        [System.Xml.Serialization.XmlAttribute]
        public string RelationField
        {
            get { return mRelationField; }
            set { mRelationField = value; }
        }
        private string mRelationField;//关系字段
        [System.Xml.Serialization.XmlAttribute]
        public string EntityName
        {
            get { return mEntityName; }
            set { mEntityName = value; }
        }
        private string mEntityName;//记录实体名

        [System.Xml.Serialization.XmlAttribute]
        public string Cascade
        {
            get { return mCascade; }
            set { mCascade = value; }
        }
        private string mCascade;//级连模式
        [System.Xml.Serialization.XmlAttribute]
        public bool Lazy
        {
            get { return mLazy; }
            set { mLazy = value; }
        }
        private bool mLazy;//是否使用惰性加载
        [System.Xml.Serialization.XmlAttribute]
        public bool Inverse
        {
            get { return mInverse; }
            set { mInverse = value; }
        }
        private bool mInverse;//是否使用inverse
        [System.Xml.Serialization.XmlAttribute]
        public bool IsCustomCollection
        {
            get { return mIsCustomCollection; }
            set { mIsCustomCollection = value; }
        }
        private bool mIsCustomCollection;//是否使用CustomCollection

        private bool byMany;//是否使用many2Many的对应表方式
        public bool ByMany
        {
            get { return byMany; }
            set { byMany = value; }
        }
        private string manyTable;
        public string ManyTable
        {
            get { return manyTable; }
            set { manyTable = value; }
        }
        private string manyKeyField;//对应表的关联键
        public string ManyKeyField
        {
            get { return manyKeyField; }
            set { manyKeyField = value; }
        }
        private string manyItemField;//对应表的关联键
        public string ManyItemField
        {
            get { return manyItemField; }
            set { manyItemField = value; }
        }

        /// <summary>
        /// ByMany and the three many-to-many strings are left at false and null.
        /// </summary>
        public ItemsParameter()
        {
            this.RelationField = "";
            Lazy = false;
            Inverse = false;
            IsCustomCollection = false;
            EntityName = "";
            this.Cascade = new Cascades.None().CascadeValue;
        }

        /// <summary>
        /// Inverse and CusCollect are written only when true, and IsCustomCollection is stored
        /// under the key CusCollect; DeSerial reads a missing key as false, so both forms agree.
        /// Lazy and ByMany are always written, as True or False.
        /// </summary>
        public override void Serial(ParameterStringManager manager)
        {
            manager.WriteAttibute("EntityName", this.EntityName);
            manager.WriteAttibute("RelationField", this.RelationField);
            manager.WriteAttibute("Cascade", this.Cascade);
            manager.WriteAttibute("Lazy", this.Lazy.ToString());
            if (this.Inverse) manager.WriteAttibute("Inverse", "true");
            if (this.IsCustomCollection) manager.WriteAttibute("CusCollect", "true");

            manager.WriteAttibute("ByMany", ByMany.ToString());
            manager.WriteAttibute("ManyTable", ManyTable);
            manager.WriteAttibute("ManyKeyField", ManyKeyField);
            manager.WriteAttibute("ManyItemField", ManyItemField);
        }

        public override void DeSerial(ParameterStringManager manager)
        {
            this.EntityName = manager.ReadAttibute("EntityName");
            this.RelationField = manager.ReadAttibute("RelationField");
            this.Cascade = manager.ReadAttibute("Cascade");
            // For Lazy, Inverse and CusCollect, a null read means false and any other text is
            // handed to bool.Parse.
            string p = manager.ReadAttibute("Lazy");
            if (p == null) Lazy = false;
            else Lazy = bool.Parse(p);
            p = manager.ReadAttibute("Inverse");
            if (p == null) Inverse = false;
            else Inverse = bool.Parse(p);
            p = manager.ReadAttibute("CusCollect");
            if (p == null) IsCustomCollection = false;
            else IsCustomCollection = bool.Parse(p);
            p = manager.ReadAttibute("ByMany");
            // ByMany is assigned only when a non-empty value is read; otherwise it keeps its
            // current value.
            if (!string.IsNullOrEmpty(p)) ByMany = bool.Parse(p);
            ManyTable = manager.ReadAttibute("ManyTable");
            ManyKeyField = manager.ReadAttibute("ManyKeyField");
            ManyItemField = manager.ReadAttibute("ManyItemField");
        }
    }

    public class InheritSubclass : InheritMethod
    {
        public InheritSubclass()
        {
        }

        public override bool IsInnerHbmXml
        {
            get { return true; }
        }
        public override string MethodName
        {
            get { return "Subclass"; }
        }

        /// <summary>
        /// Writes the entity as a subclass element whose name and discriminator-value are both the
        /// entity name, e.g. name="Cat" discriminator-value="Cat".
        /// </summary>
        public override void BuildInnerHbmElement(System.Xml.XmlElement pElement, Entity pEntity)
        {
            pElement.Prefix = "subclass";
            pElement.SetAttribute("name", pEntity.EntityName);
            pElement.SetAttribute("discriminator-value", pEntity.EntityName);
        }
    }

    public class EnumObject : ColumnType
    {
        public EnumObject()
        {
        }
        public override string TypeName
        {
            get { return "Enum"; }
        }

        // it needs length ...
        public override bool NeedLength
        {
            get { return true; }
        }

        public override bool NeedBuildCustomShowControl
        {
            get { return true; }
        }

        /// <summary>
        /// The methods below rebuild this parameter type from the property's stored parameter via
        /// DeSerialColumnTypeParameter.
        /// </summary>
        public override ColumnTypeParameter NewParameter()
        {
            return new EnumObjectParameter();
        }

        /// <summary>
        /// An assembly-qualified type name: EnumObjectParameter in the PelnoNia.Generator.TypeList
        /// assembly.
        /// </summary>
        public override string ParameterAssembly
        {
            get
            {
                return "PelnoNia.Generator.TypeList.EnumObjectParameter,PelnoNia.Generator.TypeList";
            }
        }

        /// <summary>
        /// 绘制一个Enum 显示用的Control到EntityBuilder的ListView上
        /// </summary>
        public override ColumnTypeUserControl BuildCustomShowControl(MemberProperty pProperty)
        {
            return new EnumObjectCustomContrl();
        }

        /// <summary>
        /// The .NET type is the enum's own name taken from the parameter, not a fixed system type.
        /// </summary>
        public override string GetDotNetTypeName(MemberProperty pProperty, bool pIsDotnet2)
        {
            EnumObjectParameter para = new EnumObjectParameter();
            pProperty.DeSerialColumnTypeParameter(para);
            return para.EnumName;
        }
        /// <summary>
        /// The relation is the enum name; no field name is given, so pFieldName is empty.
        /// </summary>
        public override string GetDocDbRelationName(MemberProperty pProperty, out string pFieldName)
        {
            EnumObjectParameter para = new EnumObjectParameter();
            pProperty.DeSerialColumnTypeParameter(para);
            pFieldName = "";
            return para.EnumName;
        }
        /// <summary>
        /// Base type System.Int32 maps to int, System.String maps to nvarchar(10), and any other
        /// base type maps to smallint, with the enum name appended; for example, a string-based
        /// enum Color gives "nvarchar(10)[enum:Color]".
        /// </summary>
        public override string GetDocDbTypeName(MemberProperty pProperty)
        {
            EnumObjectParameter para = new EnumObjectParameter();
            pProperty.DeSerialColumnTypeParameter(para);
            string typeName = "smallint";
            switch (para.EnumBaseTypeName)
            {
                case "System.Int32":
                    typeName = "int";
                    break;
                case "System.String":
                    typeName = "nvarchar(10)";
                    break;
            }
            return string.Format("{0}[enum:{1}]", typeName, para.EnumName);
        }

        public override void BuildHbmElement(System.Xml.XmlElement pXmlElement, MemberProperty pProperty, bool pIsDotnet2)
        {
            EnumObjectParameter para = new EnumObjectParameter();
            pProperty.DeSerialColumnTypeParameter(para);

            pXmlElement.SetAttribute("name", pProperty.PropertyName);

            // String-based enums map through a generated type named after the enum, e.g.
            // App.Model.ColorEnumType,App. They describe the column in a child element with
            // varchar, the property length and a lower-case not-null of true or false.
            if (para.EnumBaseTypeName == "System.String")
            {
                pXmlElement.SetAttribute("type", string.Format("{0}.{1}EnumType,{2}",
                    ProjectContext.NamespaceName, para.EnumName, ProjectContext.AssemblyName));
                System.Xml.XmlElement columnNode = pXmlElement.OwnerDocument.CreateElement("column");
                columnNode.SetAttribute("name", pProperty.ColumnName);
                columnNode.SetAttribute("sql-type", "varchar");
                columnNode.SetAttribute("length", pProperty.Length.ToString());
                columnNode.SetAttribute("not-null", pProperty.NotNull.ToString().ToLower());
                pXmlElement.AppendChild(columnNode);
            }
            else
            {
                // Other enums map to the enum type itself; not-null is written only when true, and
                // column only when ColumnName is non-empty.
                pXmlElement.SetAttribute("type", string.Format("{0}.{1},{2}", ProjectContext.NamespaceName, para.EnumName, ProjectContext.AssemblyName));
                if (pProperty.NotNull == true) pXmlElement.SetAttribute("not-null", "true");
                if (pProperty.ColumnName != null && pProperty.ColumnName != "")
                    pXmlElement.SetAttribute("column", pProperty.ColumnName);
            }

        }
    }

    public class BinaryBlob : ColumnType
    {
        public override string TypeName
        {
            get { return "BinaryBlob"; }
        }

        public override string DotNetTypeName
        {
            get { return "System.Byte[]"; }
        }

        /// <summary>
        /// The document database name is BinaryBlob itself, not a SQL type.
        /// </summary>
        public override string GetDocDbTypeName(MemberProperty pProperty)
        {
            return "BinaryBlob";
        }

        public override bool NeedLength
        {
            get { return false; }
        }

        public override bool CanPrimaryKey
        {
            get { return false; }
        }

    }
}
