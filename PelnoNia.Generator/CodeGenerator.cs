/*
 * Builds one C# class or interface as a CodeDom tree and renders it as text. The constructor
 * creates a compile unit holding one namespace, with fixed imports and a header comment, and one
 * type declaration. Callers then set names and docs and add base types, imports, constructor
 * statements and properties; for each property its column type decides the type name, the accessor
 * bodies and some attributes. GenerateCode adds the default constructor, renders the unit through
 * the given provider, and then either cuts out the class body or wraps it in region marker lines,
 * passing the text through any filters in order. The static Is* helpers and GetFrogCodeString
 * classify or trim lines of such text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.CodeDom;
using System.Reflection;
using System.CodeDom.Compiler;
using System.IO;
using PelnoNia.Generator.CodeAttribute;

namespace PelnoNia.Generator
{
    /// <summary>
    /// 编程器。
    /// </summary>
    public class CodeGenerator
    {

        #region 减少错误的常量设置
        /// <summary>
        /// 注释字符串
        /// </summary>
        public const String COMMENT_STRING =
            "---Frog------------------------------\r\n NHibernate代码成器Frog.\r\n  \r\n 来自brideVo[lanvivo@yahoo.com.cn]\r\n 2006.03  \r\n =====================================";

        /// <summary>
        /// 类定义定义开始。
        /// </summary>
        public const String CLASS_STATEMENT_START = "#region NHFrog自维护属性，请不要使用代码编程器";

        /// <summary>
        /// 类定义定义结束。
        /// </summary>
        public const String CLASS_STATEMENT_END = "#endregion //自维护属性结束";
        #endregion

        #region 字段
        //公共CodeDom的私有变量
        /// <summary> CodeCompileUnit变量。</summary>
        private CodeCompileUnit _codeUnit;
        /// <summary> 构造函数。</summary>
        private CodeConstructor _defaultConstructor;
        /// <summary> 类申明变量。</summary>
        private CodeTypeDeclaration _class;
        /// <summary> 命名空间变量。</summary>
        private CodeNamespace _Namespace;

        //所有的基类和接口
        /// <summary> 基类和接口列表。</summary>
        private System.Collections.ArrayList _baseTypes;

        //是否为2.0框架
        private bool mFramework2_0;
        /// <summary>
        /// When true, AddMemberProperty gives every property plain Public attributes. This
        /// overrides both the Public|Final default and any attributes the column type supplies.
        /// </summary>
        private bool mDefaultLazy;
        /// <summary>
        /// The filters that GenerateCode runs; an empty collection returns the rendered text
        /// unchanged.
        /// </summary>
        private CodeFilterCollection mCodeFilters;
        #endregion

        #region ctor

        /// <summary>
        /// 类生成器的构造函数
        /// </summary>
        public CodeGenerator()
        {
            _baseTypes = new System.Collections.ArrayList();
            _codeUnit = new CodeCompileUnit();
            _defaultConstructor = new CodeConstructor();
            _class = new CodeTypeDeclaration();
            _Namespace = new CodeNamespace();
            this.CodeFilters = new CodeFilterCollection();

            _Namespace.Comments.Clear();
            // The header comment begins with the ---Frog--- marker. IsStartFrog later finds that
            // marker, so GetFullCodeString and GetFrogCodeString can drop every line the provider
            // writes before it.
            _Namespace.Comments.Add(new CodeCommentStatement(COMMENT_STRING));
            _Namespace.Imports.Add(new CodeNamespaceImport("System"));
            _Namespace.Imports.Add(new CodeNamespaceImport("System.Collections"));
            _Namespace.Imports.Add(new CodeNamespaceImport("System.Xml.Serialization"));
            // ClassDeclarate is virtual, so in SimpleInterfaceGenerator this call already reaches
            // the override and registers the interface declaration rather than _class. The
            // namespace keeps this same object, so later changes to the declaration show in the
            // output.
            _Namespace.Types.Add(ClassDeclarate);

            _codeUnit.Namespaces.Clear();
            // The compile unit holds exactly this one namespace, and everything the generator
            // emits lives inside it.
            _codeUnit.Namespaces.Add(_Namespace);

        }
        #endregion

        #region 属性

        /// <summary>
        /// 获得编程单元。
        /// </summary>
        public CodeCompileUnit CompileUnit
        {
            get
            {
                // This is the live tree, so changes made through it affect later GenerateCode
                // output.
                return _codeUnit;
            }
        }

        /// <summary>
        /// 类定义。
        /// </summary>
        public virtual CodeTypeDeclaration ClassDeclarate
        {
            get
            {
                return _class;
            }
        }

        /// <summary>
        /// 构造函数。
        /// </summary>
        public virtual CodeConstructor Constructor
        {
            get
            {
                // The same constructor object collects the statements from AddConstructorStatement
                // and, inside GenerateCode, the initProperty() call and its place in the class.
                return _defaultConstructor;
            }
        }

        /// <summary>
        /// 命名空间。
        /// </summary>
        public virtual string NamespaceName
        {
            get
            {
                return _Namespace.Name;
            }

            set
            {
                _Namespace.Name = value;
            }
        }

        /// <summary>
        /// 类名称。
        /// </summary>
        public String ClassName
        {
            get
            {
                // Reads and writes go through the virtual ClassDeclarate, so in the interface
                // generator they name the interface declaration.
                return ClassDeclarate.Name;
            }
            set
            {
                ClassDeclarate.Name = value;
            }
        }

        /// <summary>
        /// 是否为接口
        /// </summary>
        public virtual bool IsInterface
        {
            get
            {
                // The base generator always builds a class. While this is false, GenerateCode and
                // AddMemberProperty produce backing fields, the default constructor and the
                // initProperty stub.
                return false;
            }
        }

        /// <summary>
        /// 生成2.0泛型的类
        /// </summary>
        public bool Framework2_0
        {
            get
            {
                return this.mFramework2_0;
            }
            set
            {
                this.mFramework2_0 = value;
            }
        }

        /// <summary>
        /// 设置属性的默认级连方式
        /// </summary>
        public bool DefaultLazy
        {
            get
            {
                return this.mDefaultLazy;
            }
            set
            {
                this.mDefaultLazy = value;
            }
        }

        /// <summary>
        /// 类的注释
        /// </summary>
        public String ClassDoc
        {
            set
            {
                // Clears every existing comment on the type and writes a three-line XML summary
                // block; setting it again replaces the block rather than adding to it.
                String tDoc = value;
                ClassDeclarate.Comments.Clear();
                ClassDeclarate.Comments.AddRange(
                    new CodeCommentStatement[] 
                    {
                        new CodeCommentStatement(new CodeComment("<summary>", true)) ,
                        new CodeCommentStatement(new CodeComment(tDoc, true)) ,
                        new CodeCommentStatement(new CodeComment("</summary>", true))    
                    }
                    );
            }
        }

        /// <summary>
        /// Assigning null makes GenerateCode throw when it reads Count.
        /// </summary>
        public CodeFilterCollection CodeFilters
        {
            get
            {
                return this.mCodeFilters;
            }
            set
            {
                this.mCodeFilters = value;
            }
        }

        #endregion

        #region public virtual method

        /// <summary>
        /// 增加父类。
        /// <param name="pBaseTypeName">父类名字。</param>
        /// </summary>
        public void AddBaseType(String pBaseTypeName)
        {
            // Each call appends one base type reference, in call order, with no duplicate check.
            ClassDeclarate.BaseTypes.Add(new CodeTypeReference(pBaseTypeName));
        }

        /// <summary>
        /// 添加一个包引用。
        /// </summary>
        /// <param name="pNameSpaceString">
        /// 包引用的完全限定名。
        /// </param>
        public virtual void AddImports(String pNameSpaceString)
        {
            // Appends to the System, System.Collections and System.Xml.Serialization imports added
            // by the constructor; duplicates are not checked.
            CodeNamespaceImport NS = new CodeNamespaceImport(pNameSpaceString);
            _Namespace.Imports.Add(NS);
        }

        /// <summary>
        /// 构造代码生成器的构造函数中新增内容
        /// </summary>
        /// <param name="pCodeExpression"></param>
        public virtual void AddConstructorStatement(String pCodeExpression)
        {
            // The text is inserted verbatim as an expression statement, so it must be valid code
            // for the target provider. Statements added here come before the initProperty() call
            // that generateDefaultConstructor appends later.
            CodeSnippetExpression tExp = new CodeSnippetExpression(pCodeExpression);
            this.Constructor.Statements.Add(tExp);
        }

        /// <summary>
        /// 增加对象属性
        /// </summary>
        public virtual void AddMemberProperty(MemberProperty pProperty)
        {
            // The column type maps the property to a .NET type name, taking Framework2_0 into
            // account. A null or empty name skips the property entirely, so neither a field nor a
            // property is added.
            string tPropertyTypeString = pProperty.ColumnType.GetDotNetTypeName(pProperty, this.Framework2_0);
            if (tPropertyTypeString == null || tPropertyTypeString == "") return;

            string docDescription = "";
            // An empty description falls back to the property name. For example, property "Age"
            // with no description gets doc text built from "Age".
            if (pProperty.DocDescription == "")
                docDescription = pProperty.PropertyName;
            else
                docDescription = pProperty.DocDescription;
            // With the default naming, property "Age" is backed by field "mAge". The same name
            // goes to the column type so that the accessor bodies it builds refer to that field.
            string tPrivateName = this.GetPropertyPrivateName(pProperty.PropertyName);


            CodeTypeDeclaration tClass = this.ClassDeclarate;

            CodeMemberProperty tProperty = new CodeMemberProperty();

            CodeMemberField tField = null;
            // Interfaces cannot hold fields, so the backing field exists only for class
            // generators.
            if (!IsInterface)
            {
                //private变量的定义
                tField =
                new CodeMemberField(tPropertyTypeString, tPrivateName);

                tField.Comments.Add(new CodeCommentStatement(docDescription + "的私有变量"));

                // UnSaveValue becomes a verbatim initializer, so "-1" writes the field initialized
                // to -1. A null or empty value leaves the field with no initializer.
                if (!string.IsNullOrEmpty(pProperty.UnSaveValue))
                    tField.InitExpression = new CodeSnippetExpression(pProperty.UnSaveValue);

                tClass.Members.Add(tField);
            }

            //属性的定义
            tProperty.Name = pProperty.PropertyName;

            // The C# provider writes Public plus Final as a public non-virtual property. A column
            // type with its own member attributes replaces this default.
            MemberAttributes tMemberAttrs = MemberAttributes.Public | MemberAttributes.Final;
            if (pProperty.ColumnType.HasCustomeDotNetTypeMemberAttributes())
            {
                tMemberAttrs = pProperty.ColumnType.GetDotNetTypeMemberAttributes(pProperty);
            }
            // DefaultLazy overrides both choices with Public alone, which the C# provider writes
            // as public virtual.
            if (this.DefaultLazy)
                tProperty.Attributes = MemberAttributes.Public;
            else
                tProperty.Attributes = tMemberAttrs;

            tProperty.HasGet = true;
            // The column type fills the getter and setter bodies, always reading and writing
            // through tPrivateName. Both accessors are declared in every case, including
            // interfaces.
            pProperty.ColumnType.BuildCodeMemoberGetStatement(tProperty.GetStatements, pProperty, tPrivateName);

            tProperty.HasSet = true;
            pProperty.ColumnType.BuildCodeMemoberSetStatement(tProperty.SetStatements, pProperty, tPrivateName);
            tProperty.Type = new CodeTypeReference(tPropertyTypeString);

            tProperty.Comments.AddRange(
            new CodeCommentStatement[] { new CodeCommentStatement(new CodeComment("<summary>", true)),
							new CodeCommentStatement(new CodeComment("获取、设置 " + docDescription, true)),
							new CodeCommentStatement(new CodeComment("</summary>", true)) }
							);

            //生成自定义属性
            if (pProperty.IsUseCustomAttr)
            {
                // Custom attributes are emitted only when the property enables them. Even then, an
                // entry counts only if it is marked used, its name resolves to a generator in
                // CodeAttributeContext.Current, and that generator returns a declaration; anything
                // else is skipped without notice.
                foreach (MemberProperyCustomAttribute tCustomAttr in pProperty.CustomAttributes)
                {
                    if (!tCustomAttr.IsUsed)
                        continue;
                    CodeAttributeGenerator tAttributeGen = CodeAttributeContext.Current.GetGenerator(tCustomAttr.Name);
                    if (tAttributeGen != null)
                    {
                        CodeAttributeDeclaration tAttributeDec = tAttributeGen.Generator(pProperty, tCustomAttr.Name, tCustomAttr.Paramater);
                        if (tAttributeDec != null)
                            tProperty.CustomAttributes.Add(tAttributeDec);
                    }
                }
            }


            // The property joins the class before the system and XmlIgnore attributes are
            // attached. This still works because the class holds the same property object, and
            // those attributes end up after the custom ones.
            tClass.Members.Add(tProperty);

            //生成系统属性
            CodeAttributeDeclaration tSystemAttr = pProperty.ColumnType.GetPropertyCodeAttribute(pProperty);
            if (tSystemAttr != null)
                tProperty.CustomAttributes.Add(tSystemAttr);

            CodeAttributeDeclaration tXmlIg;
            // [XmlIgnore] resolves through the System.Xml.Serialization import that the
            // constructor adds.
            if (pProperty.IsXmlIg)
            {
                tXmlIg = new CodeAttributeDeclaration("XmlIgnore");
                tProperty.CustomAttributes.Add(tXmlIg);
            }
        }

        /// <summary>
        /// Returns the nullable form only for nullable columns of the three listed types. For
        /// example, ("System.Int32", false) gives "System.Int32?", while ("System.Int32", true) and
        /// ("System.String", false) come back unchanged.
        /// </summary>
        private string getMemberProertyNullTypeName(string pTypeName, bool pNotNull)
        {
            if (pNotNull)
                return pTypeName;

            switch (pTypeName)
            {
                case "System.Int16":
                case "System.Int32":
                case "System.DateTime":
                    return pTypeName + "?";
                default:
                    return pTypeName;
            }
        }

        /// <summary>
        /// 产生代码。
        /// </summary>
        /// <param name="pCodeProvider">
        /// CodeDom编程驱动器。
        /// </param>
        /// <param name="isReplace">是否只取类定义内的代码</param>
        /// <returns></returns>
        public virtual string GenerateCode(CodeDomProvider pCodeProvider, bool isReplace)
        {
            // Interfaces get no constructor. For classes, the default constructor and its
            // initProperty() call are appended to the class before rendering.
            if (!IsInterface)
                this.generateDefaultConstructor();

            // With no filters the result is the plain text: the class body alone when isReplace is
            // true, otherwise the full file with region markers.
            if (this.CodeFilters.Count == 0)
            {
                return this.GetCodeString(pCodeProvider, isReplace);
            }
            else
            {
                string tCode = "";
                for (int i = 0; i < this.CodeFilters.Count; i++)
                {
                    ICodeFilter tFilter = this.CodeFilters[i];
                    switch (tFilter.FilterMthod)
                    {
                        // CodeString filters transform text. The first one, and any one reached
                        // while the text is still empty, starts from freshly rendered code; later
                        // ones receive the previous filter's result.
                        case CodeFilterMethods.CodeString:
                            if (tCode == "")
                                tCode = this.GetCodeString(pCodeProvider, isReplace);
                            tCode = tFilter.GetCode(tCode, isReplace);
                            break;
                        // CodeGenerator filters read the generator itself, and their output
                        // replaces any text earlier filters produced. For example, [CodeString A,
                        // CodeGenerator B] returns only B's result.
                        case CodeFilterMethods.CodeGenerator:
                            tCode = tFilter.GetCode(this, isReplace);
                            break;
                        // Filters with any other method are skipped. If no filter produces text,
                        // the result is an empty string.
                        default:
                            break;
                    }
                }

                return tCode;
            }
        }

        #endregion

        /// <summary>
        /// 获取私有变量的名称
        /// </summary>
        /// <param name="pPropertyName"></param>
        /// <returns></returns>
        public virtual string GetPropertyPrivateName(string pPropertyName)
        {
            // Prefixes "m", so "Name" maps to "mName". AddMemberProperty uses this one mapping
            // both for the field it declares and for the name it passes to the accessor builders,
            // so an override changes the field and the accessor code together.
            return "m" + pPropertyName;
        }

        #region private method

        /// <summary>
        /// 生成默认构造函数。
        /// </summary>
        private void generateDefaultConstructor()
        {
            // The constructor is public and carries a summary doc block.
            _defaultConstructor.Attributes = MemberAttributes.Public;
            _defaultConstructor.Comments.AddRange(
                new CodeCommentStatement[] { 
                    new CodeCommentStatement(new CodeComment("<summary>", true)) ,
                    new CodeCommentStatement(new CodeComment("构造函数", true)),
										new CodeCommentStatement(new CodeComment("</summary>", true)) }
                );
            ClassDeclarate.Members.Add(_defaultConstructor);

            // The call targets the initProperty method that GetFullCodeString writes after the
            // region end marker.
            String tCode = "initProperty()";
            CodeSnippetExpression tExp = new CodeSnippetExpression(tCode);
            _defaultConstructor.Statements.Add(tExp);
        }

        /// <summary>
        /// 取得字符串。
        /// </summary>
        /// <param name="pCodeProvider"></param>
        /// <returns></returns>
        private String getCodeString(CodeDomProvider pCodeProvider)
        {
            CodeDomProvider tCodeProvider = pCodeProvider;
            StringWriter sw = new StringWriter();
            CodeGeneratorOptions tGeneratorOptions = new CodeGeneratorOptions();
            // C bracing puts every brace on its own line. The line-by-line brace counting in
            // GetClassStatment and GetFullCodeString depends on that layout.
            tGeneratorOptions.BracingStyle = "C";
            pCodeProvider.GenerateCodeFromCompileUnit(_codeUnit, sw, tGeneratorOptions);

            return sw.ToString();
        }

        #endregion

        #region 用以产生Frog代码的方法
        /// <summary>
        /// 取得Frog内存储的字符串。
        /// </summary>
        /// <param name="pCodeProvider"></param>
        /// <param name="isReplace">是否替换类定义内的代码</param>
        /// <returns></returns>
        public string GetCodeString(CodeDomProvider pCodeProvider, bool isReplace)
        {
            // true returns only the class body; false returns the file from the Frog header
            // onwards, with region markers.
            if (isReplace)
                return this.GetClassStatment(pCodeProvider);
            else
                return this.GetFullCodeString(pCodeProvider);
        }

        /// <summary>
        /// 获取类定义的内容
        /// </summary>
        /// <param name="pCodeProvider"></param>
        /// <returns></returns>
        public string GetClassStatment(CodeDomProvider pCodeProvider)
        {
            // Returns only the lines strictly inside the first class or interface declaration. The
            // declaration line and the type's own braces are left out.
            String tCode = getCodeString(pCodeProvider);

            //状态标记：-1未开始 0 已开始 1定义开始 2定义结束
            int tStatus = 0;
            bool isStart = true;
            bool isEnd = true;

            //花括号的差额数
            int tIndex = 0;
            String tLine = "";
            StringBuilder tRtnS = new StringBuilder();

            StringReader sr = new StringReader(tCode);
            StringWriter sw = new StringWriter(tRtnS);
            while (true)
            {
                tLine = sr.ReadLine();
                if (tLine == null)
                {
                    break;
                }

                if (tStatus == 2)
                {
                    break;
                }
                switch (tStatus)
                {
                    case 0:
                        // The declaration line itself is not copied; state 1 begins with the next
                        // line.
                        if (IsClassDefine(tLine))
                            tStatus = 1;
                        break;
                    case 1:
                        //开始符后的内容
                        if (IsQ(tLine, "{")) tIndex++;
                        if (IsQ(tLine, "}")) tIndex--;
                        //第一个{定义开始
                        if (isStart && tIndex == 1)
                        {
                            isStart = false;
                            //定义结束
                        }
                        else if (isEnd && tIndex == 0)
                        {
                            isEnd = false;
                            tStatus = 2;
                        }
                        else
                            sw.WriteLine(tLine);
                        break;
                }

            }
            return sw.ToString();
        }

        /// <summary>
        /// 取得Frog需要维护的区域内内容。
        /// </summary>
        /// <param name="pCodeProvider"></param>
        /// <returns></returns>
        public string GetFullCodeString(CodeDomProvider pCodeProvider)
        {
            // Produces the file from the Frog header line onwards. The type body is wrapped in the
            // region start and end markers, and for classes an initProperty stub follows the end
            // marker.
            String tCode = getCodeString(pCodeProvider);

            //状态标记：-1未开始 0 已开始 1定义开始
            int tStatus = -1;
            bool isStart = true;
            bool isEnd = true;

            //花括号的差额数
            int tIndex = 0;
            String tLine = "";
            StringBuilder tRtnS = new StringBuilder();

            StringReader sr = new StringReader(tCode);
            StringWriter sw = new StringWriter(tRtnS);
            while (true)
            {
                tLine = sr.ReadLine();
                if (tLine == null)
                {
                    break;
                }
                switch (tStatus)
                {
                    case -1:
                        //查找注释行---Frog----开始行
                        if (IsStartFrog(tLine))
                        {
                            // Lines before the marker are dropped and the marker line itself is
                            // kept.
                            sw.WriteLine(tLine);
                            tStatus = 0;
                        }
                        break;
                    case 0:
                        // Imports, the namespace line and the declaration line are copied
                        // unchanged.
                        if (IsClassDefine(tLine))
                            tStatus = 1;
                        sw.WriteLine(tLine);
                        break;
                    case 1:
                        //开始符后的内容
                        if (IsQ(tLine, "{")) tIndex++;
                        if (IsQ(tLine, "}")) tIndex--;
                        String strLinetemp;
                        //第一个{定义开始
                        if (isStart && tIndex == 1)
                        {
                            // Both markers are indented eight spaces, one level deeper than the
                            // type's braces at four, so "        #region ..." sits below "    {".
                            strLinetemp = string.Format("{0}{0}{1}", "    ", CLASS_STATEMENT_START);
                            sw.WriteLine(tLine);
                            sw.WriteLine(strLinetemp);
                            isStart = false;
                            //定义结束
                        }
                        else if (isEnd && tIndex == 0)
                        {
                            strLinetemp = string.Format("{0}{0}{1}", "    ", CLASS_STATEMENT_END);
                            sw.WriteLine(strLinetemp);

                            // The stub is indented with two tabs and defines the initProperty
                            // method that the default constructor calls. Interfaces get neither
                            // the stub nor that call.
                            if (!IsInterface)
                            {
                                StringBuilder tStatmentS = new StringBuilder();
                                tStatmentS.AppendFormat("\r\n{0}{0}private void initProperty()\r\n", ControlChars.Tab);
                                tStatmentS.AppendFormat("{0}{0}", ControlChars.Tab);
                                tStatmentS.Append("{\r\n");
                                tStatmentS.AppendFormat("{0}{0}{0}//TODO:请添加初始化各属性的代码\r\n", ControlChars.Tab);
                                tStatmentS.AppendFormat("{0}{0}", ControlChars.Tab);
                                tStatmentS.Append("}");
                                sw.WriteLine(tStatmentS.ToString());
                            }

                            // The type's closing brace is written next. isEnd stays false
                            // afterwards, so the namespace's closing brace, where depth drops to
                            // -1, is copied by the else branch.
                            sw.WriteLine(tLine);
                            isEnd = false;
                        }
                        else
                            sw.WriteLine(tLine);
                        break;
                    default:
                        sw.WriteLine(tLine);
                        break;
                }
            }
            return sw.ToString();
        }
        #endregion

        #region 静态字符串定义及方法
        /// <summary>
        /// The pattern is not anchored and [\s]* can match nothing, so this is true whenever the
        /// line contains strQ anywhere. A line holding both { and } therefore nets zero depth
        /// change. strQ is inserted into the regex without escaping.
        /// </summary>
        public static bool IsQ(string strLine, string strQ)
        {
            return isMatch(strLine, "[\\s]*" + strQ + "[\\s]*");
        }
        /// <summary>
        /// True for any line that contains "public class" or "public interface", such as "
        /// public class Order : Base".
        /// </summary>
        public static bool IsClassDefine(string strLine)
        {
            bool isOk = isMatch(strLine, @"[\s]*public class[\s]*");
            if (!isOk)
                isOk = isMatch(strLine, @"[\s]*public interface[\s]*");

            return isOk;
        }
        public static bool IsEnumDefine(string strLine)
        {
            return isMatch(strLine, @"[\s]*public enum[\s]*");
        }
        /// <summary>
        /// Matches any line containing ---Frog---, such as the rendered namespace header comment.
        /// </summary>
        public static bool IsStartFrog(string strLine)
        {
            return isMatch(strLine, @"[\s]*---Frog---[\w]*");
        }
        /// <summary>
        /// Builds a new Regex on every call and reports only whether some match exists.
        /// </summary>
        private static bool isMatch(string strLine, string strRegex)
        {
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(strRegex);
            System.Text.RegularExpressions.Match m = r.Match(strLine);
            if (m.Success)
                return true;
            return false;
        }

        /// <summary>
        /// 生成一个单纯的代码，用来做代码检查之用。
        /// </summary>
        /// <returns></returns>
        public string GenerateTest()
        {
            // Renders fixed source text through a new C# provider. No generator state is used, so
            // every call returns the same text.
            String tCodeString = "\r\nusing System; \r\nnamespace TestLiteralCode\r\n{\r\n\tpublic class TestClass \r\n\t{\r\n\t\tpublic TestClass()\r\n\t\t{\r\n\t\t}\r\n\t}\r\n}";
            CodeSnippetCompileUnit tCodeSnippetCompileUnit = new CodeSnippetCompileUnit(tCodeString);
            CodeDomProvider tCodeProvider = new Microsoft.CSharp.CSharpCodeProvider();
            TextWriter tOutput = new StringWriter();
            CodeGeneratorOptions tGeneratorOptions = new CodeGeneratorOptions();
            tGeneratorOptions.BracingStyle = "C";
            tCodeProvider.GenerateCodeFromCompileUnit(tCodeSnippetCompileUnit, tOutput, tGeneratorOptions);
            return tOutput.ToString();

        }


        public static bool IsClassStatementStart(String strLine)
        {
            // Find the region marker lines that GetFullCodeString writes, wherever they appear in
            // a line.
            return isMatch(strLine, @"[\s]*" + CLASS_STATEMENT_START + @"[\s]*");
        }
        public static bool IsClassStatementEnd(String strLine)
        {
            return isMatch(strLine, @"[\s]*" + CLASS_STATEMENT_END + @"[\s]*");
        }

        /// <summary>
        /// 取得Frog的开始，并返回结果。
        /// </summary>
        /// <param name="pCodeString"></param>
        /// <returns></returns>
        public static string GetFrogCodeString(string pCodeString)
        {
            // Works like the first state of GetFullCodeString. It returns the marker line and
            // everything after it, or an empty string when no line contains ---Frog---.
            String tCode = pCodeString;
            int tStatus = -1;
            String tLine = "";
            StringBuilder tRtnS = new StringBuilder();

            StringReader sr = new StringReader(tCode);
            StringWriter sw = new StringWriter(tRtnS);
            while (true)
            {
                tLine = sr.ReadLine();
                if (tLine == null)
                {
                    break;
                }
                switch (tStatus)
                {
                    case -1:
                        //查找注释行---Frog----开始行
                        if (IsStartFrog(tLine))
                        {
                            sw.WriteLine(tLine);
                            tStatus = 0;
                        }
                        break;
                    case 0:
                        sw.WriteLine(tLine);
                        break;
                }
            }
            return sw.ToString();
        }

        #endregion
    }

    //接口编程器
    public class SimpleInterfaceGenerator : CodeGenerator
    {
        private System.CodeDom.CodeTypeDeclaration _classDeclarate;
        /// <summary>
        /// The base constructor has already run and, through the overridden ClassDeclarate, put the
        /// interface declaration into the namespace. Setting the names here therefore renames that
        /// registered declaration.
        /// </summary>
        public SimpleInterfaceGenerator(string pNamespaceName, string pClassName)
        {
            this.ClassName = pClassName;
            this.NamespaceName = pNamespaceName;
        }
        public override bool IsInterface
        {
            get
            {
                return true;
            }
        }

        public override System.CodeDom.CodeTypeDeclaration ClassDeclarate
        {
            get
            {
                // The declaration is created on first access, which happens inside the base
                // constructor. The Interface flag makes the provider write an interface, and
                // IsInterface returning true suppresses fields, the default constructor and the
                // initProperty stub.
                if (_classDeclarate == null)
                {
                    _classDeclarate = new CodeTypeDeclaration();
                    _classDeclarate.TypeAttributes = System.Reflection.TypeAttributes.Public | System.Reflection.TypeAttributes.Interface;
                }
                return _classDeclarate;
            }
        }
    }
}
