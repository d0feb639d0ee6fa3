/*
 * An ArrayList-backed collection of EnumObject that implements ICollection and can be saved to and
 * loaded from an XML file. XmlSerializer treats ICollection types as lists: on writing it
 * enumerates the items, and on reading it creates the list and calls the public Add(EnumObject).
 * The typed int indexer is also required for it to accept the type. Contains checks by name, while
 * the ICollection members pass straight through to the inner ArrayList.
 */
using System;
using System.Xml.Serialization;
using System.IO;

using System.Collections;

namespace PelnoNia.Generator.Enumspace
{

    /// <summary>
    /// EnumObject 的集合
    /// </summary>
        public class EnumObjectList: ICollection
	{
        private System.Collections.ArrayList memArray; 
        public EnumObjectList()
		{
            memArray = new System.Collections.ArrayList();
		}


        /// <summary>
        /// 加入一个枚举对象
        /// </summary>
        /// <param name="pEnum"></param>
        public void Add(EnumObject pEnum)
        {
            memArray.Add(pEnum);
        }


        /// <summary>
        /// 是否转运 枚举对象
        /// </summary>
        /// <param name="pEnumOjbectName"></param>
        /// <returns></returns>
        public bool Contains(string  pEnumOjbectName)
        {
            for (int i = 0; i < memArray.Count ; i++)
            {
                // Add accepts only EnumObject, so this cast holds for every stored item.
                EnumObject eObject = (EnumObject)memArray[i];
                // Ordinal, case-sensitive comparison; the first match ends the scan.
                if (eObject.Name == pEnumOjbectName) return true;
 
            }
            return false;
        }


        #region  其他
        public EnumObject this[int index]
        {
            get
            {
                // An index outside 0..Count-1 throws ArgumentOutOfRangeException from the
                // ArrayList.
                return (EnumObject)memArray[index];
            }

        }

        public void Save(string pFileName)
        {
            TextWriter writer = null;
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(EnumObjectList));


                // Replaces any existing file at the path.
                writer = new StreamWriter(pFileName);
                serializer.Serialize(writer, this);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            finally
            {
                if (writer != null)
                    writer.Close();
            }
        }
        public static EnumObjectList FromFile(string pFileName)
        {
            EnumObjectList result = null;
            TextReader reader = null;
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(EnumObjectList));

                reader = new StreamReader(pFileName);

                // Returns a new list built by the serializer, not merged into any existing
                // instance.
                result = (EnumObjectList)serializer.Deserialize(reader);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return result;
        }
        #endregion


        #region ICollection 成员
      public bool IsSynchronized
        {

            // Reports the inner ArrayList's state, which is false for a plain ArrayList.
            get { return memArray.IsSynchronized; }
        }

        public int Count
        {

            get { return memArray.Count; }
        }

        public void CopyTo(Array array, int index)
        {

            memArray.CopyTo(array ,index);
        }

        public object SyncRoot
        {

            get { return memArray.SyncRoot; }
        }

        #endregion

        #region IEnumerable 成员

        public System.Collections.IEnumerator GetEnumerator()
        {

            // The ArrayList enumerator throws if the list is modified while it is being
            // enumerated.
            return memArray.GetEnumerator();
        }
        #endregion
    }
}
