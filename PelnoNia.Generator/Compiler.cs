/*
 * Builds a CodeDOM compile unit holding one namespace, declares a class for each entity added,
 * compiles the unit in memory with the C# provider, and then serves types and instances from the
 * resulting assembly. Calls must run in order: construct with the namespace name, call AddEntity
 * for each entity, call Comp, and only then use CreateInstance or GetAssemblyType. Before a
 * successful Comp the assembly field is null, so those lookups fail. Compiler errors come back as
 * a single exception whose message lists every entry in the error collection.
 */
using System;


using Microsoft.CSharp;

namespace PelnoNia.Generator
{
    /// <summary>
    /// 动态编译生成的代码
    /// </summary>
    public class Compiler
    {
        private System.CodeDom.CodeCompileUnit _codeUnit;//编码对象
        private System.CodeDom.CodeNamespace _Namespace;//编码名字


        private System.CodeDom.Compiler.CompilerResults _Results;
        private System.Reflection.Assembly _Assembly;

        /// <summary>
        /// ctor.初始化编码对象
        /// </summary>
        /// <param name="pNamespace"></param>
        public Compiler(string pNamespace)
        {
            //初始化
            _codeUnit = new System.CodeDom.CodeCompileUnit();
            // Every declared type goes into this one namespace; lookups later prefix its name to
            // the requested type name.
            _Namespace = new System.CodeDom.CodeNamespace(pNamespace);
            _codeUnit.Namespaces.Add(_Namespace);
            // Each compile unit imports System by default.
            AddImports("System");
            _Results=null;
           
            _Assembly=null ;
        }
        /// <summary>
        /// 编码执行
        /// </summary>
        public void Comp()
        {
           
            // Cleared first, so after a failed compile no earlier assembly stays reachable.
            _Assembly=null;

            Microsoft.CSharp.CSharpCodeProvider
                provider = new CSharpCodeProvider();

            System.CodeDom.Compiler.CompilerParameters
               param = new System.CodeDom.Compiler.CompilerParameters();


            param.GenerateExecutable = false;
            // The assembly is loaded into the current process and no file is kept as output; only
            // System and System.XML are referenced.
            param.GenerateInMemory = true;
            param.ReferencedAssemblies.Add("System.dll");
            param.ReferencedAssemblies.Add("System.XML.dll");

            _Results = provider.CompileAssemblyFromDom(param, _codeUnit);
            // HasErrors ignores warnings, but the loop that follows appends every entry, warnings
            // included, one per line.
            if (_Results.Errors.HasErrors)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                foreach (System.CodeDom.Compiler.CompilerError err in _Results.Errors)
                {
                    sb.Append(err.ToString());
                    sb.Append(System.Environment.NewLine);
                }
                throw new Exception(sb.ToString());
            }

            _Assembly = _Results.CompiledAssembly;


        }
        /// <summary>
        /// 产生对象
        /// </summary>
        /// <param name="pObjectName"></param>
        /// <returns></returns>
        public object CreateInstance(string pObjectName)
        {
            object obj = null;
            try
            {
                // throwOnError and ignoreCase are both true, so with namespace "Gen" the name
                // "order" finds "Gen.Order", and a missing type throws TypeLoadException, which is
                // rethrown.
                Type type = _Assembly.GetType(_Namespace.Name + "." + pObjectName, true, true);
                // Activator needs a parameterless constructor; the classes declared by AddEntity
                // have no members, so they get the default one.
                obj = System.Activator.CreateInstance(type);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return obj;
        }

        /// <summary>
        /// 得到类型
        /// </summary>
        /// <param name="pTypeName"></param>
        /// <returns></returns>
        public System.Type GetAssemblyType(string pTypeName)
        {
            Type type = null;
            try
            {
                 type = _Assembly.GetType(_Namespace.Name + "." + pTypeName, true, true);
               }
            catch (Exception ex)
            {
                throw ex;
            }
            return type;
        }


      

        /// <summary>
        /// 输出实体类
        /// </summary>
        /// <param name="pCurEntity"></param>
        public void AddEntity(Entity pCurEntity)
        {

            //输出类
            System.CodeDom.CodeTypeDeclaration tEntityClass = new System.CodeDom.CodeTypeDeclaration(pCurEntity.EntityName);
            // Only an empty class named after the entity is declared; two entities with the same
            // name make Comp fail with a compile error.
            _Namespace.Types.Add(tEntityClass);

        }
       

        /// <summary>
        /// 添加命名空间
        /// </summary>
        /// <param name="pNameSpace"></param>
        private void AddNameSpace(string pNameSpace)
        {
            // Produces the same import as AddImports.
            _Namespace.Imports.Add(new System.CodeDom.CodeNamespaceImport(pNameSpace));
        }

        /// <summary>
        /// 添加编码名字
        /// </summary>
        /// <param name="pNameSpaceString"></param>
        private void AddImports(string pNameSpaceString)
        {
            _Namespace.Imports.Add(new System.CodeDom.CodeNamespaceImport(pNameSpaceString));
        }
    }
}
