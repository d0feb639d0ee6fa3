using System;
using MySql.Data.MySqlClient;

namespace PelnoNia.Generator.Schema.Forms
{
	/// <summary>
	/// MySqlServer MySQL（MariaDB）数据库连接
	/// </summary>
	[Serializable]
	public class MySqlServer : DbServer
	{
		[NonSerialized]
		public MySqlDbSchema schema;
		private string mServerAddress;
		private int mPort;
		private string mDatabaseName;
		private string mUserName;
		private string mPassword;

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

		public int Port
		{
			get
			{
				return mPort;
			}
			set
			{
				mPort = value;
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

		public MySqlServer(string pServerAddress,int pPort,string pDatabaseName,string pUserName,string pPassword)
		{
			this.ServerAddress = pServerAddress;
			this.Port = pPort;
			this.DatabaseName = pDatabaseName;
			this.UserName = pUserName;
			this.Password = pPassword;

			this.ConnectString = string.Format("Server={0};Port={1};Database={2};Uid={3};Pwd={4};SslMode=None",this.ServerAddress,this.Port,this.DatabaseName,this.UserName,this.Password);
			schema = null;
		}

		public override string ConnectionDriverDlass
		{
			get
			{
				return "NHibernate.Driver.MySqlDataDriver";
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
				return "NHibernate.Dialect.MySQL5Dialect";
			}
		}

		public override IDbSchema DbSchema
		{
			get
			{
				if(schema==null)
				{
					MySqlConnection connect = new MySqlConnection(this.ConnectString);
					schema = new MySqlDbSchema(connect,new MySqlDataAdapter(),new MySqlCommand("",connect));
				}
				return schema;
			}
		}

		public override string ToString()
		{
			return "[MySql]" + this.Name;
		}

	}
}
