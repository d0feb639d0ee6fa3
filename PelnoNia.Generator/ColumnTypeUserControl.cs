/*
 * Base Windows Forms control for column-type editors; subclasses override the parameter property
 * and ReFreshFormValue and call RaiseSuffixChanged to notify listeners.
 */
using System.Windows.Forms;

namespace PelnoNia.Generator
{
    public class ColumnTypeUserControl : UserControl
    {
        public virtual ColumnTypeParameter ColumnTypeParameter
        {
            get { return null; }
            set { }
        }

        public virtual void ReFreshFormValue() {
        }

        public event SuffixHandler OnSuffixChanged;

        public void RaiseSuffixChanged(string pNewSuffixName) {
            // Does nothing when no handler is subscribed; otherwise this control is passed as the
            // sender.
            if (OnSuffixChanged != null) OnSuffixChanged(this, new SuffixEventArgs(pNewSuffixName));
        }
    }
}
