/*
 * Base description of a column type, used to turn one MemberProperty into generated code and into
 * a mapping XML element. Each virtual member gives a default that subclasses override. TypeName
 * feeds the default .NET, mapping and document type names, as well as ToString, Equals and
 * GetHashCode, so two instances with the same TypeName count as the same type.
 * BuildCodeMemberProperty hands the property to the CodeGenerator, the get and set builders emit
 * plain field access, and BuildHbmElement fills a mapping element from the property's flags.
 */
using System;
using System.CodeDom;
using System.Xml;

namespace PelnoNia.Generator
{
    public class ColumnType
    {
        private string tableName;

        public ColumnType()
        {
        }

        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }

        /// <summary>
        /// Base value; overriding it changes every name derived from it, along with equality and
        /// the hash code.
        /// </summary>
        public virtual string TypeName { get { return "ColumnType"; } }

        public virtual string GetHbmTypeName(MemberProperty pProperty, bool pIsDotnet2)
        {
          return TypeName;
        }

        public virtual string DotNetTypeName { get { return TypeName; } }

        public virtual string GetDotNetTypeName(MemberProperty pProperty, bool pIsDotnet2)
        {
          return DotNetTypeName;
        }

        public virtual string GetDocDbTypeName(MemberProperty pProperty)
        {
            return TypeName;
        }

        public virtual string GetDocDbRelationName(MemberProperty pProperty, out String pFieldName)
        {
            pFieldName = "";
            return "";
        }

        public virtual bool HasCustomeDotNetTypeMemberAttributes()
        {
            return false;
        }

        /// <summary>
        /// In CodeDom, Public combined with Final yields a public non-virtual member.
        /// </summary>
        public virtual MemberAttributes GetDotNetTypeMemberAttributes(MemberProperty pProperty)
        {
            return MemberAttributes.Public | MemberAttributes.Final;
        }

        public virtual bool Validate(MemberProperty pProperty)
        {
            return true;
        }

        /// <summary>
        /// The base returns null, so no parameter object exists unless a subclass supplies one.
        /// </summary>
        public virtual ColumnTypeParameter NewParameter()
        {
            return null;
        }

        public virtual string ParameterAssembly
        {
            get { return null; }
        }

        public virtual string ElementPreFix
        {
            get { return "property"; }
        }

        public virtual string GetElementPreFix(MemberProperty pProperty)
        {
            return ElementPreFix;
        }

        public virtual void AddElementAdditionAttribute(XmlElement pXmlElement,
            MemberProperty pProperty) { }

        public virtual string IDAccessDescript
        {
            get { return "native"; }
        }

        public override string ToString()
        {
            return TypeName;
        }

        /// <summary>
        /// Compares only TypeName, not the runtime class, so instances of different subclasses that
        /// report the same TypeName are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            ColumnType _obj = obj as ColumnType;
            if (_obj == null) return false;
            if (this.TypeName == _obj.TypeName) return true;
            else return false;
        }

        /// <summary>
        /// Hashes the same TypeName that Equals compares, so equal objects get equal hash codes in
        /// dictionaries and sets.
        /// </summary>
        public override int GetHashCode()
        {
            return TypeName.GetHashCode();
        }

        /// <summary>
        /// Base defaults: no length, a column is needed, and the type cannot be a primary key.
        /// </summary>
        public virtual bool NeedLength { get { return false; } }

        public virtual Int32 DefaultLength { get { return 0; } }

        public virtual bool NotNeedColumn { get { return false; } }

        public virtual bool CanPrimaryKey { get { return false; } }

        public virtual XmlElement ExportHbmDescript(MemberProperty pProperty) { return null; }

        public virtual void BuildCodeMemberProperty(CodeGenerator pCodeGenerator, MemberProperty pProperty)
        {
            pCodeGenerator.AddMemberProperty(pProperty);
        }

        public virtual void BuildCodeMemoberGetStatement(CodeStatementCollection pCode,
            MemberProperty pProperty, String pPrivateProperty)
        {
            // Emits "return this.<field>;" where the field name is pPrivateProperty.
            pCode.Add(new CodeMethodReturnStatement(
                new CodeFieldReferenceExpression(
                new CodeThisReferenceExpression(), pPrivateProperty)));
        }

        public virtual void BuildCodeMemoberSetStatement(CodeStatementCollection pCode,
            MemberProperty pProperty, String pPrivateProperty)
        {
            // Emits "this.<field> = value;" using the setter's implicit value.
            pCode.Add(new CodeAssignStatement(
                new CodeFieldReferenceExpression(
                new CodeThisReferenceExpression(), pPrivateProperty),
                new CodePropertySetValueReferenceExpression()));
        }

        public virtual void BuildHbmElement(XmlElement pXmlElement,
            MemberProperty pProperty, bool pIsDotnet2)
        {
            // The name attribute is always written; the other attributes appear only when their
            // condition or flag holds.
            pXmlElement.SetAttribute("name", pProperty.PropertyName);
            // The column attribute is written only when ColumnName is non-empty and differs from
            // PropertyName; e.g. property Age with column Age omits it, while column AGE_COL
            // writes column="AGE_COL".
            if (pProperty.ColumnName != "" && pProperty.ColumnName != pProperty.PropertyName)
              pXmlElement.SetAttribute("column", pProperty.ColumnName);
            pXmlElement.SetAttribute("type", GetHbmTypeName(pProperty, pIsDotnet2));
            if (pProperty.IsUnique) pXmlElement.SetAttribute("unique", "true");
            if (pProperty.NotNull) pXmlElement.SetAttribute("not-null", "true");
            // Base NeedLength is false, so length appears only for subclasses that override it to
            // true.
            if (this.NeedLength) pXmlElement.SetAttribute("length", pProperty.Length.ToString());
            if (pProperty.IgnoreUpdate) pXmlElement.SetAttribute("update", "false");
            if (pProperty.IgnoreInsert) pXmlElement.SetAttribute("insert", "false");
        }

        public virtual CodeAttributeDeclaration GetPropertyCodeAttribute(
            MemberProperty pProperty)
        {
            return null;
        }

        #region /* 自定义显示界面控件 **/

        public virtual ColumnTypeUserControl BuildCustomShowControl(MemberProperty pProperty)
        {
            return null;
        }

        public virtual bool NeedBuildCustomShowControl
        {
            get { return false; }
        }

        #endregion

        private String getNullTypeName(String pTypeName, Boolean pNotNull)
        {
            if (pNotNull) return pTypeName;
            else
            {
                switch (pTypeName)
                {
                    case "System.Int16":
                    case "System.Int32":
                    case "System.DateTime":
                        return pTypeName + "?";
                    default: return pTypeName;
                }
            }
        }
    }
}
