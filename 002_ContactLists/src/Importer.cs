/*
 * Copies rows from a data source into a contact list on a background thread. Start launches
 * Import, which walks the source rows and copies each mapped column into the fields of one
 * Recipient. Import then checks the email and adds the Recipient either to contacts or to the list
 * named by the source. Started, Progress and Completed are raised on that worker thread, and
 * Cancel only sets a flag that is read before each row.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using DataConversion;

using Common;
using Interfaces;

namespace ContactLists
{
	public class Importer
	{
		private DataSourceIterator SourceIterator;
		/// <summary>
		/// Set by Cancel from another thread and read by the worker at the start of each row.
		/// </summary>
		private bool ImportCancel;

		public event EventHandler Started;
		public event EventHandler Progress;
		public event EventHandler Completed;

		private DataSource Source;
		/// <summary>
		/// Where the rows go when it is set; else into the list Source.ListName.
		/// </summary>
		public iContacts contacts;
		private Thread thread;
		public int BadEmailsCount;
		private int nrLists;
		private int totalRec;
		private string initListName = "";

		public Importer(DataSource Source)
		{
			this.Source = Source;
		}

		public void Start()
		{
			thread = new Thread(new ThreadStart(Import));
			thread.CurrentCulture = StaticLists.cultureInfo;
			thread.CurrentUICulture = StaticLists.cultureInfo;

			if (Source.MoreLists)
			{
				// With MoreLists, the last character of ListName is dropped; for example, "List1"
				// gives "List".
				initListName = Source.ListName.Remove(Source.ListName.Length - 1, 1);
			}
			thread.IsBackground = true;
			thread.Start();
		}

		private void Import()
		{
			try
			{
				SourceIterator = new DataSourceIterator();
				SourceIterator.Open(Source);
				if (Started != null) Started(this, new EventArgs());

				// One Recipient serves every row, so a field whose mapping is null, or whose
				// conversion throws, keeps the value it had from an earlier row.
				Recipient R = new Recipient();
				object key;
				String email;
				foreach (iFields fields in SourceIterator)
				{
					try
					{
						// A cancel closes the iterator and returns without raising Completed.
						if (ImportCancel)
						{
							try
							{
								SourceIterator.Close();
								return;
							}
							catch
							{
								return;
							}
						}
						for (int i = 0; i < R.Fields.Count; i++)
						{
							try
							{
								// ColumnsMapping gives the source column to read for each
								// Recipient field name.
								key = Source.ColumnsMapping[R.Fields[i].Name];
								if (key != null)
								{
									object value = fields[(string) key].Value;
									// A status of 0 or 1 reads as false or true; Convert takes only the words.
									if (R.Fields[i].Type == typeof(bool) && ("0".Equals(value) || "1".Equals(value)))
										value = "1".Equals(value);
									R.Fields[i].Value = Convert.ChangeType(value, R.Fields[i].Type);
								}
							}
							catch (Exception)
							{
							}
						}

						email = (string) fields[(string) Source.ColumnsMapping["Email"]].Value;
						// An invalid email is counted and still raises Progress, but the row is
						// not added. A valid email is replaced by the form that ValidateEmail
						// returns.
						if (!EmailTools.ValidateEmail(email, out email))
						{
							BadEmailsCount++;
							if (Progress != null) Progress(this, new EventArgs());
							continue;
						}

						R.Email = email;
						if (Progress != null) Progress(this, new EventArgs());

						// Add email
						if (contacts != null)
							contacts.ThreadSafeAdd(R);
						else
							ListsManager.Lists[Source.ListName].ThreadSafeAdd(R);
					}

					catch (Exception ex)
					{
						// A failing row is reported, and the loop goes on with the next row.
						ExMgr.Alert(ex);
					}
				}
				SourceIterator.Close();
				if (Completed != null) Completed(this, new EventArgs());
			}
			catch (Exception exception)
			{
				// A failure while opening or walking the source ends the import without raising
				// Completed.
				ExMgr.Error(exception);
			}
		}

		public void Cancel()
		{
			ImportCancel = true;
		}
	}
}
