/*
 * Supplies the enum editing screens through the shared CodeManager contract: a code view and a
 * design view, each created on first request and then reused by this manager, and a modal dialog
 * for renaming an enum.
 */
using System.Windows.Forms;
using PelnoNia.Generator.Enumspace;
using PelnoNia.Generator.Windows.Forms.Dialogs;
using PelnoNia.Generator.Windows.Forms.Views;

namespace PelnoNia.Generator.Windows.Forms
{
    /// <summary>
    /// 枚举的代码管理器：代码视图、设计视图及改名对话框
    /// </summary>
    public class EnumCodeManager : CodeManager
    {
        private EnumPreView mCodeView;
        private ModifyEnumStruct mDesignView;

        /// <summary>
        /// 枚举的代码视图
        /// </summary>
        public override FrogView GetCodeViewControl()
        {
            // Created once on first call; later calls return the same instance, so whatever the
            // view holds carries over between requests.
            if (mCodeView == null)
                mCodeView = new EnumPreView();
            return mCodeView;
        }

        /// <summary>
        /// 枚举的设计视图
        /// </summary>
        public override FrogView GetDesignViewControl()
        {
            if (mDesignView == null)
                mDesignView = new ModifyEnumStruct();
            return mDesignView;
        }

        /// <summary>
        /// 显示枚举的改名对话框
        /// </summary>
        public override DialogResult ShowModifyDialog(FrogObject pObject)
        {
            // A new dialog is built per call; the cast throws InvalidCastException unless pObject
            // is an EnumObject, and the dialog result is handed back to the caller.
            EnumNameDialog dlg = new EnumNameDialog();
            dlg.EnumObject = (EnumObject)pObject;
            return dlg.ShowDialog();
        }
    }
}
