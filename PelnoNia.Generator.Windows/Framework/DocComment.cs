/*
 * Builds CodeDOM comment statements that a code generator emits as XML documentation; every
 * comment is created with the doc-comment flag set, so the C# provider writes each one as a ///
 * line.
 */
using System.CodeDom;

namespace PelnoNia.Generator.Windows.Framework
{
    /// <summary>
    /// 生成代码中的XML文档注释
    /// </summary>
    public class DocComment
    {
        /// <summary>
        /// 摘要注释（summary）
        /// </summary>
        /// <param name="pText">注释文字</param>
        /// <returns></returns>
        public static CodeCommentStatement[] NewComment(string pText)
        {
            // Three separate one-line statements, so the tags stand on their own lines: "Order id"
            // becomes <summary>, Order id, </summary>.
            return new CodeCommentStatement[]
            {
                new CodeCommentStatement(new CodeComment("<summary>", true)),
                new CodeCommentStatement(new CodeComment(pText, true)),
                new CodeCommentStatement(new CodeComment("</summary>", true))
            };
        }

        /// <summary>
        /// 参数注释（param）
        /// </summary>
        /// <param name="pName">参数名</param>
        /// <param name="pText">注释文字</param>
        /// <returns></returns>
        public static CodeCommentStatement NewParameterComment(string pName, string pText)
        {
            // The name goes into the name attribute: ("id", "key") gives <param
            // name="id">key</param>.
            return new CodeCommentStatement(new CodeComment(string.Format("<param name=\"{0}\">{1}</param>", pName, pText), true));
        }

        /// <summary>
        /// 返回值注释（returns）
        /// </summary>
        /// <param name="pText">注释文字</param>
        /// <returns></returns>
        public static CodeCommentStatement NewReturnComment(string pText)
        {
            return new CodeCommentStatement(new CodeComment(string.Format("<returns>{0}</returns>", pText), true));
        }
    }
}
