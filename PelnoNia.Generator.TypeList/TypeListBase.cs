/*
 * Defines simple column types (string, boolean, 16-bit integer and decimal) by overriding
 * ColumnType members for the type name, the .NET type name, whether a length is needed and whether
 * the type can be a primary key. Of these, only String adds a parameter object, a settings
 * control, a sized documentation type and extra setter code built with CodeDom.
 */
using System.CodeDom;

namespace PelnoNia.Generator.TypeList
{
    /// <summary>
    /// 字符串
    /// </summary>
    public class String : ColumnType
    {
        public String()
        {
        }
        public override string TypeName
        {
            get { return "String"; }
        }
        public override string DotNetTypeName
        {
            get { return "System.String"; }
        }

        public override bool NeedLength
        {
            get { return true; }
        }
        /// <summary>
        /// The length used when none is given: 50 characters.
        /// </summary>
        public override int DefaultLength
        {
            get { return 50; }
        }

        /// <summary>
        /// Uses the property's own length; for example, Length 80 gives "nvarchar(80)".
        /// </summary>
        public override string GetDocDbTypeName(MemberProperty pProperty)
        {
            return string.Format("nvarchar({0})", pProperty.Length);
        }
        public override bool CanPrimaryKey
        {
            get { return true; }
        }

        /// <summary>
        /// 字符串主键由程序赋值
        /// </summary>
        public override string IDAccessDescript
        {
            get { return "assigned"; }
        }

        public override bool NeedBuildCustomShowControl
        {
            get { return true; }
        }

        public override ColumnTypeParameter NewParameter()
        {
            return new StringParameter();
        }

        /// <summary>
        /// Assembly-qualified name of the parameter class: the full type name, then the assembly
        /// name after the comma.
        /// </summary>
        public override string ParameterAssembly
        {
            get
            {
                return "PelnoNia.Generator.TypeList.StringParameter,PelnoNia.Generator.TypeList";
            }
        }

        public override ColumnTypeUserControl BuildCustomShowControl(MemberProperty pProperty)
        {
            return new StringCustomControl();
        }

        /// <summary>
        /// ForbidEmpty 时，set 拒绝 null 或 '' 值
        /// </summary>
        public override void BuildCodeMemoberSetStatement(CodeStatementCollection pCode, MemberProperty pProperty, string pPrivateProperty)
        {
            // Loads the property's stored settings into a new StringParameter; ForbidEmpty decides
            // whether the check is emitted.
            StringParameter para = new StringParameter();
            pProperty.DeSerialColumnTypeParameter(para);
            if (para.ForbidEmpty)
            {
                // Builds the condition value == null || value.Length == 0. The null test comes
                // first, and BooleanOr becomes a short-circuit or in C#, so Length is never read
                // on null.
                CodeExpression isEmpty = new CodeBinaryOperatorExpression(
                    new CodeBinaryOperatorExpression(new CodePropertySetValueReferenceExpression(),
                        CodeBinaryOperatorType.IdentityEquality, new CodePrimitiveExpression(null)),
                    CodeBinaryOperatorType.BooleanOr,
                    new CodeBinaryOperatorExpression(
                        new CodePropertyReferenceExpression(new CodePropertySetValueReferenceExpression(), "Length"),
                        CodeBinaryOperatorType.ValueEquality, new CodePrimitiveExpression(0)));
                // The exception message is the property name followed by a text saying that it
                // must not be empty.
                pCode.Add(new CodeConditionStatement(isEmpty,
                    new CodeThrowExceptionStatement(new CodeObjectCreateExpression("System.ArgumentException",
                        new CodePrimitiveExpression(pProperty.PropertyName + "不能为空")))));
            }
            // The check is added before the base method's statements, so it runs before anything
            // those statements do.
            base.BuildCodeMemoberSetStatement(pCode, pProperty, pPrivateProperty);
        }
    }

    /// <summary>
    /// 布尔值
    /// </summary>
    public class Boolean : ColumnType
    {
        public Boolean()
        {
        }
        public override string TypeName
        {
            get { return "Boolean"; }
        }
        public override string DotNetTypeName
        {
            get { return "System.Boolean"; }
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

    /// <summary>
    /// 16 Bit Integer
    /// </summary>
    public class Int16 : ColumnType
    {
        public Int16()
        {
        }
        public override string TypeName
        {
            get { return "Int16"; }
        }
        public override string DotNetTypeName
        {
            get { return "System.Int16"; }
        }
        public override bool NeedLength
        {
            get { return false; }
        }
        /// <summary>
        /// Int16 can be a primary key, unlike Boolean and Decimal.
        /// </summary>
        public override bool CanPrimaryKey
        {
            get { return true; }
        }
    }

    /// <summary>
    /// 十进制数
    /// </summary>
    public class Decimal : ColumnType
    {
        public Decimal()
        {
        }
        public override string TypeName
        {
            get { return "Decimal"; }
        }
        public override string DotNetTypeName
        {
            get { return "System.Decimal"; }
        }
        /// <summary>
        /// Neither a length nor a precision is asked for.
        /// </summary>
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
