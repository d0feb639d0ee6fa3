namespace PelnoNia.Generator
{
	/// <summary>
	/// ProjectContext 的摘要说明。
	/// </summary>
	public class ProjectContext
	{
		/// <summary>
		/// Every member is static, so the values are shared by the whole process; instances carry
		/// no state.
		/// </summary>
		public ProjectContext()
		{
		}
		/// <summary>
		/// 名字空间
		/// </summary>
		public static string NamespaceName="";
		/// <summary>
		/// 程序集名称
		/// </summary>
		public static string AssemblyName="";

		/// <summary>
		/// 项目路径
		/// </summary>
		public static string Path="";
		/// <summary>
		/// 项目名字
		/// </summary>
		public static string Name="";

	}
}
