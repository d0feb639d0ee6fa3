/*
 * Column type for unset types: it maps to System.Object, needs no length and may not serve as a
 * primary key.
 */
using System;

namespace PelnoNia.Generator
{
	/// <summary>
	/// Summary description for ColumnTypeNotDefine.
	/// </summary>
	public class ColumnTypeNotDefine : ColumnType
	{
		public ColumnTypeNotDefine()
		{
		}

	
		public override string TypeName
		{
			get{return "NotDefine";}
		}

		public override string DotNetTypeName
		{
			get{return "System.Object";}
		}
		
		public override bool NeedLength
		{
			get{return false;}
		}
		public override bool CanPrimaryKey
		{
			get{return false;}
		}
	}
}
