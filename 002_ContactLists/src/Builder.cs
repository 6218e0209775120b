/*
 * Builds and runs CREATE TABLE statements over one shared ADODB connection, with one variant each
 * for Access, MySQL and SQL Server syntax. Each Create method maps every field's ADO data type to
 * a column type and joins the columns into one statement. It then opens the connection, runs the
 * statement as a text command and closes the connection again, so the connection given to the
 * constructor has to start closed.
 */
using System;
using ADODB;

namespace ContactLists
{
	public class Builder
	{
		private ADODB.ConnectionClass Conn;	
		public Builder(ADODB.ConnectionClass Conn)
		{
			this.Conn=Conn;
		}
		/// <summary>
		/// Maps ADO types for the MySQL and SQL Server builders. adDate, adInteger and adBoolean
		/// get their own column types, and any other type becomes varchar(255).
		/// </summary>
		private string ToSQLTypeSQL(DataTypeEnum FType)
		{
			if (FType.Equals(DataTypeEnum.adDate))
				return "datetime";
			if (FType.Equals(DataTypeEnum.adInteger))
				return "int";
			if (FType.Equals(DataTypeEnum.adBoolean))
				return "bit";
			return "varchar(255)";
		}
		/// <summary>
		/// Uses the same mapping as ToSQLTypeSQL except for the fallback, which is memo, so a text
		/// field Notes becomes "Notes memo".
		/// </summary>
		private string ToSQLTypeAcces(DataTypeEnum FType)
		{
			if (FType.Equals(DataTypeEnum.adDate))
				return "datetime";
			if (FType.Equals(DataTypeEnum.adInteger))
				return "int";
			if (FType.Equals(DataTypeEnum.adBoolean))
				return "bit";
			return "memo";
		}
		public void CreateTableAcces(string Name,Fields Fields)
		{
			string SQL="CREATE TABLE "+Name+" (";
			for(int i=0;i<Fields.Count;i++)
				SQL=SQL+Fields[i].Name+" "+ToSQLTypeAcces(Fields[i].Type)+", "; 
			// Drops the ", " that follows the last column. With an empty Fields collection there
			// is no separator, so the last two characters of the header are cut instead.
			SQL=SQL.Remove(SQL.Length-2,2);
			SQL=SQL+")";
			// The connection must be closed on entry; it is closed again whether or not Execute
			// succeeds.
			Conn.Open(Conn.ConnectionString,"","",-1);
			try
			{
				object o;
				Conn.Execute(SQL,out o,(int)CommandTypeEnum.adCmdText);
			}
			finally
			{
				Conn.Close(); 
			}
		}
		public void CreateTableMySQL(string Name,Fields Fields)
		{
			string SQL="CREATE TABLE "+Name+" (";
			for(int i=0;i<Fields.Count;i++)
				SQL=SQL+Fields[i].Name+" "+ToSQLTypeSQL(Fields[i].Type)+", "; 
			SQL=SQL.Remove(SQL.Length-2,2);
			SQL=SQL+")";
			Conn.Open(Conn.ConnectionString,"","",-1);
			try
			{
				object o;
				Conn.Execute(SQL,out o,(int)CommandTypeEnum.adCmdText);
			}
			finally
			{
				Conn.Close(); 
			}
		}
		public void CreateTableMSSQL(string Name,Fields Fields)
		{
			string SQL="CREATE TABLE "+Name+" (";
			for(int i=0;i<Fields.Count;i++)
				SQL=SQL+"["+ Fields[i].Name+"] "+ToSQLTypeSQL(Fields[i].Type)+", "; 
			SQL=SQL.Remove(SQL.Length-2,2);
			SQL=SQL+")";
			Conn.Open(Conn.ConnectionString,"","",-1);
			try
			{
				object o;
				Conn.Execute(SQL,out o,(int)CommandTypeEnum.adCmdText);
			}
			finally
			{
				Conn.Close(); 
			}
		}
	}
}
