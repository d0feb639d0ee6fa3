using System;

namespace PelnoNia.Generator.Windows.Forms.Dialogs
{
    /// <summary>
    /// EachEntityHandler 事件的参数
    /// </summary>
    public class EachEntityEventArgs : EventArgs
    {
    }
}
