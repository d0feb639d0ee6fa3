/*
 * Describes one enum member with a name, an integer value and text fields. Equality, the hash code
 * and the > and < operators all use Value alone, so two fields with different names but the same
 * Value are equal.
 */
namespace PelnoNia.Generator.Enumspace {
    public class EnumField {
        public EnumField() {
        }

        private string mName;
        public string Name {
            get { return mName; }
            set { mName = value; }
        }

        private int mValue;
        public int Value {
            get { return mValue; }
            set { mValue = value; }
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
        
        public override string ToString()
        {
 	        return Name;
        }

        public override bool Equals(object obj)
        {
            if (obj is EnumField) {
                EnumField e = (EnumField)obj;
                return e.Value == this.Value;
            } else
                return false;
        }

        public override int GetHashCode()
        {
 	        return Value;
        }

        /// <summary>
        /// Both operands must be non-null; the result compares Value only.
        /// </summary>
        public static bool operator >(EnumField pObj, EnumField pObj2) {
            return pObj.Value > pObj2.Value;
        }

        public static bool operator <(EnumField pObj, EnumField pObj2) {
            return pObj.Value < pObj2.Value;
        }
    }
}
