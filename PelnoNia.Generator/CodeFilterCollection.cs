/*
 * Ordered list of ICodeFilter items that CodeGenerator.GenerateCode runs in index order. It wraps
 * an ArrayList and offers read-only indexing, Add, Count, copying and enumeration, with no
 * removal.
 */
using System;
using System.Collections;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using PelnoNia.Generator.CodeAttribute;
using PelnoNia.Generator.Enumspace;
using System.Collections.Generic;



namespace PelnoNia.Generator
{
    public class CodeFilterCollection
    {
        /// <summary>
        /// CollectionName is a public field with no default value.
        /// </summary>
        public string CollectionName;
        private ArrayList memArray = new ArrayList();

        public CodeFilterCollection()
        {
            memArray = new ArrayList();
        }
        #region IList Members

        public ICodeFilter this[int index]
        {
            // The cast returns null for a null entry; an index outside 0..Count-1 throws from the
            // ArrayList.
            get { return (ICodeFilter)memArray[index]; }
        }
        #endregion

        #region ICollection Members



        public void CopyTo(Array a, int index)
        {
            memArray.CopyTo(a, index);
        }

        public int Count
        {
            get { return memArray.Count; }
        }

        public object SyncRoot
        {
            // SyncRoot is the collection itself and IsSynchronized is false, so callers sharing it
            // across threads must lock on it themselves.
            get { return this; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return memArray.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Null and duplicate filters are accepted and run as often as they appear.
        /// </summary>
        public void Add(ICodeFilter codeFilter)
        {
            memArray.Add(codeFilter);
        }


    }
}
