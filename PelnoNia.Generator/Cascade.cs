/*
 * Base cascade option with default text and the value "none", which subclasses override; ToString
 * returns CascadeText, so lists show the display text.
 */
namespace PelnoNia.Generator {
    public class Cascade {
        public Cascade() {
        }

        public virtual string CascadeText {
            get { return "未定义"; }
        }

        public virtual string CascadeValue {
            get { return "none"; }
        }

        public override string ToString()
        {
            return CascadeText;
        }
    }
}
