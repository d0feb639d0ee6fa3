/*
 * ArrayList-backed collection of EnumField that implements ICollection; its name lookup returns
 * the field itself or null.
 */
using System.Collections;

namespace PelnoNia.Generator.Enumspace {
    public class EnumFieldList : ICollection {
        private ArrayList memArray;
        public EnumFieldList() {
            memArray = new ArrayList();
        }

        public void Add(EnumField pField) {
            memArray.Add(pField);
        }

        /// <summary>
        /// ArrayList.Remove matches with EnumField.Equals, so this removes the first field with the
        /// same Value, which may be a different object from obj.
        /// </summary>
        public void Remove(object obj) {
            memArray.Remove(obj);
        }

        /// <summary>
        /// Returns the first field whose Name matches exactly, or null; it does not return a bool.
        /// </summary>
        public EnumField Contains(string pEnumName) {
            foreach (object o in memArray) {
                EnumField f = (EnumField)o;
                if (f.Name == pEnumName) return f;
            }

            return null;
        }

        #region ICollection 成员

        public bool IsSynchronized {
            get { return memArray.IsSynchronized; }
        }

        public int Count {
            get { return memArray.Count; }
        }

        public EnumField this[int index] {
            get {
                return (EnumField)memArray[index];
            }
        }

        public void CopyTo(System.Array array, int index) {
            memArray.CopyTo(array, index);
        }

        public object SyncRoot {
            get { return memArray.SyncRoot; }
        }

        #endregion

        #region IEnumerable 成员

        public IEnumerator GetEnumerator() {
            return memArray.GetEnumerator();
        }

        #endregion
    }
}
