/*
 * Keeps the designer's shared state in static fields: the open project, the configuration loaded
 * from the working folder, the Visual Studio automation object and a copied property. Whether the
 * designer runs inside Visual Studio is decided only by whether that automation object has been
 * assigned. It must therefore be set before anything reads IsRunInWindowForms.
 */
using PelnoNia.Generator.Config;

namespace PelnoNia.Generator.Windows
{
    /// <summary>
    /// 设计器运行时的上下文：当前项目、配置、工作目录及Visual Studio的自动化对象
    /// </summary>
    public class AppContext
    {
        private static AppProject mAppProject;
        private static FrogConfig mAppConfig;
        private static EnvDTE.DTE mApplicationObject;
        private static MemberProperty mCopyProperty;

        /// <summary>
        /// 当前项目
        /// </summary>
        public static AppProject AppProject
        {
            get { return mAppProject; }
            set { mAppProject = value; }
        }

        /// <summary>
        /// 工作目录下frog.config的配置内容
        /// </summary>
        public static FrogConfig AppConfig
        {
            get
            {
                // Loaded on first read and cached afterwards, so later changes to the file aren't
                // picked up.
                if (mAppConfig == null)
                    mAppConfig = FrogConfig.FromFile();
                return mAppConfig;
            }
        }

        /// <summary>
        /// 工作目录（程序所在的目录）
        /// </summary>
        public static string WorkFold
        {
            get { return FrogConfig.WorkFold; }
        }

        /// <summary>
        /// 是否单独以Windows窗体运行（不在Visual Studio中）
        /// </summary>
        public static bool IsRunInWindowForms
        {
            // True until ApplicationObject is assigned; setting it back to null switches to
            // standalone behaviour.
            get { return mApplicationObject == null; }
        }

        /// <summary>
        /// Visual Studio的自动化对象，单独运行时为空
        /// </summary>
        public static EnvDTE.DTE ApplicationObject
        {
            get { return mApplicationObject; }
            set { mApplicationObject = value; }
        }

        /// <summary>
        /// 复制的属性
        /// </summary>
        public static MemberProperty CopyProperty
        {
            // Holds one property at a time; a new copy replaces the previous one.
            get { return mCopyProperty; }
            set { mCopyProperty = value; }
        }
    }
}
