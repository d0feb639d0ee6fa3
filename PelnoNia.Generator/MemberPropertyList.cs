/*
 * An ArrayList-backed IList of MemberProperty with typed indexers by position and by PropertyName.
 * Only the public Add is typed; the IList members Insert, the explicit Add and the explicit
 * indexer setter take any object. Callers using those members must still store MemberProperty
 * objects only, because both typed indexers cast every item they read.
 */
using System;
using System.Collections;

namespace PelnoNia.Generator
{
    public class MemberPropertyList : IList
	{
        System.Collections.ArrayList memArray;
        //实现ICollection
        public MemberPropertyList()
        {

            memArray = new System.Collections.ArrayList();
        }
        public MemberProperty this[int index]
        {
            get
            {
                return (MemberProperty)memArray[index];
            }

        }
        public MemberProperty this[string propertyName]
        {
            get
            {
                // Linear, case-sensitive scan that returns the first item with an equal
                // PropertyName, or null when none matches.
                for (int i = 0; i < memArray.Count; i++)
                {
                    MemberProperty item = (MemberProperty)memArray[i];
                    if (item.PropertyName == propertyName) return item;
                }
                return null;
            }
        }

		#region ICollection 成员
		public void CopyTo(Array a,int index)
        {

            memArray.CopyTo(a, index);
        }

        public int Count
        {

            get
            {
                return memArray.Count;
            }
        }

        public object SyncRoot
        {

            get
            {
                // Callers that lock SyncRoot lock on the list itself.
                return this;
            }
        }

        public bool IsSynchronized
        {

            get
            {
                // No locking is done inside the list; callers sharing it across threads must lock
                // SyncRoot themselves.
                return false;
            }
        }


        public System.Collections.IEnumerator GetEnumerator()
        {

            return memArray.GetEnumerator();
        }
        #endregion

        public void Add(MemberProperty newProperty)
        {
            memArray.Add(newProperty);
        }


        #region IList 成员

        public bool IsReadOnly
        {

            get
            {
                return memArray.IsReadOnly;
            }
        }

        /// <summary>
        /// Implemented explicitly so that the public int indexer can return MemberProperty.
        /// </summary>
        object IList.this[int index]
        {
            get
            {
                return memArray[index];
            }
            set
            {
                memArray[index] = value;
            }
        }

        public void RemoveAt(int index)
        {

            memArray.RemoveAt(index);
        }

        public void Insert(int index, object value)
        {

            memArray.Insert(index, value);
        }

        public void Remove(object value)
        {

            memArray.Remove(value);
        }

        /// <summary>
        /// ArrayList matches with Equals, so Contains, IndexOf and Remove find an item by whatever
        /// equality MemberProperty defines.
        /// </summary>
        public bool Contains(object value)
        {

            return memArray.Contains(value);
        }

        public void Clear()
        {

            memArray.Clear();
        }

        public int IndexOf(object value)
        {

            return memArray.IndexOf(value);
        }

        /// <summary>
        /// Returns the index at which the value was stored.
        /// </summary>
        int IList.Add(object value)
        {

            return memArray.Add(value);
        }

        #endregion

        #region IList 成员

        public bool IsFixedSize
        {

            // False for a plain ArrayList.
            get { return memArray.IsFixedSize; }
        }

    }
    #endregion
}
