/*
 * Describes where a message's recipients come from (contact list, query, address collection, text
 * file, address book or Outlook lists) and walks them one at a time. A caller opens the source,
 * calls MoveNext until it returns false, and reads the current recipient through GetEmail,
 * GetSnapshotFile and GetSnapshotUrl, which look in Fields; Close then releases readers. Type,
 * Name and the field names describe the source, while the cursor fields are marked NonSerialized
 * and set up by Open. To gives a display label.
 */
using System;
using System.Text.RegularExpressions;
using System.Data;
using ADODB;
using System.IO;
using Common;
using WABHelper;
using System.Windows.Forms;
using System.Runtime.Serialization;
 
namespace Responder
{
	[Serializable]
	public class RecipientsSource:ISerializable
	{
		public RecipientsSourceType Type;
		public string Name=string.Empty;
		public string EmailField=string.Empty;
		public string SnapshotUrlField=string.Empty;
		public string SnapshotFileField=string.Empty;
		
		/// <summary>
		/// Values of the current recipient, replaced on each MoveNext.
		/// </summary>
		[NonSerialized]
		public MemFields  Fields=new MemFields();
		
		public string To
		{
			get
			{
				string to=string.Empty;

				// A Group with an empty Name, or any unlisted type, gives an empty label.
				if(Type==RecipientsSourceType.Group &&  Name.Length > 0)
					to=string.Format("Contact List \"{0}\"",Name); 
				else if(Type==RecipientsSourceType.Query)
					to=string.Format("Query \"{0}\" Field \"{1}\"",Name,this.EmailField); 
				else if(Type==RecipientsSourceType.Collection)
					to=Name;
				else if(Type==RecipientsSourceType.TextFile)
					to=string.Format("Text File \"{0}\"",Name);
				else if(Type==RecipientsSourceType.WAB)
					to=Name;
				else if(Type==RecipientsSourceType.Outlook)
					to=Name;
				return to;
			}
		}
	
		public RecipientsSource()
		{
		
		}

		public RecipientsSource(DataRow row)
		{
			// Direct casts throw InvalidCastException when a column holds DBNull.
			Name=(string)row["Name"];
			EmailField=(string)row["Field"];
			Type=(RecipientsSourceType)(int)row["RecipientListType"];
		}
		
		public RecipientsSource Clone()
		{
			// Only Name, EmailField and Type are copied; snapshot field names and cursors start
			// empty.
			RecipientsSource r=new RecipientsSource();
			r.Name=string.Copy(this.Name);
			r.EmailField=string.Copy(this.EmailField);
			r.Type=Type;
			return r;
		}

		public int GetCount()
		{
			return -1;
		}

		public string GetEmail()
		{
			try
			{
					// Query reads the column named by EmailField; other types read "Email", which
					// MoveNext fills for file, Outlook, address book and collection sources.
					// Errors are alerted and give an empty string.
					if(Type==RecipientsSourceType.Query)
					{
						if(Fields[EmailField]!=null)
										return Convert.ToString(Fields[EmailField].Value);
					}
					else
					{
						if(Fields["Email"]!=null)
										return Convert.ToString(Fields["Email"].Value);
					}
			}
			catch(Exception e){ExMgr.Alert(e);}
			return string.Empty;
		}

		
		/// <summary>
		/// get snapshot file needed for sending snapshot
		/// </summary>
		/// <returns></returns>
		public string GetSnapshotFile()
		{

			// For Query with Name Q and a value of a.htm this returns StartupPath\Q\a.htm; a
			// DBNull value, a missing field or another type gives an empty string.
			if(Type==RecipientsSourceType.Query)
			{
					if(Fields[SnapshotFileField]!=null && Fields[SnapshotFileField].Value!=DBNull.Value)
						return Application.StartupPath+@"\"+Name+@"\"+(string)Fields[SnapshotFileField].Value;
			}
			else 
				if(Type==RecipientsSourceType.Group)
			{
				if(Fields["File"]!=null)
					return Convert.ToString(Fields["File"].Value);
		
			}
			return string.Empty;
		}

		public string GetSnapshotUrl()
		{
			if(Type==RecipientsSourceType.Query)
			{
				// DBNull is not checked here, but Convert.ToString turns it into an empty string.
				if(Fields[SnapshotUrlField]!=null)
					return Convert.ToString(Fields[SnapshotUrlField].Value);
			}
			else 
				if(Type==RecipientsSourceType.Group)
			{
				if(Fields["URL"]!=null)
					return Convert.ToString(Fields["URL"].Value);

			}
			return string.Empty;
		}

