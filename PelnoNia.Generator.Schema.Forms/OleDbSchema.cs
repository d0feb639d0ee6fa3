using System;
using System.Data;
using System.Data.OleDb;

namespace PelnoNia.Generator.Schema.Forms
{
	/// <summary>
	/// OleDbSchema 通过 OLE DB 的架构行集读取表、列和主键
	/// </summary>
	public class OleDbSchema : IDbSchema
	{
		DataTable _tables;
		DataTable _columns;
		DataTable _keys;
		int iTable;
		int iColumns;
		string curTableName;
		string _connectString;

		public OleDbSchema(string pConnectString)
		{
			this._connectString = pConnectString;
			this._tables = null;
			this._columns = null;
			this._keys = null;
			this.curTableName = "";
		}

		/// <summary>
		/// Each call opens and closes its own connection. The returned DataTable stays usable after
		/// Close.
		/// </summary>
		private DataTable getSchema(Guid pSchema,object[] pRestrictions)
		{
			OleDbConnection connect = new OleDbConnection(this._connectString);
			try
			{
				connect.Open();
				return connect.GetOleDbSchemaTable(pSchema,pRestrictions);
			}
			finally
			{
				connect.Close();
			}
		}

		public void ListTables()
		{
			this.iTable = 0;
			// Restrictions are catalog, schema, table name and type. "TABLE" leaves out views and
			// system tables.
			this._tables = getSchema(OleDbSchemaGuid.Tables,new object[]{null,null,null,"TABLE"});
		}

		public bool NextTable(out TableInfo pTableInfo)
		{
			pTableInfo = null;
			// Returns false before ListTables has run or after the last table.
			if(this._tables == null || this.iTable >= this._tables.Rows.Count)
				return false;

			this.curTableName = (string)this._tables.Rows[this.iTable]["TABLE_NAME"];
			pTableInfo = new TableInfo(this.curTableName);
			this.iTable++;

			this.iColumns = 0;
			// Columns and primary keys are fetched for this table only, ready for NextColumn.
			this._columns = getSchema(OleDbSchemaGuid.Columns,new object[]{null,null,this.curTableName,null});
			// Schema rows need not arrive in column order. NextColumn reads through DefaultView,
			// so this sort decides the order.
			this._columns.DefaultView.Sort = "ORDINAL_POSITION";
			this._keys = getSchema(OleDbSchemaGuid.Primary_Keys,new object[]{null,null,this.curTableName});
			return true;
		}

		public bool NextColumn(out ColumnInfo pColumnInfo)
		{
			pColumnInfo = null;
			if(this._columns == null || this.iColumns >= this._columns.DefaultView.Count)
				return false;
			pColumnInfo = getColumnInfo(this._columns.DefaultView[this.iColumns].Row);
			iColumns++;
			return true;
		}

		private ColumnInfo getColumnInfo(DataRow pRow)
		{
			string name = (string)pRow["COLUMN_NAME"];
			// DATA_TYPE holds the OleDbType code. Types not listed below keep an empty
			// FrogTypeName and a MaxLength of 0.
			OleDbType oleType = (OleDbType)Convert.ToInt32(pRow["DATA_TYPE"]);
			ColumnInfo info = new ColumnInfo(name);
			info.TableName = this.curTableName;
			info.DataTypeName = string.Format("{0}[{1}]",name,oleType);
			switch(oleType)
			{
				case OleDbType.Char:
				case OleDbType.WChar:
				case OleDbType.VarChar:
				case OleDbType.VarWChar:
					info.FrogTypeName = "String";
					info.MaxLength = Convert.ToInt32(pRow["CHARACTER_MAXIMUM_LENGTH"]);
					break;
				case OleDbType.LongVarChar:
				case OleDbType.LongVarWChar:
					info.FrogTypeName = "StringClob";
					// Long text gets a fixed length of 5000, the same as on MySQL.
					info.MaxLength = 5000;
					break;
				case OleDbType.Date:
				case OleDbType.DBDate:
				case OleDbType.DBTime:
				case OleDbType.DBTimeStamp:
					info.FrogTypeName = "DateTime";
					break;
				case OleDbType.Boolean:
					info.FrogTypeName = "Boolean";
					break;
				case OleDbType.UnsignedTinyInt:
				case OleDbType.SmallInt:
					info.FrogTypeName = "Int16";
					break;
				case OleDbType.Integer:
					info.FrogTypeName = "Int32";
					break;
				case OleDbType.BigInt:
					info.FrogTypeName = "Int64";
					break;
				case OleDbType.Single:
				case OleDbType.Double:
				case OleDbType.Currency:
				case OleDbType.Decimal:
				case OleDbType.Numeric:
					info.FrogTypeName = "Decimal";
					break;
			}

			//判断该列能否为NUll
			info.AllowDBNull = Convert.ToBoolean(pRow["IS_NULLABLE"]);

			// A column is a key if any primary-key row names it. With a composite key, every part
			// is marked.
			foreach(DataRow key in this._keys.Rows)
			{
				if((string)key["COLUMN_NAME"]==name)
					info.IsPrimaryKey = true;
			}
			return info;
		}
	}
}
