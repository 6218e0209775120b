-- A contacts database (data\ContactLists.mdb, the template of each new one): its lists, and the addresses of all
-- lists, each row naming its list; the list "Recycle" holds deleted addresses.
CREATE TABLE Lists (Name TEXT COLLATE NOCASE, Comments TEXT);
INSERT INTO Lists (Name, Comments) VALUES ('Recycle', '');
CREATE TABLE Addresses (ID INTEGER PRIMARY KEY AUTOINCREMENT, Email TEXT COLLATE NOCASE, Name TEXT, SubscriptionDate DATETIME,
	ListName TEXT COLLATE NOCASE, SubscriptionStatus BIT, StatusCode INTEGER, SMTPServerReply TEXT, SMTPServer TEXT, Comments TEXT,
	URL TEXT, File TEXT, Title TEXT, FirstName TEXT, MiddleName TEXT, LastName TEXT, Company TEXT, Address TEXT, City TEXT,
	State TEXT, Zip TEXT, Country TEXT, Phone TEXT, Fax TEXT, JobTitle TEXT, Department TEXT, Office TEXT, Mobile TEXT,
	Industry TEXT, StatusName TEXT, StatusDescription TEXT, VerificationDate DATETIME, Log TEXT);
