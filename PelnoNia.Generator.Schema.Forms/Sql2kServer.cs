/*
 * Holds SQL Server 2000 connection settings and turns them into two connection strings. An ADO.NET
 * string is stored in ConnectString at construction and goes with the NHibernate driver, provider
 * and dialect names. An OLE DB string is used to build the OleDbSchema that reads the database's
 * tables. That schema reader is created on the first DbSchema access and then cached.
 */
using System;

namespace PelnoNia.Generator.Schema.Forms
{
	/// <summary>
	/// Sql2kServer 的摘要说明。
	/// </summary>
	[Serializable]
	public class Sql2kServer : DbServer
	{
		/// <summary>
		/// This field is not serialized, so a deserialized instance starts with null here and
		/// DbSchema builds a new reader on first use.
		/// </summary>
		[NonSerialized]
		public OleDbSchema schema;
		private bool mByTrust;
		private string mServerAddress;
		private string mDatabaseName;
		private string mUserName;
		private string mPassword;

		public bool ByTrust
		{
			get
			{
				return mByTrust;
			}
			set
			{
				mByTrust = value;
			}
		}

		public string ServerAddress
		{
			get
			{
				return mServerAddress;
			}
			set
			{
				mServerAddress = value;
			}
		}

		public string DatabaseName
		{
			get
			{
				return mDatabaseName;
			}
			set
			{
				mDatabaseName = value;
			}
		}

		public string UserName
		{
			get
			{
				return mUserName;
			}
			set
			{
				mUserName = value;
			}
		}

		public string Password
		{
			get
			{
				return mPassword;
			}
			set
			{
				mPassword = value;
			}
		}

		public Sql2kServer(bool pByTrust,string pServerAddress,string pDatabaseName,string pUserName,string pPassword)
		{
			this.ByTrust = pByTrust;
			this.ServerAddress = pServerAddress;
			this.DatabaseName = pDatabaseName;
			this.UserName = pUserName;
			this.Password = pPassword;

			// ConnectString is built only here, so setting the properties later does not rebuild
			// it. Trusted mode uses integrated Windows security and leaves out UserName and
			// Password.
			if(this.ByTrust)
				this.ConnectString = string.Format("Server={0};initial catalog={1};Integrated Security=SSPI",this.ServerAddress,this.DatabaseName);
			else
				this.ConnectString = string.Format("Server={0};initial catalog={1};UID={2};PWD={3}",this.ServerAddress,this.DatabaseName,this.UserName,this.Password);
			schema = null;
		}

		public override string ConnectionDriverClass
		{
			get
			{
				return "NHibernate.Driver.SqlClientDriver";
			}
		}

		public override string ConnectionProvider
		{
			get
			{
				return "NHibernate.Connection.DriverConnectionProvider";
			}
		}

		public override string Dialect
		{
			get
			{
				return "NHibernate.Dialect.MsSql2000Dialect";
			}
		}

		public override IDbSchema DbSchema
		{
			get
			{
				// The reader is built once from the current settings and reused afterwards.
				if(schema==null)
					schema =new OleDbSchema(getOleConnectString());
				return schema;
			}
		}

		private string getOleConnectString()
		{
			// This uses the same values as ConnectString, but with Provider=SQLOLEDB and Data
			// Source, as the OLE DB reader needs.
			if(this.ByTrust)
				return string.Format("Provider=SQLOLEDB;Data Source={0};initial catalog={1};Integrated Security=SSPI",this.ServerAddress,this.DatabaseName);
			else
				return string.Format("Provider=SQLOLEDB;Data Source={0};initial catalog={1};UID={2};PWD={3}",this.ServerAddress,this.DatabaseName,this.UserName,this.Password);
		}

		public override string ToString()
		{
			// For example, Name Main gives [Sql2K]Main.
			return "[Sql2K]" + this.Name;
		}

	}
}