		public bool Open()
		{
		
			try
			{
				// A text file is opened from the path in Name; the address book and Outlook just
				// reset their indexes; a collection starts a regex search for addresses over Name.
				// Other types fall through to false, and an exception warns, alerts and returns
				// false.
				if(Type==RecipientsSourceType.TextFile)
				{
					sr=new StreamReader(Name);
					return true;
				}
				else if(Type==RecipientsSourceType.WAB)
				{
					this.indexWAB=0;
					return true;
				}
				else if(Type==RecipientsSourceType.Outlook)
				{
					indexOutlook=0;
					listIndexOutlook=0;
					return true;
				}
				else if(Type==RecipientsSourceType.Collection)
				{
					match=EmailTools.regexFindEmail.Match(this.Name);
					return true;
				}
			}
			catch(Exception e)
			{
				Dialogs.Warning("Can't open recipients source: "+To);
				ExMgr.Alert(e);
				return false;
			}
			return false;

		}

		public void Close()
		{
			// Failures are alerted, not thrown; Outlook and Collection sources hold nothing to
			// close.
			try
			{
				if(Type==RecipientsSourceType.Query)
				{
					if(rs!=null)
						if(rs.State==(int)ObjectStateEnum.adStateOpen)
							Tools.Close(rs);
				}
				else if(Type==RecipientsSourceType.Group)
				{
					if(rs!=null)
						if(rs.State==(int)ObjectStateEnum.adStateOpen)
							Tools.Close(rs);
				}
				else if(Type==RecipientsSourceType.TextFile)
				{
					sr.Close();
				}
				else if(Type==RecipientsSourceType.WAB)
				{
					wab.Close();
				}
			}
			catch(Exception e)
			{
				ExMgr.Alert(e);
			}

		}

		public bool MoveNext()
		{

			try
			{
				
					// Fields is reset first, so a finished or failed step leaves no values from
					// the previous recipient.
					Fields=new MemFields();

					if(Type==RecipientsSourceType.Query)
					{
						if(rs.EOF)return false;
						
						// The row is copied before the cursor moves, so Fields holds the row just
						// passed.
						Fields=new MemFields(rs.Fields);
						rs.MoveNext();
						return true;
					}
					else if(Type==RecipientsSourceType.Group)
					{
						if(rs.EOF)return false;

						Fields=new MemFields(rs.Fields);
						rs.MoveNext();
						return true;
					}
					else if(Type==RecipientsSourceType.TextFile)
					{
						// One line is one recipient: the first address found in it, or the whole
						// line as is when none is found, blank lines included.
						string line=sr.ReadLine();
						if(line==null)return false;
	
						System.Collections.ArrayList	emails=EmailTools.FindEmails(line);
						string email="";
						if(emails.Count > 0)
						{
							email=(string)emails[0];
						}
						else 
						{
							email=line;
						}
							
						Fields=new MemFields();
						Fields.Add(new MemField("Email",email));
					}
					else if(Type==RecipientsSourceType.Outlook)
					{
						// Empty lists are skipped; with list sizes 0 and 2 it moves to list 1,
						// returns entries 0 and 1, then stops when the list index reaches 2.
						while(true)
						{
							if(listIndexOutlook >= ContactLists.StaticLists.OutlookContacts.Count)
								return false;
							if(indexOutlook < ContactLists.StaticLists.OutlookContacts[listIndexOutlook].Count)
								break;
							indexOutlook=0;listIndexOutlook++;
						}
						string email=ContactLists.StaticLists.OutlookContacts[listIndexOutlook][indexOutlook].Address;
						
						Fields=new MemFields();
						Fields.Add(new MemField("Email",email));	
						indexOutlook++;
					}
					else if(Type==RecipientsSourceType.WAB)
					{
						// indexWAB counts entries read, and wab.MoveNext advances the address book
						// alongside it.
						if(indexWAB>=(int)wab.Count)return false;
						string email=wab.GetProperty("Email");
							
						Fields=new MemFields();
						Fields.Add(new MemField("Email",email));	
						wab.MoveNext();	
						indexWAB++;
					}		
					else if(Type==RecipientsSourceType.Collection)
					{
						
						// Each regex match in Name is one recipient, and the next match is
						// prepared before returning.
						if(match.Success)
						{
							Fields=new MemFields();
							Fields.Add(new MemField("Email",match.Groups[0].Captures[0].Value));	
							match=match.NextMatch();
							return true;
						}
						return false;
					}
				
				// Text file, Outlook and address book steps reach here after filling Fields.
				return true;
			}
			catch(Exception e)
			{
				ExMgr.Alert(e);
				return false;
			}

		}

		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
		private RecipientsSource(SerializationInfo info, StreamingContext context)
		{
			SerialHelper.SetObjectData(this,info, context);
		}


		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerialHelper.GetObjectData(this,info, context);
		}

		[NonSerialized] ADODB.ConnectionClass cn=null;
		/// <summary>
		/// The walk position for each type; Open sets it and MoveNext advances it.
		/// </summary>
		[NonSerialized] ADODB.Recordset rs=null;
		[NonSerialized] StreamReader sr=null;
		[NonSerialized] int indexOutlook=0;
		[NonSerialized] int listIndexOutlook=0;
		[NonSerialized] WABAccess wab=null;
		[NonSerialized] int indexWAB=0;
		[NonSerialized] Match match;
		
	}
}
