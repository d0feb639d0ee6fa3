/*
 * One named custom attribute on a member property. Name and IsUsed serialize as XML attributes,
 * IsUsed starts as true, and Paramater is written as a child element.
 */
using System.Xml.Serialization;

namespace PelnoNia.Generator {
    public class MemberProperyCustomAttribute {
        public MemberProperyCustomAttribute() {
            IsUsed = true;
        }

        private string mName;

        [XmlAttribute]
        public string Name {
            get { return mName; }
            set { mName = value; }
        }

        private bool mIsUsed;

        [XmlAttribute]
        public bool IsUsed {
            get { return mIsUsed; }
            set { mIsUsed = value; }
        }

        private string mParamater;

        public string Paramater {
            get { return mParamater; }
            set {
                if (mParamater == value) return;
                mParamater = value;
            }
        }
    }
}
