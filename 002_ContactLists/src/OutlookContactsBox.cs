using System;
using System.Windows.Forms;

namespace ContactLists
{
	/// <summary>
	/// OutlookContactsBox represent table box for MS Outlook contacts.
	/// </summary>
	public class OutlookContactsBox : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ColumnHeader columnName;
		private System.Windows.Forms.ColumnHeader columnEmail;
		public System.Windows.Forms.ListView listView;
		private System.Windows.Forms.ToolBar toolBar1;
		
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// The name and e-mail of the current contact, and a cursor into
		/// StaticLists.OutlookContacts: index is the position inside a group, indexTotal is the
		/// group.
		/// </summary>
		string email = null;
		string name = null;
		int index = 0;
		int indexTotal = 0;
		bool binded = false;
		/// <summary>
		/// OutlookContactsBox constructor.
		/// </summary>
		public OutlookContactsBox()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutlookContactsBox));
			this.columnName = new System.Windows.Forms.ColumnHeader();
			this.columnEmail = new System.Windows.Forms.ColumnHeader();
			this.listView = new System.Windows.Forms.ListView();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.SuspendLayout();
			// 
			// columnName
			// 
			resources.ApplyResources(this.columnName, "columnName");
			// 
			// columnEmail
			// 
			resources.ApplyResources(this.columnEmail, "columnEmail");
			// 
			// listView
			// 
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.columnName,
																					   this.columnEmail});
			resources.ApplyResources(this.listView, "listView");
			this.listView.FullRowSelect = true;
			this.listView.HideSelection = false;
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = System.Windows.Forms.View.Details;
			// 
			// toolBar1
			// 
			resources.ApplyResources(this.toolBar1, "toolBar1");
			this.toolBar1.Name = "toolBar1";
			// 
			// OutlookContactsBox
			// 
			this.Controls.Add(this.listView);
			this.Controls.Add(this.toolBar1);
			resources.ApplyResources(this, "$this");
			this.Name = "OutlookContactsBox";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// GetItem return an email item for Microsoft Outlook contact. 
		/// </summary>
		private System.Windows.Forms.ListViewItem GetItem()
		{
			string[] s = {name, email};
			return new System.Windows.Forms.ListViewItem(s);
		}

		#region binding

		/// <summary>
		/// Bind methods initialize contact list form MS Outlook information.
		/// </summary>
		public void Bind()
		{
			try
			{
				if (binded == true) {return;}
				if (InitOutlook() == false) {return;}
				listView.Items.Clear();
				// Stops at the first contact whose name or e-mail is null, so later contacts are
				// not shown.
				while (MoveNext() && name != null && email != null)
				{
					listView.Items.Add(GetItem());
				}
				binded = true;
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}
		}

		/// <summary>
		/// InitOutlook return true if Microsoft Outlook was succesefully initialized.
		/// </summary>
		private bool InitOutlook()
		{
			index = 0;
			indexTotal = 0;
			if(StaticLists.OutlookContacts == null)
			{
				try
				{
					global::Import.ImportAddresses importFromAdb = new global::Import.ImportAddresses();

					// initialize outlook
					try
					{
						StaticLists.OutlookContacts = importFromAdb.GetAddressLists();
					}
					catch (System.Runtime.InteropServices.COMException ce)
					{
						// The message text is matched to tell the restart case apart from other
						// COM errors.
						if (ce.Message.IndexOf("restart Outlook.") != -1)
						{
							MessageBox.Show("The Microsoft Outlook interface has returned an unknown error. " +
								"If the problem persists, restart the program.",
								"MS Outlook Error",
								MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
						else
						{
							MessageBox.Show("Microsoft Outlook returned an error: " + ce.Message, "MS Outlook Error",
								MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						return false;
					}

					if(StaticLists.OutlookContacts == null)
					{
						MessageBox.Show("Can't open Microsoft contact lists.","Error",
							MessageBoxButtons.OK,MessageBoxIcon.Error);
						return false;
					}
				}
				catch(Exception E)
				{
					Common.ExMgr.Alert(E);
				}
			}
			return true;
		}

		/// <summary>
		/// MoveNext return true if there is some contacts in the contact list to read. 
		/// </summary>
		private bool MoveNext()
		{
			try
			{
				while(true)
				{
					if(indexTotal >= StaticLists.OutlookContacts.Count){return false;}
					if(index < StaticLists.OutlookContacts[indexTotal].Count){break;}

					index = 0;
					indexTotal++;
				}

				email = StaticLists.OutlookContacts[indexTotal][index].Address;
				name = StaticLists.OutlookContacts[indexTotal][index].Name;
				index++;
			}
			catch(Exception E)
			{
				Common.ExMgr.Alert(E);
				return false;
			}
			return true;
		}
		#endregion
	}
}
