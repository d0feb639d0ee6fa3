/*
 * Entity counterpart of the enum manager: a preview view and a structure view, each made on first
 * request and reused by this manager afterwards, plus a modal dialog for editing an entity.
 */
using System.Windows.Forms;
using PelnoNia.Generator.Windows.Forms.Dialogs;
using PelnoNia.Generator.Windows.Forms.Views;

namespace PelnoNia.Generator.Windows.Forms
{
    /// <summary>
    /// 实体的代码管理器：代码视图、设计视图及修改对话框
    /// </summary>
    public class HbmCodeManager : CodeManager
    {
        private ExportPreView mCodeView;
        private ModifyTableStruct mDesignView;

        /// <summary>
        /// 实体的代码视图（类文件及映射文件）
        /// </summary>
        public override FrogView GetCodeViewControl()
        {
            // Single cached instance for the life of this manager.
            if (mCodeView == null)
                mCodeView = new ExportPreView();
            return mCodeView;
        }

        /// <summary>
        /// 实体的设计视图（属性列表）
        /// </summary>
        public override FrogView GetDesignViewControl()
        {
            if (mDesignView == null)
                mDesignView = new ModifyTableStruct();
            return mDesignView;
        }

        /// <summary>
        /// 显示实体的修改对话框
        /// </summary>
        public override DialogResult ShowModifyDialog(FrogObject pObject)
        {
            // The cast requires an Entity; the DialogResult is returned so the caller can act on
            // OK or Cancel.
            TableNameDialog dlg = new TableNameDialog();
            dlg.Entity = (Entity)pObject;
            return dlg.ShowDialog();
        }
    }
}
