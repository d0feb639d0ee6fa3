using System;

namespace PelnoNia.Generator.Schema.Forms
{
	/// <summary>
	/// DbServer 数据库连接的基类：连接串、NHibernate 的驱动设置以及读取表结构的 IDbSchema。
	/// </summary>
	[Serializable]
	public abstract class DbServer
	{
		/// <summary>
		/// Name is only a display label. ConnectString is what NHibernate connects with.
		/// </summary>
		private string mName;
		private string mConnectString;

		/// <summary>
		/// 连接的名称
		/// </summary>
		public string Name
		{
			get
			{
				return mName;
			}
			set
			{
				mName = value;
			}
		}

		/// <summary>
		/// 连接串
		/// </summary>
		public string ConnectString
		{
			get
			{
				return mConnectString;
			}
			set
			{
				mConnectString = value;
			}
		}

		/// <summary>
		/// NHibernate 的 connection.driver_class
		/// </summary>
		public abstract string ConnectionDriverClass{get;}

		/// <summary>
		/// NHibernate 的 connection.provider
		/// </summary>
		public abstract string ConnectionProvider{get;}

		/// <summary>
		/// NHibernate 的 dialect
		/// </summary>
		public abstract string Dialect{get;}

		/// <summary>
		/// 读取数据库结构的对象
		/// </summary>
		public abstract IDbSchema DbSchema{get;}

		/// <summary>
		/// 读出所有的表
		/// </summary>
		public void ListTables()
		{
			// Call order is ListTables once, then NextTable for each table, then NextColumn until
			// it returns false. This cursor lives in the shared DbSchema, so only one reader may
			// walk it at a time.
			DbSchema.ListTables();
		}

		/// <summary>
		/// 下一个表
		/// </summary>
		public bool NextTable(out TableInfo pTableInfo)
		{
			return DbSchema.NextTable(out pTableInfo);
		}

		/// <summary>
		/// 当前表的下一个列
		/// </summary>
		public bool NextColumn(out ColumnInfo pColumnInfo)
		{
			return DbSchema.NextColumn(out pColumnInfo);
		}
	}
}
