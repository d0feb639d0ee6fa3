/*
 * Cascade option that turns cascading off. Both its display text and its stored value "none" are
 * fixed strings, and the constructor sets nothing.
 */
using System.CodeDom;
using System.Windows.Forms;
using PelnoNia.Generator;

namespace PelnoNia.Generator.Cascades
{
	/// <summary>
	/// None 不进行级连，只读。
	/// </summary>
	public class None : Cascade
	{
		public None()
		{
		}


        public override string CascadeText
        {
            get
            {
                return "不进行级连(none)";
            }
        }

        /// <summary>
        /// CascadeValue is the bare token; CascadeText wraps a label around the same token for
        /// display.
        /// </summary>
        public override string CascadeValue
        {
            get
            {
                return "none";
            }
        }
	}
}
