using System.Collections.Generic;
using System.Collections;
using System;

namespace DataConversion
{
    // NOTE: union of all member names used; the code mixes Text/txt, XL/Excel, Database/Dbf/Access/OleDb
    public enum DataSourceFormat { Text, txt, CSV, XL, Excel, WAB, Outlook, Database, Dbf, Access, OleDb, ListsSet }
}
