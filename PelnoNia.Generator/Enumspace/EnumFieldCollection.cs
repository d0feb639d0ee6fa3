/*
 * Typed list of EnumField objects built on CollectionBase; every member casts to and from
 * EnumField and delegates storage to the inherited List. Items can be reached by position or by
 * name, and a nested enumerator gives foreach loops EnumField-typed items.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace PelnoNia.Generator.Enumspace
{
	/// <summary>
	/// 用来存放枚举内部的值
	/// </summary>
	[Serializable]
	public class EnumFieldCollection : System.Collections.CollectionBase
	{
		/// <summary>
		/// 默认构造函数
		/// </summary>
		public EnumFieldCollection()
		{		
		}

		/// <summary>
		/// 用另一个枚举值集合构造一个列表对象
		/// </summary>
		/// <param name="val"></param>
		public EnumFieldCollection(EnumFieldCollection val)
		{
			// The new collection holds the same EnumField objects as val, in the same order. A
			// null val throws when its Count is read.
			this.AddRange(val);
		}
		
		/// <summary>
		/// 用一个数据转换对象数组构造一个列表对象
		/// </summary>
		/// <param name="val"></param>
		public EnumFieldCollection(EnumField[] val)
		{
			this.AddRange(val);
		}
		/// <summary>
		/// 默认属性参数。
		/// <param name="index">索引</param>
		/// <returns></returns>
		/// </summary>
		public EnumField this[int index] 
		{
			get { return (EnumField) List[index]; }
			set { List[index] = value; }
		}

        /// <summary>
        /// 用字符串索引出值的情况。
        /// <param name="enumName">枚举值名字</param>
        /// <returns></returns>
        /// </summary>
        public EnumField this[string enumName] 
		{
			get
			{
				// Linear, case-sensitive search that returns the first field whose Name equals
				// enumName, or null. When names repeat, later duplicates are never found by name.
				for (int i=0;i<this.Count;i++)
				{
					EnumField pm = (EnumField)List[i];
					if (pm.Name == enumName)
						return pm;
				}
				return null;
			}
			set
			{
				// Replaces the first same-named field in place, keeping its position. If none
				// matches, the value is appended: setting "Red" on [Blue, Green] gives [Blue,
				// Green, Red]. The value's own Name is not compared with enumName.
				for (int i=0;i<this.Count;i++)
				{
					EnumField pm = (EnumField)List[i];
					if (pm.Name == enumName)
					{
						List[i] = value;
						return;
					}
				}
				this.Add(value);
			}
		}
		/// <summary>加入对象 <param name="val">数据转换对象</param></summary>
		public int Add(EnumField val) 
		{
			return List.Add(val);
		}
		
		/// <summary>加入一个数据转换对象数组 <param name="val">数据转换对象数组</param></summary>
		public void AddRange(EnumField[] val)
		{
			for (int i=0;i<val.Length;i++)
			{
				this.Add(val[i]);
			}
		}

		/// <summary>加入一个数据转换列表对象 <param name="val">数据转换列表对象</param></summary>
		public void AddRange(System.Collections.IList val)
		{
			// Each item is cast to EnumField. A list holding any other type throws
			// InvalidCastException partway through, and the items before it stay added.
			for (int i=0;i<val.Count;i++)
			{
				this.Add((EnumField)val[i]);
			}
		}

        /// <summary>加入一个数据转换列表对象 <param name="val">数据转换列表对象</param></summary>
		public void AddRange(EnumFieldCollection val)
		{
			for (int i=0;i<val.Count;i++)
			{
				this.Add(val[i]);
			}
		}
		
		/// <summary>是否已经包含这个数据转换父类 <param name="val">数据转换对象</param></summary>
		public bool Contains(EnumField val) 
		{
			return List.Contains(val);
		}

		/// <summary>复制出一个一维数组 <param name="array">数组类型</param><param name="index">开始量</param></summary>
		public  void CopyTo(EnumField[] array, int index) 
		{
			List.CopyTo(array,index);
		}

		/// <summary>返回数据转换父类的索引 <param name="val">数据转换对象</param></summary>
		public int IndexOf(EnumField val) 
		{
			return List.IndexOf(val);
		}
		
		/// <summary>插入一个新值 <param name="index">索引位置</param><param name="val">数据转换类型</param></summary>
		public void Insert(int index, EnumField val)
		{
			List.Insert(index, val);
		}

		/// <summary>返回一个自定义迭代器</summary>
		public new EnumFieldEnumerator GetEnumerator() 
		{
			return new EnumFieldEnumerator(this);
		}

		/// <summary>删除一个数据转换对象 <param name="val">数据转换对象</param></summary>
		public void Remove(EnumField val) 
		{
			List.Remove(val);
		}

		/// <summary>
		/// 重载GetEnumerator属性
		/// </summary>
		public class EnumFieldEnumerator : System.Collections.IEnumerator
		{
			System.Collections.IEnumerator baseEnumerator;
			System.Collections.IEnumerable temp;
			/// <summary>
			/// GetEnumerator is called through the IEnumerable-typed field, which reaches
			/// CollectionBase's enumerator instead of the hiding typed method, so this wraps the
			/// plain list enumerator without recursing. Changing the collection during enumeration
			/// makes MoveNext throw.
			/// </summary>
			public EnumFieldEnumerator(EnumFieldCollection mappings)
			{
				temp = mappings;
				baseEnumerator = temp.GetEnumerator();
			}
			/// <summary>把枚举的当前对象转换成枚举值类型</summary>
			public EnumField Current
			{
				get { return (EnumField) baseEnumerator.Current; }
			}
			object System.Collections.IEnumerator.Current
			{
				get { return  baseEnumerator.Current; }
			}
			/// <summary>转移枚举对象内部到下一个对象</summary>
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			bool System.Collections.IEnumerator.MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			/// <summary>迭代器重置器，它直接调用内部的列表重置器</summary>
			public void Reset()
			{
				baseEnumerator.Reset();
			}
			void System.Collections.IEnumerator.Reset()
			{
				baseEnumerator.Reset();
			}
		}

	}

}
