/*
 * Runs inside the generator domain and builds an NHibernate Configuration from four connection
 * settings plus added hbm mapping files. It then either creates the schema with SchemaExport or
 * prints selected table-creation statements. Config must run before AddHbmXml, because Config
 * creates the Configuration that the mappings are added to. Before either output method runs,
 * Console out and error are redirected to the writers in Out and Error.
 */
using System;
using System.IO;
using NHibernate.Dialect;
using NHibernate.Tool.hbm2ddl;
using NHibernate.Cfg;
using System.Collections;

namespace PelnoNia.Generator.Schema
{
	public class SchemaExportor:MarshalByRefObject, IDisposable
	{
		private TextWriter outWriter;
		private TextWriter errorWriter;

		public TextWriter Out
		{
			get
			{
				return outWriter;
			}
			set
			{
				outWriter = value;
			}
		}
		public TextWriter Error
		{
			get
			{
				return errorWriter;
			}
			set
			{
				errorWriter = value;
			}
		}
		/// <summary>
		/// Filter for the preview: the names of tables whose statements are printed. Each name is
		/// both key and value.
		/// </summary>
		Hashtable _outTableNames = new Hashtable();
		public SchemaExportor()
		{
			_cfg = null;
		}

		string mConnectionProvider;
		string mDialect;
		string mConnectionDriverClass;
		string mConnectString;

		public string ConnectionProvider
		{
			get
			{
				return mConnectionProvider;
			}
			set
			{
				mConnectionProvider = value;
			}
		}

		public string Dialect
		{
			get
			{
				return mDialect;
			}
			set
			{
				mDialect = value;
			}
		}

		public string ConnectionDriverClass
		{
			get
			{
				return mConnectionDriverClass;
			}
			set
			{
				mConnectionDriverClass = value;
			}
		}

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

		public void Config(string pConnectionDriverClass,string pConnectionProvider,string pDialect,string pConnectString)
		{
			ConnectionDriverClass = pConnectionDriverClass;
			ConnectionProvider = pConnectionProvider;
			Dialect = pDialect;
			ConnectString = pConnectString;
			configure();
		}

		private void configure1()
		{
			_cfg = new Configuration();
			_cfg.SetProperty("hibernate.connection.provider",ConnectionProvider);
			_cfg.SetProperty("hibernate.dialect",Dialect);
			_cfg.SetProperty("hibernate.connection.driver_class",ConnectionDriverClass);
			_cfg.SetProperty("hibernate.connection.connection_string",ConnectString);
		}

		/// <summary>
		/// Replaces any earlier Configuration, so mappings added before a later Config call are
		/// dropped.
		/// </summary>
		private void configure()
		{
			_cfg = new Configuration();
			_cfg.SetProperty("connection.provider",ConnectionProvider);
			_cfg.SetProperty("dialect",Dialect);
			_cfg.SetProperty("connection.driver_class",ConnectionDriverClass);
			_cfg.SetProperty("connection.connection_string",ConnectString);

		}

		private Configuration _cfg=null;
		/// <summary>
		/// Throws if Config has not run, since _cfg is still null. A null table name adds the
		/// mapping without touching the filter, and a duplicate name is ignored.
		/// </summary>
		public void AddHbmXml(string pFileName,string pOutScriptTableName)
		{
			_cfg.AddXmlFile(pFileName);
			if (pOutScriptTableName != null)
			{
				if (!_outTableNames.Contains(pOutScriptTableName))
					_outTableNames.Add(pOutScriptTableName,pOutScriptTableName);
			}
		}
		public void Creat()
		{
			Console.SetOut(outWriter);
			Console.SetError(errorWriter);
			// With both flags true, SchemaExport prints the script to the redirected console and
			// runs it against the configured database.
			new SchemaExport(_cfg).Create(true,true);
		}
		public void PreViewSchemaCreationScript()
		{
			Console.SetOut(outWriter);
			Console.SetError(errorWriter);
			// Always uses the SQL Server 2000 dialect, whatever Dialect holds.
			MsSql2000Dialect dial = new MsSql2000Dialect();
			string[] s = _cfg.GenerateSchemaCreationScript(dial);
			string tableName = null;
			for (int i = 0; i < s.Length; i++) 
			{
				tableName = getTableName(s[i]);
				// Statements that are neither "create table" nor "alter table" yield an empty name
				// and are skipped.
				if (tableName == "")
				{
					continue;
				}
				else 
				{
					if (_outTableNames.Contains(tableName))
					{
						// "create table Users (" becomes "create table dbo.Users (". Replace is
						// case-sensitive, so "alter table" statements for listed tables print
						// unchanged.
						string rs = s[i].Replace("create table ","create table dbo.");
						Console.Out.WriteLine(rs);
					}
				}
			}
		}

		/// <summary>
		/// Returns the name after "create table ", matched case-insensitively and ending at the
		/// next space. Brackets are kept, so "create table [Order] (" gives "[Order]" and the
		/// filter must hold "[Order]". Otherwise it tries "alter table " without brackets, so
		/// "alter table Orders add ..." gives "Orders". If neither matches, it returns "".
		/// </summary>
		private string getTableName(string code)
		{
			string str = @"(create table )([\w\d\[\]_]+)( )";
			System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(str,System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			System.Text.RegularExpressions.Match m = r.Match(code);
			if (m.Success)
				return m.Groups[2].Value;
			else
			{
				str = @"(alter table )([\w\d_]+)( )";
				r = new System.Text.RegularExpressions.Regex(str,System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				m = r.Match(code);
				if (m.Success)
					return m.Groups[2].Value;
				else return "";
			}
			
		}

		#region IDisposable Members

		/// <summary>
		/// Nothing to release.
		/// </summary>
		public void Dispose()
		{
			
		}

		#endregion
	}
}
