/*
 * Holds extra information attached to a generated code file: a collection of member properties and
 * an untyped list of base types, both exposed as settable properties.
 */
using System.Collections;

namespace PelnoNia.Generator
{
    /// <summary>
    /// 对已生成的代码文件附加的信息，这些信息通常包括那些代码已修改的
    /// </summary>
    public class CodeAttach
    {
        public CodeAttach()
        {
            // Both collections start empty rather than null, so callers can add to them right
            // away.
            this.MemberProperties = new MemberPropertyCollection();
            this.BaseTypes = new ArrayList();
        }
        
        private MemberPropertyCollection mMemberProperties;

        private ArrayList mBaseTypes;

        /// <summary>
        /// 已修改的成员属性集合
        /// </summary>
        public MemberPropertyCollection MemberProperties 
        {
            get { return mMemberProperties; }
            set { mMemberProperties = value; }
        }

        public ArrayList BaseTypes
        {
            get { return mBaseTypes; }
            set { mBaseTypes = value; }
        }
    }
}
