/*
 * Tool window that lists copied properties by name, column type and description. Each row's Tag
 * holds the MemberProperty itself. Dragging a row starts a Move drag whose data is the
 * ListViewItem, so a drop target gets the item and, through its Tag, the property.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace PelnoNia.Generator.Windows.Forms.Dialogs
{
    /// <summary>
    /// 复制过的属性列表，拖放其中的属性到实体的属性列表即可粘贴
    /// </summary>
    public class PasteSelectForm : Form
    {
        private ListView listView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private System.ComponentModel.Container components = null;

        public PasteSelectForm()
        {
            InitializeComponent();
        }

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

        /// <summary>
        /// 列出属性
        /// </summary>
        /// <param name="pProperties">属性</param>
        public void ListProperties(List<MemberProperty> pProperties)
        {
            // Clearing first makes each call a full refresh, so repeated calls from PasteHelper do
            // not duplicate rows.
            this.listView1.Items.Clear();
            foreach (MemberProperty p in pProperties)
            {
                ListViewItem pListItem = new ListViewItem();
                pListItem.Text = p.PropertyName;
                pListItem.Tag = p;
                // Sub-items must follow the column order: type, then description.
                pListItem.SubItems.Add(p.ColumnType.ToString());
                pListItem.SubItems.Add(p.DocDescription);
                this.listView1.Items.Add(pListItem);
            }
        }

        private void listView1_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The ListViewItem, not the property, is the drag data. With MultiSelect off, exactly
            // the dragged row is carried.
            this.listView1.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(292, 166);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listView1_ItemDrag);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "名称";
            this.columnHeader1.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "类型";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "说明";
            this.columnHeader3.Width = 120;
            // 
            // PasteSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 166);
            this.Controls.Add(this.listView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "PasteSelectForm";
            this.ShowInTaskbar = false;
            this.Text = "复制的属性（拖放到属性列表即粘帖）";
            this.TopMost = true;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
