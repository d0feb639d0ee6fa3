namespace PelnoNia.Generator.Cascades
{
	public class All : Cascade
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public All()
		{
		}

		/// <summary>
		/// 串联关系文字
		/// </summary>
		public override string CascadeText
		{
			get
			{
				return "All(save/updata/del)";
			}
		}

		/// <summary>
		/// 串联关系的nhibernate值
		/// </summary>
		public override string CascadeValue
		{
			get
			{
				// Lowercase value written to the NHibernate cascade setting; CascadeText holds the
				// readable label.
				return "all";
			}
		}
	}
}
