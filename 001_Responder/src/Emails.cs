/*
 * Stores Email objects in an ADO table opened by name. Each row keeps the whole Email
 * binary-serialized in Binary, its MIME text in Mime, and copies of the scalar fields in their own
 * columns. Reads and writes act on the current row, so each accessor first positions the cursor
 * (SeekID, SeekSUID, Move or AddNew) and then calls GetEmail or SetEmail. The Clear overloads
 * delete rows by the Date column through one prepared command and then requery.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using ADODB;
using CDO;

namespace Responder
{
	public class Emails : ADODBComponents.AdoStaticTable
	{
		Stream stream      = null;
		Stream soapstream  = null; 
		/// <summary>
		/// BinaryFormatter writes and reads the Binary column, so a stored blob must still
		/// deserialize into the current Email type.
		/// </summary>
		IFormatter frm	   = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
		IFormatter soapfrm = new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();

		ADODB.Command cmdClear = new Command();

		//***************************************** Constructor *******************************************
		public Emails(Connection cn, String name) : base(cn)
		{
			Open(name);
			cmdClear.ActiveConnection	= cn;
			// This single Date input parameter binds to the ? placeholder below, and
			// Clear(DateTime) sets its Value by name.
			cmdClear.Parameters.Append(cmdClear.CreateParameter("Date", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, -1,null));
			string strSql               = String.Format("DELETE FROM {0} WHERE Date < ?", name);
			cmdClear.CommandText        = strSql;
		}

		private System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
	
		//***********************************************************************************************
		public Email GetEmailByID(int id)
		{
			this.SeekID(id);
			return GetEmail();
		}

		//***********************************************************************************************
		public void SetEmailByID(int id, Email email)
		{
			this.SeekID(id);
			SetEmail(email);
		}

		//**************************************** Seek by "SUID" ***************************************
		public Email GetEmailBySUID(String suid)
		{
			this.SeekSUID(suid);
			// Find leaves the cursor at EOF when no row matches, so a missing SUID returns null
			// instead of reading some other row.
			if (this.BOF || this.EOF) return null;
			return GetEmail();
		}

		//***********************************************************************************************
		public void DeleteEmail(Email email)
		{
			this.SeekSUID(email.SUID);
			if (!this.BOF && !this.EOF) this.Delete();
		}

		//**************************************** Seek by "SUID" ***************************************
		public void SeekSUID(String suid)
		{
			try
			{
				// Single quotes are doubled for the Find criterion literal, so a SUID of ab'c
				// searches for suid = 'ab''c'.
				string value = suid == null ? null : suid.Replace("'", "''");
				// Move(0) repositions the cursor before the forward Find, which starts at the
				// current row and skips no rows.
				Move(0);
				Find("suid = '" + value + "'",0, SearchDirectionEnum.adSearchForward, System.Reflection.Missing.Value); 
			}
			catch(Exception ex)
			{
				Common.ExMgr.Alert(ex);
			}
		}

		//***********************************************************************************************
		public void UpdateEmail(Email email)
		{
			// Unlike DeleteEmail, this makes no BOF/EOF check; if no row matches, the write fails
			// inside SetEmail and is reported through ExMgr.Alert.
			SeekSUID(email.SUID);
			SetEmail(email);
		}

		//***********************************************************************************************
		public Email GetEmail()
		{
			// result starts as a blank Email, and that blank is what is returned if the Binary
			// cast or the deserialization throws.
			Email result = new Email();
			try
			{
				//------------------------------------------ Binary ----------------------------------------
				byte[] bytes = (byte[]) Fields["Binary"].Value;
				stream = new MemoryStream(bytes);
				result = (Email)frm.Deserialize(stream);
				string mime = (string)Fields["mime"].Value;
				result.Parse(mime);		// Parse() must be before GetCustomFields() because of result.CustomFields are destroyed after result.Parse()
				stream.Close();



				// Column values override those restored from the blob, so a column edited directly
				// in the table wins; SUID is also trimmed of surrounding spaces.
				result.ID				= Convert.ToInt32(Fields["ID"].Value);
				result.Date				= Convert.ToDateTime(Fields["Date"].Value);
				result.SUID				= Convert.ToString(Fields["SUID"].Value).Trim();
				result.Processed		= Convert.ToInt32(Fields["Processed"].Value);
				result.SMTPCode			= Convert.ToInt32(Fields["SMTPCode"].Value);
				result.SMTPMessage		= Convert.ToString(Fields["SMTPMessage"].Value);
				result.SMTPLog			= Convert.ToString(Fields["SMTPLog"].Value);
				result.LastAttempt		= Convert.ToDateTime(Fields["LastAttempt"].Value);
				result.MessageID		= Convert.ToInt32(Fields["Message"].Value);
			}
			catch (Exception ex)
			{
				Common.ExMgr.Alert(ex);
			}
			// GetCustomFields runs after Parse, and also after a read that failed partway, on
			// whatever result holds at that point.
			if (result != null)
			{
				result.GetCustomFields();
			}
			else result.Message = new MessageClass();
			return result;
		}

		//***********************************************************************************************
		public void SetEmail(Email email)
		{
			try
			{
				stream = new MemoryStream();
				// The whole Email goes into the blob. The columns duplicate its scalars so that
				// SQL, such as the Date-based DELETE, can filter on them.
				frm.Serialize(stream, email);
				byte[] streamBytes = ((MemoryStream)stream).ToArray();
				stream.Close();
				this.Fields["SUID"].Value			= email.SUID;
				this.Fields["Date"].Value			= email.Date;
				this.Fields["Binary"].Value			= streamBytes;
				this.Fields["Mime"].Value			= email.Mime;
				this.Fields["Processed"].Value		= email.Processed;
				this.Fields["SMTPCode"].Value		= email.SMTPCode;
				this.Fields["SMTPMessage"].Value	= email.SMTPMessage;
				this.Fields["SMTPLog"].Value		= email.SMTPLog;
				this.Fields["LastAttempt"].Value	= email.LastAttempt;
				this.Fields["Message"].Value		= email.MessageID;
				// Update commits the current row, which the caller chose beforehand by seeking,
				// moving or AddNew.
				Update();
			}
			catch(Exception ex)
			{
				Common.ExMgr.Alert(ex);
			}
		}

		//***********************************************************************************************
		public Email this[int idx]
		{
			get
			{
				Move(idx);
				return GetEmail();
			}
			set
			{
				Move(idx);
				SetEmail(value);
			}
		}

		//***********************************************************************************************
		public void Add(Email email)
		{
			AddNew();
			// Date is overwritten with the insertion time, which is the value both Clear overloads
			// compare against.
			email.Date = DateTime.Now;
			SetEmail(email);
		}

		//***********************************************************************************************
		public void Clear(TimeSpan ts)
		{			
			try
			{
				// For example, a ts of 7 days at noon on the 10th deletes rows dated before noon
				// on the 3rd.
				DateTime dt = DateTime.Now - ts;

				prms = new Object[1] {dt};
				cmdClear.Execute(out ra, ref prms, -1);
			}
			catch (Exception ex)
			{
				Common.ExMgr.Alert(ex);
			}
			// Requery runs even when the delete failed, so the open recordset matches the table
			// and deleted rows drop out of it.
			this.Requery();
		}

		//***********************************************************************************************
		public void Clear(DateTime dt)
		{			
			try
			{
				// Missing makes Execute use the Date parameter's own Value, which is set on the
				// next line.
				prms = System.Reflection.Missing.Value;
				
				cmdClear.Parameters["Date"].Value = dt;

				cmdClear.Execute(out ra, ref prms, -1);

			}
			catch (Exception ex)
			{
				Common.ExMgr.Alert(ex);
			}
			this.Requery();
		}
	}
}
