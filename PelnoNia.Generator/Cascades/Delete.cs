/*
 * Supplies the display text and the "delete" value that CascadeContext.GetCascade compares with
 * ordinal string equality.
 */
namespace PelnoNia.Generator.Cascades
{
    /// <summary>
    /// Delete 的摘要说明。
    /// </summary>
    public class Delete : Cascade
    {
        public Delete()
        {
        }


        public override string CascadeText
        {
            get { return "删除(delete)"; }
        }

        public override string CascadeValue
        {
            get { return "delete"; }
        }
    }
}
