/*
 * Hosts one FrogView at a time inside a WinForms Panel and binds it to the current FrogObject. A
 * caller sets FrogObject first, then ShowCodeViewControl or ShowDesignViewControl asks that object
 * for a view control. Show either keeps the current control when its FrogKind matches and only
 * swaps its FrogObject, or installs the new control in place of the old one. Paste and the modify
 * dialog are forwarded to the FrogObject, and after a paste the shown view is refreshed and marked
 * changed.
 */
using System.Windows.Forms;

namespace PelnoNia.Generator
{
    /// <summary>
    /// 本视图的模块管理器
    /// </summary>
    public class CodePlanel
    {

        private Panel _panel;

        public CodePlanel(Panel pPanel)
        {

            _panel = pPanel;
            _view = null;
        }

        private FrogView _view;

        public FrogView FrogView
        {
            get { return _view; }
        }
        /// <summary>
        /// 根据FrogObject 产生代码视图控件,并显示
        /// </summary>
        public void Show(FrogView pFrogView)
        {
            //移除原视图控件
            if (_view == null)
            {
                // First display: there is no earlier view to notify, so the new control is
                // installed directly.
                addControl(pFrogView);
            }
            else
            {
                // Lets the outgoing view act before its FrogObject is replaced or the view is
                // taken off the panel.
                _view.BeforeLeave();
                // Same kind: the existing control stays on the panel and the passed pFrogView is
                // not added at all.
                if (_view.FrogKind == pFrogView.FrogKind)
                    _view.FrogObject = this.FrogObject;
                else
                    addControl(pFrogView);
            }
              
        }
        private void addControl(FrogView pFrogView)
        {
            _view=pFrogView;
            //为新控件赋值
            _view.FrogObject = this.FrogObject;


            _view.Dock =System.Windows.Forms.DockStyle.Fill;
            //添加新的控件
            _panel.Controls.Clear();
            // The panel is cleared first, so it holds only one view, and Fill docking then sizes
            // that view to the whole panel.
            _panel.Controls.Add(pFrogView);


        }
       

        private FrogObject mFrogObject;
        public FrogObject FrogObject
        {
            get { return mFrogObject; }
            set { mFrogObject = value; }
        }


        /// <summary>
        /// 显示代码视图界面
        /// </summary>
        public virtual void ShowCodeViewControl()
        {
            if (this.FrogObject == null) return;
            FrogView control = this.FrogObject.GetCodeViewControl();
            if (control == null) return;
            Show(control);
            // Runs after Show, so the view reloads from the object whether it was reused or newly
            // added.
            _view.RefreshFrogObject();            
        }

        /// <summary>
        /// 显示设计视图
        /// </summary>
        public virtual void ShowDesignViewControl()
        {
            if (this.FrogObject == null) return;
            FrogView control = this.FrogObject.GetDesignViewControl();
            if (control == null) return;
            Show(control);
            _view.RefreshFrogObject();            
        }


        /// <summary>
        /// 显示修改对话框
        /// </summary>
        /// <returns></returns>
        public virtual System.Windows.Forms.DialogResult ShowModifyDialog()
        {

            if (this.FrogObject == null) return DialogResult.None;

            // Returns None when there is no object, which lets callers tell that no dialog
            // appeared.
            return this.FrogObject.CodeManager.ShowModifyDialog(this.FrogObject);

        }

        #region 粘贴处理

       

        /// <summary>
        /// 检测本元素是否允许粘贴对象
        /// </summary>
        /// <param name="pCopyObject"></param>
        /// <returns></returns>
        public virtual bool CanPaste(object pCopyObject)
        {

            if (pCopyObject == null) return false;

            if (this.FrogObject == null) return false;
           

            return this.FrogObject.CanPaste(pCopyObject);
        }

        /// <summary>
        /// 粘贴对象
        /// </summary>
        /// <param name="pCopyObject"></param>
        /// <returns></returns>
        public virtual void Paste(object pCopyObject)
        {
             if (this.FrogObject!=null&&pCopyObject!=null)
             {
                 this.FrogObject.Paste(pCopyObject);
                 // The object still receives the paste when no view is shown yet; only the refresh
                 // and the change flag are skipped.
                 if (_view == null) return;
                 _view.RefreshFrogObject();
                 _view.IsChanged=true;
             }
        }
        #endregion
    }
}
