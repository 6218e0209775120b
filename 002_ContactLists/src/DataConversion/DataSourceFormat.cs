namespace DataConversion
{
    // The code names one format in several words: Text and txt are a delimited text file, read as CSV is.
    public enum DataSourceFormat { CSV, Text = CSV, txt = CSV, XL, Excel, WAB, Outlook, Database, Dbf, Access, OleDb, ListsSet }
}
