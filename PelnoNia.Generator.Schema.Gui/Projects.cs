  /*
   * Keeps a list of AppProject objects behind the IList interface and reads or writes the whole
   * list as one XML file. Every list member forwards to a single ArrayList. The typed Add and
   * indexer work with AppProject, while the untyped Add, Insert and setter accept any object, so
   * the typed indexer's cast throws on an entry of another type. Save serializes this instance
   * with XmlSerializer, and FromFile builds a new instance from such a file.
   */
  #region Reference
using System; 
using System.IO; 
using System.Collections; 
using System.Xml;
using System.Xml.Serialization; 

#endregion

namespace PelnoNia.Generator.Schema.Gui
{
	/// <summary>
	/// Save all the open projects
	/// </summary>
	public class Projects : System.Collections.IList
	{
		/// <summary>
		/// File name for the saved project list; Save and FromFile do not read it, so callers must
		/// pass the path themselves.
		/// </summary>
		public const string PROJECTS_FILE_NAME = "NFrogProjects.xml"; 
		ArrayList memArray; 
		
		public Projects()
		{
			memArray = new ArrayList(); 
		}

		public AppProject this[int index]
		{
			get
			{
				return (AppProject)memArray[index];   
			}
		}

		public void CopyTo(Array a, int index)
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
				// Returns the list itself as the lock object, and IsSynchronized reports false, so
				// callers must do their own locking around shared use.
				return this; 
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return false; 
			}
		}

		public IEnumerator GetEnumerator()
		{
			return memArray.GetEnumerator();
		}

		public void Add(AppProject pProject)
		{
			memArray.Add(pProject);
		}

		public bool IsReadOnly
		{
			get
			{
				return memArray.IsReadOnly; 
			}
		}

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

		public void Insert(int index, Object value )
		{
			memArray.Insert(index, value); 
		}

		public void Remove(Object value)
		{
			memArray.Remove(value); 
		}

		public bool Contains(Object value)
		{
			return memArray.Contains(value); 
		}

		public void Clear()
		{
			memArray.Clear(); 
		}

		public int IndexOf (Object value)
		{
			return memArray.IndexOf(value); 
		}

		int IList.Add(Object value)
		{
			return memArray.Add(value); 
		}

		public bool IsFixedSize
		{
			get
			{
				return memArray.IsFixedSize; 
			}
		}

		public void Save(string pFileName)
		{
			TextWriter writer = null;
			try
			{
				// XmlSerializer treats a type implementing ICollection as a collection: it writes
				// the items it reaches through the int indexer and reads them back through the
				// public Add(AppProject).
				XmlSerializer ser = new XmlSerializer(typeof(Projects)); 
				// StreamWriter creates the file or overwrites an existing one.
				writer = new StreamWriter(pFileName);
				ser.Serialize(writer,this); 
			}
			catch (Exception error)
			{
				throw error; 
			}
			finally
			{
				// Runs on success and on error, so the file handle is released before any
				// exception reaches the caller.
				if (writer != null)
					writer.Close();
				
			}
		}

		public static Projects FromFile(string pFileName)
		{
			Projects aProjects = null;
			TextReader reader = null;

			try
			{
				XmlSerializer ser = new XmlSerializer(typeof(Projects)); 
				reader = new StreamReader(pFileName);
				XmlReaderSettings settings = new XmlReaderSettings();
				// A document containing a DTD raises an XmlException instead of being processed,
				// and with a null resolver no external resources are fetched.
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;
				object obj = ser.Deserialize(XmlReader.Create(reader, settings)); 
				// A null result leaves aProjects null, so FromFile returns null rather than an
				// empty list.
				if (obj != null)
					aProjects = (Projects)obj; 
	
			}
			catch(Exception error)
			{
				throw error; 
			
			}
			finally
			{
				if (reader != null)
					reader.Close(); 
			}
			return aProjects; 
			
		}
	}
}
