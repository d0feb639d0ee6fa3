/*
 * Holds an enum column's settings, the enum name and its underlying type name. Both are exposed as
 * XML attributes and are also written to and read from a ParameterStringManager under the keys
 * "EnumName" and "EnumBaseTypeName".
 */
using System.Xml.Serialization;

namespace PelnoNia.Generator.TypeList
{
    /// <summary>
    /// 枚举列的参数：枚举名及其基础类型
    /// </summary>
    public class EnumObjectParameter : ColumnTypeParameter
    {
        private string mEnumName;
        /// <summary>
        /// 枚举名
        /// </summary>
        [XmlAttribute]
        public string EnumName
        {
            get { return mEnumName; }
            set { mEnumName = value; }
        }

        private string mEnumBaseTypeName;
        /// <summary>
        /// 枚举的基础类型，如 System.Int16、System.Int32、System.String
        /// </summary>
        [XmlAttribute]
        public string EnumBaseTypeName
        {
            get { return mEnumBaseTypeName; }
            set { mEnumBaseTypeName = value; }
        }

        public EnumObjectParameter()
        {
            EnumName = "";
            // Defaults to an empty name with base type "System.Int16".
            EnumBaseTypeName = typeof(System.Int16).FullName;
        }

        public override void Serial(ParameterStringManager manager)
        {
            manager.WriteAttibute("EnumName", EnumName);
            manager.WriteAttibute("EnumBaseTypeName", EnumBaseTypeName);
        }

        public override void DeSerial(ParameterStringManager manager)
        {
            // These keys must match the ones Serial writes, or the values won't be read back.
            EnumName = manager.ReadAttibute("EnumName");
            EnumBaseTypeName = manager.ReadAttibute("EnumBaseTypeName");
        }
    }
}
