using System;
using System.Collections;

namespace PelnoNia.Generator
{
	/// <summary>
	/// CascadeContext 的摘要说明。
	/// </summary>
	public class CascadeContext
	{
		/// <summary>
		/// Instances carry no state; all members are static and share one registry for the whole
		/// process.
		/// </summary>
		public CascadeContext()
		{
		}
		/// <summary>
		/// Registered cascades in registration order; NextType walks this list through the cursor
		/// below.
		/// </summary>
		private static ArrayList types;
		/// <summary>
		/// Shared cursor for First/NextType, so two interleaved walks move the same position.
		/// </summary>
		private static int position;
		
		static CascadeContext()
		{
			CascadeContext.types = new System.Collections.ArrayList();
			CascadeContext.position = 0;
		}
    
		/// <summary>
		/// 清空读取
		/// </summary>
		public static void Clear()
		{
			// Leaves the cursor where it was, so call First before walking the list again.
			types.Clear();
		}
  
		/// <summary>
		/// 当前级联类型的数目
		/// </summary>
		public static int Count
		{
			get{return types.Count;}
		}
    
		/// <summary>
		/// 登记一个级联方式
		/// </summary>
		/// <param name="pCascade"></param>
		public static void RegistCascade(Cascade pCascade)
		{
			// Duplicates are kept; GetCascade returns the earliest match.
			types.Add(pCascade);
		}
    
		/// <summary>
		/// 根据类型名称得到级联类型
		/// </summary>
		/// <param name="pCascadeValue"></param>
		/// <returns></returns>
		public static Cascade GetCascade(string pCascadeValue)
		{
			// Exact, case-sensitive match on CascadeValue; returns null when nothing matches.
			for(int i=0;i<types.Count;i++)
			{
				Cascade cascade=types[i] as Cascade;
				if (cascade!=null)
					if (cascade.CascadeValue==pCascadeValue) return cascade;
			}
			return null;
		}
    
		/// <summary>
		/// 将定位器定位于第一个 读取的数据处
		/// </summary>
		public static void First()
		{
			position=0;
		}
    
		/// <summary>
		/// 下一个级联实例
		/// </summary>
		/// <param name="pCascade"></param>
		/// <returns></returns>
		public static bool NextType(out Cascade pCascade)
		{
			if (position>=types.Count)
			{
				pCascade=null;
				return false;
			}
      
			// Returns true even when the stored entry is null.
			pCascade=types[position] as Cascade;
      
			position++;
			return true;
		}
    
	}

}
