/*
 * Typed list of FrogObject that keeps items ordered by the > operator of FrogObject: Add, the
 * AddRange overloads and the copy constructors all place each item before the first existing item
 * that compares greater. Insert and the index setter place items directly and can break that
 * order.
 */
using System;
using System.Collections;

namespace PelnoNia.Generator
{
	/// <summary>
	/// Summary description for FrogObjectCollection.
	/// </summary>
	[Serializable]
	public class FrogObjectCollection : CollectionBase
	{

		public FrogObjectCollection()
		{

		}
		
		public FrogObjectCollection(FrogObjectCollection val)
		{
			this.AddRange(val);
		}
		
		public FrogObjectCollection(FrogObject[] val)
		{
			this.AddRange(val);
		}



	
		public FrogObject this[int index]
		{
			get { return ((FrogObject)(List[index])); }
			set	{ List[index] = value; }
		}

		public int Add(FrogObject val)
		{
			for(int i=0;i<this.Count;i++)
			{
				FrogObject tempObj=(FrogObject)List[i];
				// An item that does not compare greater is passed over, so a new item lands after
				// its equals; e.g. for items ranked 1 and 3, adding 2 inserts at index 1 and
				// returns 1.
				if(tempObj>val)
				{
					List.Insert(i,val);
					return i;
				}

			}

			// Nothing compared greater, so the item is appended and its new last index returned.
			return List.Add(val);

		}

		public void AddRange(FrogObject[] val)
		{
			for (int i = 0; (i < val.Length); i = (i + 1))
			{
				this.Add(val[i]);
			}
		}

		public void AddRange(System.Collections.IList val)
		{
			for (int i = 0; (i < val.Count); i = (i + 1))
			{
				// Each element of the IList is cast to FrogObject, so any other type throws
				// InvalidCastException.
				this.Add((FrogObject)(val[i]));
			}
		}

		public void AddRange(FrogObjectCollection val)
		{
			for (int i = 0; (i < val.Count); i = (i + 1))
			{
				this.Add(val[i]);
			}
		}

		public bool Contains(FrogObject val)
		{
			return List.Contains(val);
		}

		public void CopyTo(FrogObject[] array, int index)
		{
			List.CopyTo(array, index);
		}

		public int IndexOf(FrogObject val)
		{
			return List.IndexOf(val);
		}

		public void Insert(int index, FrogObject val)
		{
			List.Insert(index, val);
		}

		new public FrogObjectEnumerator GetEnumerator()
		{
			return new FrogObjectEnumerator(this);
		}

		public void Remove(FrogObject val)
		{
			// Removal matches by Equals, which Entity overrides to compare names.
			List.Remove(val);
		}
	
		public class FrogObjectEnumerator : IEnumerator
		{
			private IEnumerator baseEnumerator;
			private IEnumerable temp;

			public FrogObjectEnumerator(FrogObjectCollection mappings) 
			{
				this.temp = ((IEnumerable)(mappings));
				this.baseEnumerator = temp.GetEnumerator();
			}

			public FrogObject Current 
			{
				get { return ((FrogObject)(baseEnumerator.Current)); }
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
