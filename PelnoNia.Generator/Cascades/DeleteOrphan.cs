/*
 * Supplies the display text and the "delete-orphan" value that CascadeContext.GetCascade matches
 * against.
 */
namespace PelnoNia.Generator.Cascades
{
	/// <summary>
	/// DeleteOrphan 的摘要说明。
	/// </summary>
	public class DeleteOrphan:Cascade
	{
		public DeleteOrphan()
		{
		}
	

		public override string CascadeText
		{
			get { return "删除无父对象(delete-orphan)"; }
		}

		public override string CascadeValue
		{
			get { return "delete-orphan"; }
		}
	}
}
