/*
 * Keeps an ordered list of copied properties and shows them in one reusable PasteSelectForm.
 * AddPaste feeds the list, and ShowSelectForm refreshes the window and brings it forward.
 */
using System.Collections.Generic;

namespace PelnoNia.Generator.Windows.Forms.Dialogs
{
    /// <summary>
    /// 保存复制过的属性，并在一个小窗口中列出，从中把属性拖放到实体的属性列表
    /// </summary>
    public class PasteHelper
    {
        private List<MemberProperty> mPasteProperties;
        private PasteSelectForm mSelectForm;

        public PasteHelper()
        {
            mPasteProperties = new List<MemberProperty>();
            mSelectForm = null;
        }

        /// <summary>
        /// 添加复制的属性
        /// </summary>
        /// <param name="pProperty">属性</param>
        public void AddPaste(MemberProperty pProperty)
        {
            if (pProperty == null) return;
            // Removing first keeps one entry per property (by Equals) and moves a re-copied
            // property to the end, so the list is ordered by last copy.
            mPasteProperties.Remove(pProperty);
            mPasteProperties.Add(pProperty);
        }

        /// <summary>
        /// 显示复制过的属性的选择窗口
        /// </summary>
        public void ShowSelectForm()
        {
            // A user-closed modeless form is disposed, so a new one is created. Otherwise the open
            // window is simply refilled.
            if (mSelectForm == null || mSelectForm.IsDisposed)
                mSelectForm = new PasteSelectForm();
            mSelectForm.ListProperties(mPasteProperties);
            mSelectForm.Show();
            mSelectForm.Activate();
        }
    }
}
