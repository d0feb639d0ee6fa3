namespace PelnoNia.Generator.Schema.Forms
{
	/// <summary>
	/// TableInfo 数据库中的一个表
	/// </summary>
	public class TableInfo
	{
		private string mTableName;

		/// <summary>
		/// 表名
		/// </summary>
		public string TableName
		{
			get
			{
				return mTableName;
			}
			set
			{
				mTableName = value;
			}
		}

		/// <summary>
		/// Holds only the name. Columns are read separately through the schema cursor.
		/// </summary>
		public TableInfo(string pTableName)
		{
			this.TableName = pTableName;
		}
	}
}
