/*
 * Gives groups only an edit dialog: both view getters return null, so callers must cope with a
 * missing view.
 */
using System.Windows.Forms;
using PelnoNia.Generator.Windows.Forms.Dialogs;

namespace PelnoNia.Generator.Windows.Forms
{
    /// <summary>
    /// 组的代码管理器：组没有代码视图及设计视图，只有修改对话框
    /// </summary>
    public class GroupManager : CodeManager
    {
        public override FrogView GetCodeViewControl()
        {
            return null;
        }

        public override FrogView GetDesignViewControl()
        {
            return null;
        }

        /// <summary>
        /// 显示组的修改对话框
        /// </summary>
        public override DialogResult ShowModifyDialog(FrogObject pObject)
        {
            // A new form is built per call; pObject must be an ObjectGroup or the cast throws.
            GroupForm frm = new GroupForm();
            frm.ObjectGroup = (ObjectGroup)pObject;
            return frm.ShowDialog();
        }
    }
}
