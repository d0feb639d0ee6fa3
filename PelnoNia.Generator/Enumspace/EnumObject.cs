/*
 * Enum definition node in the frog tree, holding a name, documentation text, a base type name and
 * fields. Name and BaseTypeName serialize as XML attributes. Equality and the hash code use Name,
 * and GetName returns it, which FrogContext lookups and the ordering operators rely on.
 */
using System;
using System.Xml.Serialization;

namespace PelnoNia.Generator.Enumspace {
    public class EnumObject : FrogObject {
        public EnumObject() {
            Name = "";
            BaseTypeName = typeof(Int16).FullName;
            FieldList = new EnumFieldCollection();
        }

        private string mName;
        [XmlAttribute]
        public string Name {
            get { return mName; }
            set { mName = value; }
        }

        private string mDocDescription;
        public string DocDescription {
            get { return mDocDescription; }
            set { mDocDescription = value; }
        }

        private string mMemo;
        public string Memo {
            get { return mMemo; }
            set { mMemo = value; }
        }

        private string mBaseTypeName;
        [XmlAttribute]
        public string BaseTypeName {
            // Null or empty values are replaced by "System.Int16" on read, so the getter never
            // returns an empty string.
            get {
                if (mBaseTypeName == null || mBaseTypeName == "")
                    mBaseTypeName = typeof(Int16).FullName;
                return mBaseTypeName;
            }
            set { mBaseTypeName = value; }
        }

        private EnumFieldCollection mFields;
        public EnumFieldCollection FieldList {
            get { return mFields; }
            set { mFields = value; }
        }

        public override string ToString() {
            return Name;
        }

        public override bool Equals(object obj) {
            if (obj is EnumObject) {
                EnumObject e = (EnumObject)obj;
                return e.Name == this.Name;
            } else
                return false;
        }

        /// <summary>
        /// Uses Name's hash when Name is set; a null Name falls back to the default object hash.
        /// </summary>
        public override int GetHashCode() {
            if (Name == null)
                return base.GetHashCode();
            else
                return Name.GetHashCode();
        }

        public override string GetName() {
            return Name;
        }
    }
}
