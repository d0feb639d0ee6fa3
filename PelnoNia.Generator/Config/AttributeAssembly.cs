/*
 * XML mapping for an <Assembly> element: the Name attribute labels it and the element's inner text
 * holds the Assembly value.
 */
using System.Xml;
using System.Xml.Serialization;

namespace PelnoNia.Generator.Config {
    [XmlRoot("Assembly")]
    public class AttributeAssembly {
        private string mName;
        [XmlAttribute]
        public string Name {
            get { return mName; }
            set { mName = value; }
        }

        private string mAssembly;
        [XmlText]
        public string Assembly {
            get { return mAssembly; }
            set { mAssembly = value; }
        }


    }
}
