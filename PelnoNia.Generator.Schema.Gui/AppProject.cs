using System.IO;

namespace PelnoNia.Generator.Schema.Gui
{
	/// <summary>
	/// AppProject 一个 Frog 项目：项目目录（nhfrogs.xnf 和 *.hbm.xml 所在）以及编译出的实体程序集
	/// </summary>
	public class AppProject
	{
		private string mName;
		private string mPatch;
		private string mAssemblyFullFileName;

		/// <summary>
		/// 项目名称
		/// </summary>
		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		/// <summary>
		/// 项目目录
		/// </summary>
		public string Patch
		{
			get { return mPatch; }
			set { mPatch = value; }
		}

		/// <summary>
		/// 实体程序集的完整文件名
		/// </summary>
		public string AssemblyFullFileName
		{
			get { return mAssemblyFullFileName; }
			set { mAssemblyFullFileName = value; }
		}

		/// <summary>
		/// 实体程序集所在的目录
		/// </summary>
		public string AssemblyFold
		{
			// Both are split from AssemblyFullFileName. For example, "bin\\Model.dll" gives "bin"
			// and "Model.dll". The file watcher uses them.
			get { return Path.GetDirectoryName(AssemblyFullFileName); }
		}

		/// <summary>
		/// 实体程序集的文件名
		/// </summary>
		public string AssemblyFileName
		{
			get { return Path.GetFileName(AssemblyFullFileName); }
		}

		public override string ToString()
		{
			// This is the text the project combo box shows.
			return Name;
		}
	}
}
