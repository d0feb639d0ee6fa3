/*
 * User control that shows a bold title docked at the top and a fixed help text that fills the
 * remaining area. Both labels are built in InitializeComponent, and nothing in this class changes
 * them afterwards.
 */
using System.Windows.Forms;

namespace PelnoNia.Generator.Windows.Forms
{
    /// <summary>
    /// 启动时显示的关于页面
    /// </summary>
    public class About : UserControl
    {
        private Label lblTitle;
        private Label lblContent;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        public About()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose. base.Dispose then
            // releases the child labels.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblContent = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(400, 48);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "PelnoNia Frog —— NHibernate 设计器";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblContent
            // 
            this.lblContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblContent.Location = new System.Drawing.Point(0, 48);
            this.lblContent.Name = "lblContent";
            this.lblContent.Padding = new System.Windows.Forms.Padding(16);
            this.lblContent.Size = new System.Drawing.Size(400, 252);
            this.lblContent.TabIndex = 1;
            this.lblContent.Text = "左边的树列出项目中的组、实体及枚举。\r\n\r\n"
                + "新建：工具栏第一个按钮，新建实体或枚举；在树上按右键可新建子实体、新建组、修改、转到、删除。\r\n"
                + "设计 / 代码预览：切换所选对象的设计视图和代码视图。\r\n"
                + "保存：保存设计的内容；在代码视图中把代码输出到项目。\r\n"
                + "导出：把树上勾选的对象输出为 .cs 及 .hbm.xml 文件。\r\n"
                + "结构导入导出：打开数据库结构工具。\r\n\r\n"
                + "NHibernate代码生成器Frog，来自code_author[author@mail.example]";
            // 
            // About
            // 
            this.Controls.Add(this.lblContent);
            this.Controls.Add(this.lblTitle);
            this.Name = "About";
            this.Size = new System.Drawing.Size(400, 300);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
