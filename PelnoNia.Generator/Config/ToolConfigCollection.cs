/*
 * Typed list of ToolConfig over CollectionBase: every add path, including both copy constructors
 * and the AddRange overloads, goes through Add, which appends and returns the new index, and a
 * nested enumerator casts each item to ToolConfig.
 */
using System;
using System.Collections;

namespace PelnoNia.Generator.Config
{
	/// <summary>
	/// Summary description for ToolConfigCollection.
	/// </summary>
	[Serializable]
	public class ToolConfigCollection : CollectionBase
	{

		public ToolConfigCollection()
		{

		}
		
		public ToolConfigCollection(ToolConfigCollection val)
		{
			// Copies references, so both collections share the same ToolConfig objects.
			this.AddRange(val);
		}
		
		public ToolConfigCollection(ToolConfig[] val)
		{
			this.AddRange(val);
		}



	
		public ToolConfig this[int index]
		{
			get { return ((ToolConfig)(List[index])); }
			set	{ List[index] = value; }
		}

		public int Add(ToolConfig val)
		{
			return List.Add(val);

		}

		public void AddRange(ToolConfig[] val)
		{
			// A null array or collection throws NullReferenceException on its length or count
			// before anything is added.
			for (int i = 0; (i < val.Length); i = (i + 1))
			{
				this.Add(val[i]);
			}
		}

		public void AddRange(ToolConfigCollection val)
		{
			for (int i = 0; (i < val.Count); i = (i + 1))
			{
				this.Add(val[i]);
			}
		}

		/// <summary>
		/// Contains, IndexOf and Remove match by Equals, which ToolConfig does not override, so
		/// they find the same instance, not an equal-valued copy.
		/// </summary>
		public bool Contains(ToolConfig val)
		{
			return List.Contains(val);
		}

		public void CopyTo(ToolConfig[] array, int index)
		{
			List.CopyTo(array, index);
		}

		public int IndexOf(ToolConfig val)
		{
			return List.IndexOf(val);
		}

		public void Insert(int index, ToolConfig val)
		{
			List.Insert(index, val);
		}

		new public ToolConfigEnumerator GetEnumerator()
		{
			return new ToolConfigEnumerator(this);
		}

		public void Remove(ToolConfig val)
		{
			List.Remove(val);
		}
	
		public class ToolConfigEnumerator : IEnumerator
		{
			private IEnumerator baseEnumerator;
			private IEnumerable temp;

			public ToolConfigEnumerator(ToolConfigCollection mappings) 
			{
				this.temp = ((IEnumerable)(mappings));
				// The underlying enumerator is taken once here; Reset rewinds that same
				// enumerator.
				this.baseEnumerator = temp.GetEnumerator();
			}

			public ToolConfig Current 
			{
				get { return ((ToolConfig)(baseEnumerator.Current)); }
			}

			object IEnumerator.Current
			{
				get { return baseEnumerator.Current; }
			}
			
			public bool MoveNext() 
			{
				return baseEnumerator.MoveNext();
			}

			bool IEnumerator.MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public void Reset() 
			{
				baseEnumerator.Reset();
			}

			void IEnumerator.Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}
}
