/*
 * Version column type, mapped to System.Int64, needing no length and never a primary key; Entity
 * finds its VersionKey by testing for this type.
 */
using System;

namespace PelnoNia.Generator
{
	/// <summary>
	/// Summary description for ColumnTypeVersion.
	/// </summary>
	public class ColumnTypeVersion : ColumnType
	{
		
		public override string TypeName
		{
			get{return "Version";}
		}

		public override string DotNetTypeName
		{
			get{return "System.Int64";}
		}
		
		public override bool NeedLength
		{
			get{return false;}
		}
		public override bool CanPrimaryKey
		{
			get{return false;}
		}
		public ColumnTypeVersion()
		{
			
		}
	}
}
