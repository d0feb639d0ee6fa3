/*
 * Produces a data-structure document as an HTML page with one heading and one table per entity.
 * Build walks the whole frog tree recursively and renders each Entity of kind Entity, then fills
 * the title and body placeholders of the given format. Export uses HTML_FORMAT and saves the
 * result as UTF-8, turning any failure into false and a message. Every text value goes through
 * text, which escapes XML special characters and replaces empty values with a non-breaking space.
 */
using System;
using System.IO;
using System.Security;
using System.Text;

namespace PelnoNia.Generator.Windows.Export
{
    /// <summary>
    /// 输出所有实体的数据结构图（HTML）
    /// </summary>
    public class HtmlExporter : IHtmlBuilder
    {
        /// <summary>
        /// 结构图页面，{0}为页标题，{1}为各实体的表格
        /// </summary>
        public const string HTML_FORMAT = "<html>\r\n<head>\r\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">\r\n<title>{0}</title>\r\n</head>\r\n<body>\r\n<h2>{0}</h2>\r\n{1}</body>\r\n</html>\r\n";

        private FrogContainer mFrogs;

        public HtmlExporter(FrogContainer pFrogs)
        {
            mFrogs = pFrogs;
        }

        /// <summary>
        /// 输出结构图到文件
        /// </summary>
        /// <param name="pFileName">文件名</param>
        /// <param name="pError">失败时的错误</param>
        /// <returns>是否成功</returns>
        public bool Export(string pFileName, out string pError)
        {
            // Stays empty on success.
            pError = "";
            try
            {
                // Overwrites an existing file; any exception, such as one from an unwritable path,
                // becomes a false result with the exception's message.
                File.WriteAllText(pFileName, Build(mFrogs, HTML_FORMAT), Encoding.UTF8);
                return true;
            }
            catch (Exception exp)
            {
                pError = exp.Message;
                return false;
            }
        }

        #region IHtmlBuilder 成员
        public string Build(FrogContainer frogs, string pFormat)
        {
            StringBuilder sb = new StringBuilder();
            // The top-level collection serves both as the root for base-entity lookups and as the
            // level where the walk starts.
            buildFrogs(sb, frogs.Frogs, frogs.Frogs);
            // The heading fills {0}, which the format uses for both the title and the h2.
            return string.Format(pFormat, "数据结构图", sb.ToString());
        }
        #endregion

        private void buildFrogs(StringBuilder sb, FrogObjectCollection pRoot, FrogObjectCollection pFrogs)
        {
            // A null child collection ends the walk down that branch.
            if (pFrogs == null) return;
            foreach (FrogObject frog in pFrogs)
            {
                Entity entity = frog as Entity;
                // Objects that aren't entities, or are entities of another kind, get no table, but
                // their children are still visited.
                if (entity != null && entity.Kind == EntityKinds.Entity)
                    buildEntity(sb, pRoot, entity);
                buildFrogs(sb, pRoot, frog.GetChildrenFrog());
            }
        }

        /// <summary>
        /// 实体的表：继承的基础实体的列，加上本实体的列，与hbm.xml相同
        /// </summary>
        private void buildEntity(StringBuilder sb, FrogObjectCollection pRoot, Entity pEntity)
        {
            CodeAttach attach = new CodeAttach();
            // Properties inherited from base entities are collected first, then those from the
            // parent's base entities, then the entity's own. The table lists them in that order.
            EntityContext.GetBaseEntityProperties(pRoot, pEntity.InheritBaseEntities, ref attach);
            EntityContext.GetParentBaseEntityProperties(pRoot, pEntity, ref attach);
            attach.MemberProperties.AddRange(pEntity.MemberPropertys);
            sb.AppendFormat("<h3>{0}（{1}） {2}</h3>\r\n", text(pEntity.TableName), text(pEntity.EntityName), text(pEntity.DocDescription));
            if (!string.IsNullOrEmpty(pEntity.Memo))
                sb.AppendFormat("<p>{0}</p>\r\n", text(pEntity.Memo));
            sb.Append("<table border=\"1\" cellspacing=\"0\" cellpadding=\"3\">\r\n");
            sb.Append("<tr><th>字段</th><th>类型</th><th>主键</th><th>非空</th><th>唯一</th><th>关联</th><th>属性</th><th>说明</th></tr>\r\n");
            foreach (MemberProperty p in attach.MemberProperties)
            {
                string fieldName;
                string relation = p.ColumnType.GetDocDbRelationName(p, out fieldName);
                // For example, relation "Order" with field "CustomerId" shows as
                // "Order.CustomerId"; with no field only "Order" is shown.
                if (!string.IsNullOrEmpty(fieldName))
                    relation = string.Format("{0}.{1}", relation, fieldName);
                // Flags show a check mark or a non-breaking space; types without a column, such as
                // Items, get an empty field name.
                sb.AppendFormat("<tr><td>{0}</td><td>{1}</td><td>{2}</td><td>{3}</td><td>{4}</td><td>{5}</td><td>{6}</td><td>{7}</td></tr>\r\n",
                    text(p.ColumnType.NotNeedColumn ? "" : p.ColumnName), text(p.ColumnType.GetDocDbTypeName(p)),
                    p.IsPrimaryKey ? "√" : "&nbsp;", p.NotNull ? "√" : "&nbsp;", p.IsUnique ? "√" : "&nbsp;",
                    text(relation), text(p.PropertyName), text(p.DocDescription));
            }
            sb.Append("</table>\r\n");
        }

        private static string text(string pText)
        {
            // A null or empty value becomes &nbsp;, so no cell is left empty.
            if (string.IsNullOrEmpty(pText)) return "&nbsp;";
            // Escapes <, >, &, double quotes and apostrophes.
            return SecurityElement.Escape(pText);
        }
    }
}
