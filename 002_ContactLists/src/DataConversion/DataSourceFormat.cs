using System;

namespace DataConversion
{
	/// <summary>
	/// What a data source is. The code names some kinds in several words; each word is one of the six kinds:
	/// a delimited text file, an Excel workbook, a Windows Address Book, Outlook, an Access database file (the contacts
	/// database itself among them) and a database reached through its connection string (OLE DB or ODBC).
	/// </summary>
	public enum DataSourceFormat
	{
		CSV, XL, WAB, Outlook, Access, OleDb,
		Text = CSV, txt = CSV, Excel = XL, Dbf = Access, ListsSet = Access, Database = Access
	}
}
