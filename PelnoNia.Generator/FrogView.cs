/*
 * Base UserControl for the editor's views. Each view holds the FrogObject it shows and a changed
 * flag, and subclasses override the empty hooks for refreshing, saving, leaving and reporting
 * their kind. Marking any view changed also marks the shared FrogContext as changed.
 */
using System.Windows.Forms;

namespace PelnoNia.Generator
{
    public class FrogView : UserControl
    {
        private bool mIsChanged;
        private FrogObject mFrogObject;

        private System.ComponentModel.Container components = null;

        public FrogView()
        {
            // 该调用是 Windows 窗体设计器所必需的。
            InitializeComponent();
            // Views start unchanged; assigning false never touches FrogContext.
            this.IsChanged = false;
        }

        #region 释放资源。

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 视图属性
        public bool IsChanged
        {
            set
            {
                mIsChanged = value;
                // Only true is propagated, so clearing this view's flag, as Save does, leaves
                // FrogContext.IsChanged as it was.
                if (mIsChanged)
                    FrogContext.IsChanged = true;
            }
            get
            {
                return mIsChanged;
            }
        }


        public FrogObject FrogObject
        {
            get
            {
                return mFrogObject;
            }
            set
            {
                mFrogObject = value;
            }
        }
        #endregion

        #region Components Designer generated code
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。请改用 
        /// Designer 设计此方法。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        #region 基类方法，用来引发实体的相关事件
        /// <summary>
        ///  视图打开(文件新建打开等，或某个类打开)
        /// </summary>
        public virtual void RefreshFrogObject()
        {
        }
        /// <summary>
        /// 数据保存
        /// </summary>
        public virtual void Save()
        {
            // An override that writes data should call this base Save so the view's flag is reset
            // afterwards.
            this.IsChanged = false;
        }
        /// <summary>
        /// 针对窗口类型
        /// </summary>
        public virtual string FrogKind
        {
            get
            {
                // Returns an empty string unless a subclass supplies its own kind.
                return "";
            }
        }
        /// <summary>
        /// 当视图离开的时候的事件
        /// </summary>
        public virtual void BeforeLeave()
        {

        }
        #endregion
    }
}
