/*
 * Abstract base whose subclasses provide the code view and design view controls and show a modify
 * dialog for a given object.
 */
using System.Windows.Forms;

namespace PelnoNia.Generator
{
    /// <summary>
    /// 源代码管理对象，主要被用来动态地管理需要管理的源代码
    /// </summary>
    public abstract class CodeManager
    {
        public abstract FrogView GetCodeViewControl();

        public abstract FrogView GetDesignViewControl();

        public abstract DialogResult ShowModifyDialog(FrogObject pObject);
    }
}
