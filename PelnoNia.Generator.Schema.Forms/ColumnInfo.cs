namespace PelnoNia.Generator.Schema.Forms
{
	/// <summary>
	/// ColumnInfo 表中的一个列，以及它对应的 Frog 类型
	/// </summary>
	public class ColumnInfo
	{
		/// <summary>
		/// Fields keep their defaults unless a schema reader sets them. AllowDBNull and
		/// IsPrimaryKey then stay false and MaxLength stays 0.
		/// </summary>
		private string mColumnName;
		private string mTableName;
		private string mDataTypeName;
		private string mFrogTypeName;
		private int mMaxLength;
		private bool mAllowDBNull;
		private bool mIsPrimaryKey;

		/// <summary>
		/// 列名
		/// </summary>
		public string ColumnName
		{
			get
			{
				return mColumnName;
			}
			set
			{
				mColumnName = value;
			}
		}

		/// <summary>
		/// 所在的表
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
		/// 显示用的列名及数据库类型
		/// </summary>
		public string DataTypeName
		{
			get
			{
				return mDataTypeName;
			}
			set
			{
				mDataTypeName = value;
			}
		}

		/// <summary>
		/// 对应的 Frog 列类型名称
		/// </summary>
		public string FrogTypeName
		{
			get
			{
				return mFrogTypeName;
			}
			set
			{
				mFrogTypeName = value;
			}
		}

		/// <summary>
		/// 长度
		/// </summary>
		public int MaxLength
		{
			get
			{
				return mMaxLength;
			}
			set
			{
				mMaxLength = value;
			}
		}

		/// <summary>
		/// 是否允许为空
		/// </summary>
		public bool AllowDBNull
		{
			get
			{
				return mAllowDBNull;
			}
			set
			{
				mAllowDBNull = value;
			}
		}

		/// <summary>
		/// 是否是主键
		/// </summary>
		public bool IsPrimaryKey
		{
			get
			{
				return mIsPrimaryKey;
			}
			set
			{
				mIsPrimaryKey = value;
			}
		}

		/// <summary>
		/// FrogTypeName starts as an empty string rather than null. A column whose database type
		/// has no mapping therefore keeps an empty type name.
		/// </summary>
		public ColumnInfo(string pColumnName)
		{
			this.ColumnName = pColumnName;
			this.FrogTypeName = "";
		}
	}
}
