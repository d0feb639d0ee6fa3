/*
 * Describes one mapped property of an entity: property and column names, column type, flags and
 * custom attributes, all serialized to XML. The column type is kept both as a ColumnType object
 * and as its name, and setting either one updates the other. Only the name is serialized, so
 * loading resolves it through the ColumnTypes registry. Type parameters are held as a
 * "key=value;..." string through ParameterStringManager, and code and hbm export are delegated to
 * the ColumnType.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;

namespace PelnoNia.Generator {
    public class MemberProperty {

        /// <summary>
        /// Setting ColumnType here also fills ColumnTypeName through its setter; ColumnName starts
        /// empty, so it reads back as PropertyName.
        /// </summary>
        public MemberProperty() {
            PropertyName = "";
            ColumnName = "";
            this.ColumnType = new ColumnTypeNotDefine();
            DocDescription = "";
            NotNull = false;
            this.ColumnTypeParameter = null;
            CustomAttributes = new List<MemberProperyCustomAttribute>();
        }

        #region 浏览
        private string mUnSaveValue;
        public string UnSaveValue
        {
            get { return mUnSaveValue; }
            set { mUnSaveValue = value; }
        }

        private ColumnType mColumnType;
        [XmlIgnore]
        public ColumnType ColumnType {
            get { return mColumnType; }
            // value must not be null; the stored name comes from the type's ToString.
            set { 
                mColumnType = value;
                mColumnTypeName = mColumnType.ToString();
            }
        }

        private string mColumnTypeName;
        [XmlAttribute("ColumnType")]
        public string ColumnTypeName {
            get { return mColumnTypeName; }
            // Runs during XML loading. A name not yet registered in ColumnTypes resolves to a new
            // ColumnTypeNotDefine, so custom types registered later do not attach to properties
            // that were already read.
            set {
                mColumnTypeName = value;
                mColumnType = ColumnTypes.GetType(mColumnTypeName);
            }
        }

        private string mColumnTypeParameter;
        [XmlElement("Parameter")]
        public string ColumnTypeParameter {
            get { return mColumnTypeParameter; }
            set { mColumnTypeParameter = value; }
        }

        private string mPropertyName;
        [XmlAttribute]
        public string PropertyName {
            get { return mPropertyName; }
            set { mPropertyName = value; }
        }

        private string mColumnName;
        [XmlAttribute]
        public string ColumnName {
            // An empty stored column name falls back to PropertyName; a null stored name is
            // returned as null.
            get { if (mColumnName == "")return PropertyName;else return mColumnName; }
            set { mColumnName = value; }
        }

        private int mLength;
        [XmlAttribute]
        public int Length {
            get { return mLength; }
            set { mLength = value; }
        }

        private bool mIsPrimaryKey;
        [XmlAttribute]
        public bool IsPrimaryKey {
            get { return mIsPrimaryKey; }
            set { mIsPrimaryKey = value; }
        }

        private bool mUnique;
        [XmlAttribute]
        public bool IsUnique {
            get { return mUnique; }
            set { mUnique = value; }
        }

        private bool mNotNull;
        [XmlAttribute]
        public bool NotNull {
            get { return mNotNull; }
            set { mNotNull = value; }
        }

        private string mDocDescription;
        public string DocDescription {
            get { return mDocDescription; }
            set { mDocDescription = value; }
        }

        private string mMemo;
        public string Memo {
            get { return mMemo; }
            set { mMemo = value; }
        }

        private bool mIsXmlIg;
        [XmlAttribute]
        public bool IsXmlIg
        {
            get { return mIsXmlIg; }
            set { mIsXmlIg = value; }
        }
        #endregion 浏览
        #region "可忽略"
        private bool ignoreUpdate;
        [XmlAttribute]
        public bool IgnoreUpdate {
            get { return ignoreUpdate; }
            set { ignoreUpdate = value; }
        }
        private bool ignoreInsert;
        [XmlAttribute]
        public bool IgnoreInsert {
            get { return ignoreInsert; }
            set { ignoreInsert = value; }
        }
        #endregion "可忽略"

        #region CustomAttribute
        private bool mIsUseCustomAttr;
        [XmlAttribute("UseCustomAttr")]
        public bool IsUseCustomAttr {
            get { return mIsUseCustomAttr; }
            set { mIsUseCustomAttr = value; }
        }

        private List<MemberProperyCustomAttribute> mCustomAttr;
        [XmlArrayItem("Attribute")]
        public List<MemberProperyCustomAttribute> CustomAttributes {
            get { return mCustomAttr; }
            set { mCustomAttr = value; }
        }

        /// <summary>
        /// Get-or-create: the first attribute with a matching Name is returned, and an unknown name
        /// appends a new attribute (IsUsed true) to CustomAttributes, so a lookup alone can change
        /// the list.
        /// </summary>
        public MemberProperyCustomAttribute GetCustomAttribute(string pName) {
            foreach (MemberProperyCustomAttribute att in CustomAttributes) {
                if (att.Name == pName) return att;
            }

            MemberProperyCustomAttribute custAttr = new MemberProperyCustomAttribute();
            custAttr.Name = pName;
            CustomAttributes.Add(custAttr);
            return custAttr;
        }

        public void RemoveCustomAttribute(MemberProperyCustomAttribute pAttr) {
            CustomAttributes.Remove(pAttr);
        }
        #endregion
        #region "列类型"

        /// <summary>
        /// The parameter object writes its values into a new ParameterStringManager, and the
        /// resulting text, such as "a=1;b=2", replaces ColumnTypeParameter.
        /// </summary>
        public void SerialColumnTypeParameter(ColumnTypeParameter pColumnTypeParameter) {
            ParameterStringManager psm = new ParameterStringManager();
            pColumnTypeParameter.Serial(psm);
            this.ColumnTypeParameter = psm.ToString();
        }

        /// <summary>
        /// Reverses SerialColumnTypeParameter: the stored string is parsed and the parameter object
        /// reads its values from it; a null or empty string gives it no keys.
        /// </summary>
        public void DeSerialColumnTypeParameter(ColumnTypeParameter pColumnTypeParameter) {
            ParameterStringManager psm = new ParameterStringManager(this.ColumnTypeParameter);
            pColumnTypeParameter.DeSerial(psm);
        }
        #region 输出到其他格式的代码
        public void ExportToClass(CodeGenerator pCodeGenerator) {
            ColumnType.BuildCodeMemberProperty(pCodeGenerator, this);
        }

        /// <summary>
        /// Both steps go to the current ColumnType and work on the same element: the element is
        /// built first, then extra attributes are added.
        /// </summary>
        public void ExportToXmlElement(XmlElement pXmlElement, bool pIsDotnet2) {
            ColumnType.BuildHbmElement(pXmlElement, this,pIsDotnet2);
            ColumnType.AddElementAdditionAttribute(pXmlElement, this);
        }
        #endregion
        #endregion


        public override string ToString()
        {
 	        return PropertyName;
        }
        /// <summary>
        /// Equality uses ColumnName, which falls back to PropertyName, so two properties mapped to
        /// the same column are equal whatever their types.
        /// </summary>
        public override bool Equals(object obj)
        {
            MemberProperty p = obj as MemberProperty;
            if (p != null && p.ColumnName == this.ColumnName) return true;
            return false;
        }

        public override int GetHashCode()
        {
            return ColumnName == null ? 0 : ColumnName.GetHashCode();
        }


        #region "操作符, 用于排序目的(这两个操作符，只用于排序)"
        /// <summary>
        /// Orders by PropertyName using isMax.
        /// </summary>
        public static bool operator >(MemberProperty pObj, MemberProperty pObj2) {
            return isMax(pObj.PropertyName, pObj2.PropertyName);
        }

        public static bool operator <(MemberProperty pObj, MemberProperty pObj2) {
            return isMax(pObj2.PropertyName, pObj.PropertyName);
        }

        /// <summary>
        /// Same ordinal rule as in FrogObject: "Name" &gt; "Nam" is true because index 3 passes the
        /// end of the second string, and equal strings compare false in both directions.
        /// </summary>
        private static bool isMax(string str, string str2) {
            for (int i = 0; i < str.Length; i++) {
                if (str2.Length <= i) return true;

                if (str[i] > str2[i]) return true;
                if (str[i] < str2[i]) return false;
            }
            return false;
        }
        #endregion

    }
}
