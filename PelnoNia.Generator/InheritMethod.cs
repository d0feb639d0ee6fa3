/*
 * Base inheritance method whose defaults report no inner hbm XML, build nothing and give the name
 * "Inherit"; subclasses override these, and the two constants hold strategy names.
 */
using System.Xml;

namespace PelnoNia.Generator {
    public class InheritMethod {
        public const string SUB_CLASS = "subclass";
        public const string HEAVY_WEIGHT = "heavyweight";

        public InheritMethod() {
        }

        public virtual bool IsInnerHbmXml {
            get { return false; }
        }

        public virtual void BuildInnerHbmElement(System.Xml.XmlElement pXmlElement, Entity pEntity) {
        }

        public virtual string MethodName {
            get { return "Inherit"; }
        }
    }
}
