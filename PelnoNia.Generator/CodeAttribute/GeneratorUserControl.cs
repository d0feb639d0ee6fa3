/*
 * Base editing control for one custom attribute's settings. It keeps a parameter string, an
 * enabled flag, the MemberProperty being edited and a generator name, each in a plain backing
 * field with no validation and no change notification.
 */
using System.Windows.Forms;

namespace PelnoNia.Generator.CodeAttribute
{
    /// <summary>
    /// 自定义属性的编辑界面
    /// </summary>
    public class GeneratorUserControl : UserControl
    {
        /// <summary>
        /// The fields stay null or false until a caller sets them, because the constructor assigns
        /// nothing.
        /// </summary>
        private string mParameterString;
        private bool mIsUsed;
        private MemberProperty mMemberProperty;
        private string mGeneratorName;
        public GeneratorUserControl()
        {
        }


        /// <summary>
        /// 获取或设置参数的字符串
        /// </summary>
        public virtual string ParameterString
        {
            // ParameterString, IsUsed and MemberProperty are virtual, so a subclass can sync its
            // controls on get or set; GeneratorName is not virtual and is always a plain store.
            set
            {
                this.mParameterString = value;
            }
            get
            {
                return mParameterString;
            }
        }
        /// <summary>
        /// 是否启用
        /// </summary>
        public virtual bool IsUsed
        {
            set
            {
                this.mIsUsed = value;
            }
            get
            {
                return this.mIsUsed;
            }
        }

        /// <summary>
        /// 属性
        /// </summary>
        public virtual MemberProperty MemberProperty
        {
            get
            {
                return this.mMemberProperty;
            }
            set
            {
                this.mMemberProperty = value;
            }
        }

        /// <summary>
        /// 生成器的名字
        /// </summary>
        public string GeneratorName
        {
            get
            {
                return this.mGeneratorName;
            }
            set
            {
                this.mGeneratorName = value;
            }
        }
    }
}
