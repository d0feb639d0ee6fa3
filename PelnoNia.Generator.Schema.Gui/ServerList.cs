/*
 * Keeps a list of DbServer objects behind IList and stores the whole list in a binary file. Every
 * list member forwards to one ArrayList, and the untyped members accept any object. Save writes
 * this instance with BinaryFormatter. FromFile reads it back through ServerListBinder, which
 * rejects any type name outside the allowed set. On any read failure, FromFile can delete the file
 * and return an empty list instead of throwing.
 */
#region Reference
using System; 
using System.IO; 
using System.Collections; 
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using PelnoNia.Generator.Schema.Forms;
#endregion

namespace PelnoNia.Generator.Schema.Gui
{
	/// <summary>
	/// Serializable list of database servers
	/// </summary>
	[Serializable]
	public class ServerList : System.Collections.IList
	{
		ArrayList memArray; 
		
		public ServerList()
		{
			memArray = new ArrayList(); 
		}

		public DbServer this[int index]
		{
			get
			{
				return (DbServer)memArray[index];   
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

		public void Add(DbServer pServer)
		{
			memArray.Add(pServer);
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
			Stream stream = null;
			try
			{
				IFormatter formatter = new BinaryFormatter();
				stream = new FileStream(pFileName, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read);
				formatter.Serialize(stream, this);
			}
			catch (Exception error)
			{
				throw error; 
			}
			finally
			{
				if (stream != null)
					stream.Close();
				
			}
		}

		/// <summary>
		/// With pErrorDelete true, any failure, such as a missing file or a rejected type, yields
		/// an empty list. For example, a missing file leaves the stream null, File.Delete has
		/// nothing to remove, and a new ServerList is returned; with false, the exception
		/// propagates.
		/// </summary>
		public static ServerList FromFile(string pFileName, bool pErrorDelete)
		{
			ServerList aServers = null;
			Stream stream = null;
			try
			{
				IFormatter formatter = new BinaryFormatter();
				// The binder must be set before Deserialize so that every type named in the stream
				// passes through BindToType.
				formatter.Binder = new ServerListBinder();
				stream = new FileStream(pFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
				aServers = (ServerList)formatter.Deserialize(stream);
			}
			catch(Exception error)
			{
				if (pErrorDelete)
				{
					// The stream was opened without FileShare.Delete, so it is closed before
					// File.Delete. Nulling it keeps the finally block from closing it a second
					// time.
					if (stream != null)
					{
						stream.Close(); 
						stream = null; 
					}

					// If File.Delete itself throws, that exception leaves FromFile and no list is
					// returned.
					File.Delete(pFileName); 
					aServers = new ServerList();
				}
				else
					throw error; 
			
			}
			finally
			{
				if (stream != null)
					stream.Close(); 
			}

			

			return aServers; 
			
		}

		/// <summary>
		/// Restricts deserialization to the types a server list is made of
		/// </summary>
		private sealed class ServerListBinder : SerializationBinder
		{
			/// <summary>
			/// Resolves the assembly-qualified name without throwing. An unresolved or disallowed
			/// type raises SerializationException, which aborts Deserialize and lands in FromFile's
			/// catch block.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = Type.GetType(typeName + ", " + assemblyName, false);
				if (type == null || !IsAllowed(type))
					throw new SerializationException("Type not allowed: " + typeName);
				return type;
			}

			private static bool IsAllowed(Type type)
			{
				// Arrays are judged by their element type; for example, DbServer[] passes because
				// DbServer passes.
				if (type.IsArray)
					return IsAllowed(type.GetElementType());

				// Each generic argument must pass, and the generic type itself is then checked by
				// the assembly rules below; for example, List<DbServer> passes only because
				// List<T> is in System.Collections.Generic.
				if (type.IsGenericType)
				{
					foreach (Type arg in type.GetGenericArguments())
					{
						if (!IsAllowed(arg))
							return false;
					}
				}

				// Delegate types are refused wherever they appear, including as array elements or
				// generic arguments.
				if (typeof(Delegate).IsAssignableFrom(type))
					return false;

				Assembly assembly = type.Assembly;
				// Any type from this assembly or from DbServer's assembly is accepted.
				if (assembly == typeof(ServerList).Assembly || assembly == typeof(DbServer).Assembly)
					return true;

				// From the core library, only the System, System.Collections and
				// System.Collections.Generic namespaces are accepted; System.IO types, for
				// example, fall through to false.
				if (assembly == typeof(object).Assembly)
				{
					// This type lives in the System namespace, so it has to be excluded by name
					// before the namespace test.
					if (type.FullName == "System.DelegateSerializationHolder")
						return false;
					return type.Namespace == "System"
						|| type.Namespace == "System.Collections"
						|| type.Namespace == "System.Collections.Generic";
				}

				// Types from any other assembly are rejected.
				return false;
			}
		}
	}
}
