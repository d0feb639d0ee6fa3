/*
 * Reads a MySQL database's schema through one shared command and data adapter. ListTables fills a
 * DataSet from SHOW TABLES. NextTable takes the next table name and fills a second DataSet with
 * that table's DESCRIBE output. NextColumn walks those rows and turns each into a ColumnInfo. The
 * calls must go in that order, because both DataSets start null and each NextTable call resets the
 * column cursor to the new table. Column types are mapped from MySQL's type text by getNFrogType.
 */
using System;
using System.Data;

namespace PelnoNia.Generator.Schema.Forms
{
	/// <summary>
	/// MySqlDbSchema 的摘要说明。
	/// </summary>
	public class MySqlDbSchema : IDbSchema
	{
		DataSet _dataSetTables;
		DataSet _dataSetColumns;
		int iTable;
		int iColumns;
		string curTableName;
		IDbConnection _connect;
		IDbDataAdapter _ada;
		IDbCommand _command;
		public MySqlDbSchema(IDbConnection pConnect,
										IDbDataAdapter pAda,	
										IDbCommand pCommand)
		{
			this._ada = pAda;
			this._command = pCommand;
			this._connect = pConnect;
			this._dataSetColumns = null;
			this._dataSetTables = null;
			// Every later Fill runs whatever CommandText was last set on this shared command, so
			// the methods only need to rewrite the text before filling.
			this._ada.SelectCommand = this._command;
			this.curTableName = "";

		}

		public void ListTables()
		{
			this.iTable = 0;
			this._dataSetTables = new DataSet();

			string strSql = "show tables;";
			this._command.CommandText = strSql;
			try
			{
				this._ada.Fill(this._dataSetTables);
			}
			catch(System.Exception eParam)
			{
				throw eParam;
			}
		}

		public bool NextTable(out TableInfo pTableInfo)
		{
			pTableInfo = null;
			if(this._dataSetTables.Tables.Count==0)
				return false;
			DataTable dataTable = this._dataSetTables.Tables[0];
			if(this.iTable >= dataTable.Rows.Count)
				return false;

			// The first column of each SHOW TABLES row is the table name; it is kept for the
			// DESCRIBE below and for ColumnInfo.TableName.
			this.curTableName = (string)dataTable.Rows[this.iTable][0];
			pTableInfo = new TableInfo(this.curTableName);
			this.iTable++;

			this.iColumns = 0;
			this._dataSetColumns = new DataSet();
			try
			{
				// Backticks inside the name are doubled so it stays one quoted identifier, e.g.
				// a`b becomes `a``b`.
				string strSql = "DESCRIBE `"+curTableName.Replace("`","``")+"`";

				this._command.CommandText = strSql;
				this._ada.Fill(this._dataSetColumns);
			}
			catch(System.Exception eParam)
			{
				throw eParam;
			}
			return true;
		}

		public bool NextColumn(out ColumnInfo pColumnInfo)
		{
			pColumnInfo = null;
			if(this._dataSetColumns.Tables.Count==0)
				return false;
			DataTable dataTable = this._dataSetColumns.Tables[0];
			if(this.iColumns >= dataTable.Rows.Count)
				return false;
			pColumnInfo = getColumnInfo(dataTable.Rows[this.iColumns]);
			iColumns++;
			return true;
		}

		private ColumnInfo getColumnInfo(DataRow pRow)
		{
			//自动判断表结构的属性
			//Field Type Null Key Default Extra
			string name = (string)pRow[0];
			string sqlType = (string)pRow[1];
			// ToString is used rather than a cast, so a DBNull value becomes an empty string
			// instead of throwing.
			string isNullable = pRow[2].ToString();
			string isPrimaryKey = pRow[3].ToString();
			ColumnInfo info = new ColumnInfo(name);
			info.TableName = this.curTableName;
			//获取数据库的类型以及类型的长度
			info.DataTypeName = string.Format("{0}[{1}]",name,sqlType);
			string frogType = "";
			int frogTypLen = 0;
			if(this.getNFrogType(sqlType,out frogType,out frogTypLen))
			{
				info.FrogTypeName = frogType;
				info.MaxLength = frogTypLen;
			}

			//判断该列能否为NUll
			if(isNullable=="YES")
				info.AllowDBNull = true;

			if(isPrimaryKey=="PRI")
				info.IsPrimaryKey = true;

			return info;
		}

		private bool getNFrogType(string pType,out string pNFrogType,out int pNFrogTypeLen)
		{
			bool blnRet = true;
			// Splitting on '(' separates the base type from its size: varchar(50) gives varchar
			// and 50), and the Substring below drops the closing parenthesis to get 50.
			string[] types = pType.Split(new Char[]{'('});
			string tmp = "";
			switch(types[0])
			{
				case "varchar":
				case "char":
					pNFrogType = "String";
					tmp = types[1].Substring(0,types[1].Length -1);
					pNFrogTypeLen = int.Parse(tmp);
					break;
				case "text":
					pNFrogType = "StringClob";
					pNFrogTypeLen = 5000;
					break;
				case "date":
				case "datetime":
				case "time":
				case "timestamp":
					pNFrogTypeLen = 0;
					pNFrogType = "DateTime";
					break;
				case "bool":
				case "boolean":
					pNFrogType = "Boolean";
					pNFrogTypeLen = 0;
					break;
				case "tinyint":
					tmp = types[1].Substring(0,types[1].Length -1);
					pNFrogTypeLen = 0;
					// The display width picks the type: tinyint(1) maps to Boolean, tinyint(4) to
					// Int32, and any other width to Int16.
					switch(tmp)
					{
						case "1":
							pNFrogType = "Boolean";
							break;
						case "4":
							pNFrogType = "Int32";
							break;
						default:
							pNFrogType = "Int16";
							break;
					
					}
					break;
				case "smallint":
					pNFrogType = "Int16";
					pNFrogTypeLen = 0;
					break;
				case "mediumint":
				case "int":
				case "integer":
					pNFrogType = "Int32";
					pNFrogTypeLen = 0;
					break;
				case "bigint":
					pNFrogType = "Int64";
					pNFrogTypeLen = 0;
					break;
				case "float":
				case "double":
				case "decimal":
					pNFrogTypeLen = 0;
					pNFrogType = "Decimal";
					break;
						
				default:
					pNFrogTypeLen = 0;
					pNFrogType = "";
					// Unknown types return false, so getColumnInfo leaves FrogTypeName and
					// MaxLength unset.
					blnRet = false;
					break;
			}
			return blnRet;
		}

	}
}
