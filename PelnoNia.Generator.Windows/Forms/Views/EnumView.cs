/*
 * Base view that only stores the enum it shows; the enum design view assigns and reads it.
 */
using PelnoNia.Generator.Enumspace;

namespace PelnoNia.Generator.Windows.Forms.Views
{
    /// <summary>
    /// 枚举视图的基类
    /// </summary>
    public class EnumView : FrogView
    {
        private EnumObject mEnumObject;

        /// <summary>
        /// 视图中的枚举
        /// </summary>
        public EnumObject EnumObject
        {
            get { return mEnumObject; }
            set { mEnumObject = value; }
        }
    }
}
