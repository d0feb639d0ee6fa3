namespace PelnoNia.Generator
{
    /// <summary>
    /// ControlChars 的摘要说明。
    /// </summary>
    public class ControlChars
    {
        public ControlChars()
        {
        }

        /// <summary>
        /// Four spaces rather than a tab character, so generated text is indented with spaces.
        /// </summary>
        public const string Tab = "    ";	    // one Tab =4 Spaces
	
    }
}
