/*
 * Supplies the display text and the "all-delete-orphan" value that CascadeContext.GetCascade
 * matches against.
 */
namespace PelnoNia.Generator.Cascades
{
	/// <summary>
	/// AllDeleteOrphan 的摘要说明。
	/// </summary>
	public class AllDeleteOrphan:Cascade
	{
		public AllDeleteOrphan()
		{
		}

		public override string CascadeText
		{
			get { return "所有操作(all/delete-orphan)"; }
		}

		public override string CascadeValue
		{
			get { return "all-delete-orphan"; }
		}
	}

}
