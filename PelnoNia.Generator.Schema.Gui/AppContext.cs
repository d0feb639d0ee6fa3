using PelnoNia.Generator.Config;

namespace PelnoNia.Generator.Schema.Gui
{
	/// <summary>
	/// AppContext 程序的运行环境：工作目录、当前项目以及 frog.config 的配置
	/// </summary>
	public class AppContext
	{
		/// <summary>
		/// Static state shared by every form. Project stays null until a project is chosen.
		/// </summary>
		private static AppProject mProject;
		private static FrogConfig mConfig;

		/// <summary>
		/// 程序所在的目录（FrogGuiServers.bin、NFrogProjects.xml、frog.config 都在这里）
		/// </summary>
		public static string WorkFold
		{
			get { return FrogConfig.WorkFold; }
		}

		/// <summary>
		/// 当前选择的项目
		/// </summary>
		public static AppProject Project
		{
			get { return mProject; }
			set { mProject = value; }
		}

		/// <summary>
		/// frog.config 中的配置
		/// </summary>
		public static FrogConfig Config
		{
			get
			{
				// frog.config is read once on first access and then cached.
				if (mConfig == null)
					mConfig = FrogConfig.FromFile();
				return mConfig;
			}
		}
	}
}
