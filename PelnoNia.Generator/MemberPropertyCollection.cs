/*
 * Typed list of MemberProperty over CollectionBase that appends in call order and adds lookup and
 * replacement by PropertyName; copy constructors and AddRange overloads go through Add, and a
 * nested enumerator casts each item to MemberProperty.
 */
using System;
using System.Collections;

namespace PelnoNia.Generator
{
	/// <summary>
	/// Summary description for MemberPropertyCollection.
	/// </summary>
	[Serializable]
	public class MemberPropertyCollection : CollectionBase
	{

		public MemberPropertyCollection()
		{

		}
		
		public MemberPropertyCollection(MemberPropertyCollection val)
		{
			this.AddRange(val);
		}
		
		public MemberPropertyCollection(MemberProperty[] val)
		{
			this.AddRange(val);
		}



	
		public MemberProperty this[int index]
		{
			get { return ((MemberProperty)(List[index])); }
			set	{ List[index] = value; }
		}

		public MemberProperty this[string propertyName]
		{
			get 
			{ 
				// Linear scan; the first property whose PropertyName matches is returned, null
				// when none does.
				for(int i=0;i<this.Count;i++)
				{
					MemberProperty temp=(MemberProperty)List[i];
					if(temp.PropertyName==propertyName)
						return temp;
				}

				return null;
			}
			set
			{
				// Replaces the first property with that name in place, keeping its position; with
				// no match the value is appended, e.g. setting "Age" on a list without Age adds it
				// at the end. The value's own PropertyName is not checked against the key.
				for(int i=0;i<this.Count;i++)
				{
					MemberProperty temp=(MemberProperty)List[i];
					if(temp.PropertyName==propertyName)
					{
						List[i]=value;
						return;
					}
				}

				this.Add(value);
			}
		}

		public int Add(MemberProperty val)
		{
			// Appends without checking for duplicates or key properties; Entity.AddProperty wraps
			// this to track them.
			return List.Add(val);

		}

		public void AddRange(MemberProperty[] val)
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
				// Each IList element is cast to MemberProperty, so another type throws
				// InvalidCastException partway, leaving earlier items added.
				this.Add((MemberProperty)(val[i]));
			}
		}

		public void AddRange(MemberPropertyCollection val)
		{
			for (int i = 0; (i < val.Count); i = (i + 1))
			{
				this.Add(val[i]);
			}
		}

		public bool Contains(MemberProperty val)
		{
			return List.Contains(val);
		}

		public void CopyTo(MemberProperty[] array, int index)
		{
			List.CopyTo(array, index);
		}

		public int IndexOf(MemberProperty val)
		{
			return List.IndexOf(val);
		}

		public void Insert(int index, MemberProperty val)
		{
			List.Insert(index, val);
		}

		new public MemberPropertyEnumerator GetEnumerator()
		{
			return new MemberPropertyEnumerator(this);
		}

		public void Remove(MemberProperty val)
		{
			// A null argument is ignored instead of being passed to the list.
			if (val==null)
				return;

			List.Remove(val);
		}
	
		public class MemberPropertyEnumerator : IEnumerator
		{
			private IEnumerator baseEnumerator;
			private IEnumerable temp;

			public MemberPropertyEnumerator(MemberPropertyCollection mappings) 
			{
				this.temp = ((IEnumerable)(mappings));
				this.baseEnumerator = temp.GetEnumerator();
			}

			public MemberProperty Current 
			{
				get { return ((MemberProperty)(baseEnumerator.Current)); }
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
