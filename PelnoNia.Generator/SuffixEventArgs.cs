using System;

namespace PelnoNia.Generator
{
	/// <summary>
	/// 关键字后缀的事件参数
	/// </summary>
	public class SuffixEventArgs: System.EventArgs 
	{
		/// <summary>
		/// Set only in the constructor and exposed read-only, so every handler sees the same
		/// suffix.
		/// </summary>
		string m_Suffix;

		/// <summary>
		/// 关键字后缀
		/// </summary>
		public string Suffix
		{
			get{return m_Suffix;}
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="pSuffix">关键字后缀</param>
		public SuffixEventArgs(string pSuffix)
		{
			m_Suffix=pSuffix;
		}
	}
	
	/// <summary>
	/// 关键字后缀事件代理
	/// </summary>
	/// <param name="sender">事件源</param>
	/// <param name="e">SuffixEventArgs参数</param>
	public delegate void SuffixHandler(object sender, SuffixEventArgs e);
}
