/*
 * Generates C# source for an enum described by an EnumObject, shows it in a multiline text box,
 * and writes it out as a file or as a project item. RefreshFrogObject takes the current object
 * from the base view and renders it through getEnumCodeString. That method builds a CodeDOM
 * compile unit holding the enum, a companion "Context" class with a static switch-based text
 * lookup, and, for string-backed enums, a class derived from NFrogStringEnumType. Save regenerates
 * the code with a C# provider instead of reusing the text box contents. String-backed enums also
 * need the NFrogStringEnumType source, which ExportBaseEnumTypeToProject copies once from a
 * template next to the assembly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.CodeDom.Compiler;
using System.CodeDom;
using Microsoft.CSharp;
using System.IO;

using PelnoNia.Generator.Enumspace;
using PelnoNia.Generator.Tools;
using PelnoNia.Generator.Windows.Framework;
using System.Reflection;



namespace PelnoNia.Generator.Windows.Forms.Views
{
    /// <summary>
    /// Preview view that reads its enum from the base EnumView's FrogObject and renders the
    /// generated code.
    /// </summary>
    public class EnumPreView : EnumView
    {
        private Panel panel1;
        private TextBox txtCode;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;
        public EnumPreView()
        {

            InitializeComponent();

        }

       
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Chooses the target by the run mode: a standalone file when running as a Windows Forms
        /// app, otherwise a project item.
        /// </summary>
        public override void Save()
        {
            if(AppContext.IsRunInWindowForms)
                ExportCodeToFile(EnumObject);
            else
                ExportCodeToProject(EnumObject);
        }

        /// <summary>
        /// The base refresh runs first so FrogObject is current. If FrogObject is null, the text
        /// box keeps whatever it showed before.
        /// </summary>
        public override void RefreshFrogObject()
        {
            base.RefreshFrogObject();
            // The cast throws if FrogObject holds any other type.
            EnumObject = (EnumObject)this.FrogObject;
            
            if (EnumObject != null)
            {
                ShowEnumCodeString();

            }
        }
        public  void ShowEnumCodeString()
        {
            ShowEnumCodeString(new Microsoft.CSharp.CSharpCodeProvider());
        }
        /// <summary>
        /// The code is built from EnumObject, so RefreshFrogObject or another setter must have
        /// assigned it first.
        /// </summary>
        public void ShowEnumCodeString(System.CodeDom.Compiler.CodeDomProvider pCodeProvider)
        {
            this.txtCode.Text = getEnumCodeString(EnumObject, pCodeProvider);
        }


        /// <summary>
        /// Builds the whole compile unit and returns the generated text. The caller's provider
        /// decides the output language.
        /// </summary>
        private static string getEnumCodeString(EnumObject pEnumObject, System.CodeDom.Compiler.CodeDomProvider pCodeProvider)
        {

            System.CodeDom.CodeTypeDeclaration enumCodeType = new System.CodeDom.CodeTypeDeclaration(pEnumObject.Name);
            enumCodeType.IsEnum = true;
            // String-backed enums get int as the underlying type and no explicit values, so their
            // members number 0, 1, 2 in list order.
            bool isStringEnum = pEnumObject.BaseTypeName == "System.String";
            if (isStringEnum)
                enumCodeType.BaseTypes.Add(typeof(int));
            else
                enumCodeType.BaseTypes.Add(Type.GetType(pEnumObject.BaseTypeName));

            enumCodeType.Comments.AddRange(DocComment.NewComment(pEnumObject.DocDescription));

            for (int i = 0; i < pEnumObject.FieldList.Count; i++)
            {
                EnumField field = pEnumObject.FieldList[i];
                // The "int" type string is not printed, because the C# generator writes enum
                // members as a name with an optional initializer.
                System.CodeDom.CodeMemberField codefield = new System.CodeDom.CodeMemberField("int", field.Name);
                codefield.Comments.AddRange(DocComment.NewComment(field.DocDescription));

                // The Description attribute repeats the doc text so it can be read at runtime
                // through reflection. It is fully qualified, so no System.ComponentModel import is
                // needed.
                CodeAttributeDeclaration AttrDoc = new CodeAttributeDeclaration("System.ComponentModel.Description",
                                                                    new CodeAttributeArgument(new CodePrimitiveExpression(field.DocDescription)));
                codefield.CustomAttributes.Add(AttrDoc);
                if (!isStringEnum)
                    codefield.InitExpression = new System.CodeDom.CodeSnippetExpression(field.Value.ToString());

                enumCodeType.Members.Add(codefield);



            }
            // Companion class named after the enum plus "Context", holding a static text lookup.
            CodeTypeDeclaration contextCodeType = new CodeTypeDeclaration(pEnumObject.Name + "Context");
            contextCodeType.IsClass = true;
            string methodComments = pEnumObject.DocDescription + " 的说明文字";
            contextCodeType.Comments.AddRange(DocComment.NewComment(methodComments));

            CodeMemberMethod methodGetEnumText = new CodeMemberMethod();
            methodGetEnumText.Name = "GetEnumText";
            methodGetEnumText.ReturnType = new CodeTypeReference("System.String");
            methodGetEnumText.Attributes = MemberAttributes.Static | MemberAttributes.Public;

            methodGetEnumText.Comments.AddRange(DocComment.NewComment("返回说明文字"));
            methodGetEnumText.Comments.Add(DocComment.NewParameterComment("pEnum", "枚举"));
            methodGetEnumText.Comments.Add(DocComment.NewReturnComment(""));
            methodGetEnumText.Parameters.Add(new CodeParameterDeclarationExpression(pEnumObject.Name, "pEnum"));
            // CodeDOM has no switch statement, so the method body is assembled as raw C# text and
            // added as one snippet statement.
            StringBuilder sbMethodCode = new StringBuilder(184);
            // Argument {0} is unused here; only the newline is written after "switch(pEnum)".
            sbMethodCode.AppendFormat("switch(pEnum){1}", ControlChars.Tab, Environment.NewLine);
            sbMethodCode.AppendFormat("{0}{0}{0}{{{1}", ControlChars.Tab, Environment.NewLine);
            foreach ( EnumField fd in pEnumObject.FieldList )
            {
                // For an enum Color with field Red described "Red colour", this emits "case
                // Color.Red:" followed by return "Red colour";.
                sbMethodCode.AppendFormat("{0}{0}{0}{0}case {2}.{3}:{1}", ControlChars.Tab, Environment.NewLine, pEnumObject.Name, fd.Name);
                sbMethodCode.AppendFormat("{0}{0}{0}{0}{0}return \"{2}\";{1}", ControlChars.Tab, Environment.NewLine, fd.DocDescription);
            }
            
            // Values with no matching case fall through to default and return an empty string.
            sbMethodCode.AppendFormat("{0}{0}{0}{0}default:{1}", ControlChars.Tab, Environment.NewLine);
            sbMethodCode.AppendFormat("{0}{0}{0}{0}{0}return \"\";{1}", ControlChars.Tab, Environment.NewLine );
            sbMethodCode.AppendFormat("{0}{0}{0}}}", ControlChars.Tab );

            methodGetEnumText.Statements.Add(new CodeSnippetStatement(sbMethodCode.ToString()));
            contextCodeType.Members.Add(methodGetEnumText);

            System.CodeDom.CodeCompileUnit compileUnit = new System.CodeDom.CodeCompileUnit();
            // Every generated type goes into the project's default namespace. Only System is
            // imported.
            CodeNamespace codenamespace = new CodeNamespace(AppContext.AppProject.DefaultNameSpaceName);
            codenamespace.Comments.Add(new System.CodeDom.CodeCommentStatement(
    "---Frog------------------------------\r\n NHibernate代码成器Frog.\r\n  \r\n 来自code_author[author@mail.example]\r\n 2006.03  \r\n ====================================="));
            codenamespace.Imports.Add(new System.CodeDom.CodeNamespaceImport("System"));
            codenamespace.Types.Add(enumCodeType);
            codenamespace.Types.Add(contextCodeType);
            // Only string-backed enums get the extra mapping type that derives from
            // NFrogStringEnumType.
            if (pEnumObject.BaseTypeName == "System.String")
            {
                System.CodeDom.CodeTypeOfExpression enumTypeOf = new CodeTypeOfExpression(pEnumObject.Name);

                CodeTypeDeclaration enumTypeCodeType = new CodeTypeDeclaration(pEnumObject.Name + "EnumType");
                enumTypeCodeType.Comments.AddRange(DocComment.NewComment("枚举的自定类型。用于数据库中使用字符来存储的枚举"));
                enumTypeCodeType.BaseTypes.Add(new CodeTypeReference("NFrogStringEnumType"));
                CodeConstructor enumTypeConstructor = new CodeConstructor();
                enumTypeConstructor.Attributes = MemberAttributes.Public;
                enumTypeConstructor.Comments.AddRange(DocComment.NewComment("构造函数"));
                // The base constructor receives typeof of the enum and the literal 50.
                enumTypeConstructor.BaseConstructorArgs.Add(enumTypeOf);
                enumTypeConstructor.BaseConstructorArgs.Add(new CodeSnippetExpression("50"));
                enumTypeCodeType.Members.Add(enumTypeConstructor);
                codenamespace.Types.Add(enumTypeCodeType);
            }
            compileUnit.Namespaces.Add(codenamespace);


            StringWriter sfile = new StringWriter();
            // Output collects in a StringWriter, with tabs as the indent unit.
            IndentedTextWriter tw = new IndentedTextWriter(sfile, ControlChars.Tab);
            CodeGeneratorOptions op = new CodeGeneratorOptions();
            // "C" bracing puts each brace on its own line.
            op.BracingStyle = "C";
            op.ElseOnClosing = true;
            op.BlankLinesBetweenMembers = true;
            pCodeProvider.GenerateCodeFromCompileUnit(compileUnit, tw, op);
            // The raw generator output is passed through GetFrogCodeString before it is returned.
            return CodeGenerator.GetFrogCodeString(sfile.ToString());

        }

        #region 导出代码文件
        /// <summary>
        /// Writes Name.cs as a standalone file, asking first if it already exists.
        /// </summary>
        public static void ExportCodeToFile(EnumObject pEnumObject)
        {
            string code = getEnumCodeString(pEnumObject,
                   new CSharpCodeProvider());
            string fileName = string.Format("{0}.cs", pEnumObject.Name);

            // The prompt defaults to Cancel. Choosing Cancel returns before writing, so the base
            // type is not exported either.
            if (ProjectItemManager.Exist(fileName))
            {
                if (MessageBox.Show(string.Format("{0}文件已存是，替换请按“确定”", fileName)
                    , "是否替换", MessageBoxButtons.OKCancel, MessageBoxIcon.Question
                    , MessageBoxDefaultButton.Button2)
                    == DialogResult.Cancel)
                {
                    return;
                }
            }

            ProjectItemManager.ExportToFile(fileName, code);

            // String-backed enums also need the NFrogStringEnumType base class, written as a file.
            if (pEnumObject.BaseTypeName.Equals("System.String"))
                ExportBaseEnumTypeToProject(false);
        }
        /// <summary>
        /// Saves or updates the project item without a prompt, then adds the base type as a project
        /// item when needed.
        /// </summary>
        public static void ExportCodeToProject(EnumObject pEnumObject)
        {
            string code = getEnumCodeString(pEnumObject
                , new CSharpCodeProvider());
            string fileName = string.Format("{0}.cs", pEnumObject.Name);
            
            ProjectItemManager.SaveOrUpdateItemText(fileName, code);

            if(pEnumObject.BaseTypeName.Equals("System.String"))
                ExportBaseEnumTypeToProject(true);
        }
        
        /// <summary>
        /// Returns true when the base type already exists or was written. Returns false when the
        /// template cannot be produced or read.
        /// </summary>
        public static bool ExportBaseEnumTypeToProject(bool pIsProjectItem)
        {
            string filename_pre = "NFrogStringEnumType";

            // An existing NFrogStringEnumType.cs is never overwritten.
            if(ProjectItemManager.Exist(filename_pre + ".cs")) return true;

            Assembly assembly = Assembly.GetExecutingAssembly();
            string fileName = assembly.Location;

            // The template is expected in a "modules" folder beside the running assembly.
            string FromFileName = string.Format(@"{0}\modules\NFrogStringEnumType.txt", Path.GetDirectoryName(fileName));
            FileInfo fromFileInfo = new FileInfo(FromFileName);

            if (!fromFileInfo.Exists)
            {
                // If the template is missing, it is extracted from the embedded resource. The
                // existence check is repeated because extraction may still not create the file.
                ResourceTool.FileFromResource(FromFileName, assembly, "PelnoNia.Generator.Windows.Modules.NFrogStringEnumType.txt", true);
                if(!File.Exists(FromFileName)) return false;
            }

            bool ret = true;
            StreamReader f = null;
            string cs = "";
            try
            {
                f = fromFileInfo.OpenText();
                cs = f.ReadToEnd();
                // The {namespace} placeholder is replaced so the base class lands in the same
                // namespace as the generated enums.
                cs = cs.Replace("{namespace}", AppContext.AppProject.DefaultNameSpaceName);
            }
            catch (Exception)
            {
                // Any read failure returns false. The finally block still closes the reader.
                ret = false;
            }
            finally
            {
                if (f != null) f.Close();
            }
            if (!ret) return false;
            string fileName_to = (filename_pre + ".cs");

            // The flag only chooses the export target; the file name is the same in both cases.
            if (pIsProjectItem)
                ProjectItemManager.ExportToProject(fileName_to, cs);
            else
                ProjectItemManager.ExportToFile(fileName_to, cs);
            return true;
        }
        #endregion





       

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtCode);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(312, 288);
            this.panel1.TabIndex = 0;
            // 
            // txtCode
            // 
            this.txtCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtCode.Location = new System.Drawing.Point(0, 0);
            this.txtCode.Multiline = true;
            this.txtCode.Name = "txtCode";
            this.txtCode.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtCode.Size = new System.Drawing.Size(312, 288);
            this.txtCode.TabIndex = 0;
            this.txtCode.Text = "";
            // 
            // EnumPreView
            // 
            this.Controls.Add(this.panel1);
            this.Name = "EnumPreView";
            this.Size = new System.Drawing.Size(312, 288);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }


        #endregion





    }
}
