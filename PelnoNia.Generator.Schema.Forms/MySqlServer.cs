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
		/// <summary>
		/// Not serialized. After loading from file it is null, and DbSchema rebuilds it on first
		/// use.
		/// </summary>
		[NonSerialized]
		public MySqlDbSchema schema;

		public MySqlServer(string pServerAddress,int pPort,string pDatabaseName,string pUserName,string pPassword)
		{
			this.ConnectString = string.Format("Server={0};Port={1};Database={2};Uid={3};Pwd={4};SslMode=None",pServerAddress,pPort,pDatabaseName,pUserName,pPassword);
			schema = null;
		}

		public override string ConnectionDriverClass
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
				// Built once from ConnectString as it stands at that moment. Later changes to
				// ConnectString don't reach an existing schema.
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
