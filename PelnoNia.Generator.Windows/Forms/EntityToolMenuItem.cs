/*
 * Menu item that shows a tool's Title as its text and keeps the ToolConfig it was built from, so a
 * click handler can read the tool back through Tool.
 */
using System.Windows.Forms;
using PelnoNia.Generator.Config;

namespace PelnoNia.Generator.Windows.Forms
{
    /// <summary>
    /// “工具”菜单中的一项，对应frog.config中的一个工具
    /// </summary>
    public class EntityToolMenuItem : MenuItem
    {
        private ToolConfig mTool;

        /// <summary>
        /// pTool must not be null, because its Title is read in the base constructor call before
        /// the field is set.
        /// </summary>
        public EntityToolMenuItem(ToolConfig pTool)
            : base(pTool.Title)
        {
            mTool = pTool;
        }

        /// <summary>
        /// 工具配置
        /// </summary>
        public ToolConfig Tool
        {
            get { return mTool; }
        }
    }
}
