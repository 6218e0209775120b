-- The log database (data\log.mdb, copied into the user's data folder on the first start): Common.Log's table.
CREATE TABLE Log (ID INTEGER PRIMARY KEY AUTOINCREMENT, Date DATETIME, Source TEXT, Action TEXT, Text TEXT);
