/*
 * Lists tables once, then steps through tables and each table's columns.
 */
using System.Data.OleDb;
namespace PelnoNia.Generator.Schema.Forms
{
	public interface IDbSchema
	{
		void ListTables();
		bool NextTable(out TableInfo pTableInfo);
		bool NextColumn(out ColumnInfo pColumnInfo);
	}
}
