using System;
using System.Collections;
using System.Windows.Forms;
using ContactLists;

namespace Import 
{
	/// <summary>
	/// Summary description for ImportAddress.
	/// </summary>
	public class ImportAddresses
	{
        public delegate void ErrorEvent(string message);
        /// <summary>
        /// Null when no handler is attached, so each raise is guarded.
        /// </summary>
        public event ErrorEvent Error = null;

        /// <summary>
        /// Shared by GetAddressLists and GetSelected. Each GetAddressLists call appends to it, so a
        /// second call adds every list again.
        /// </summary>
        AddressLists lists;

		public ImportAddresses()
		{
            lists = new AddressLists();
		}

        // Get the Address Entries
        public AddressLists GetAddressLists()
        {
            //Point to Outlook application
            Outlook.Application app;
            // Starts Outlook, copies every address list into lists and then quits Outlook. If
            // Outlook cannot start or the lists cannot be read, Error is raised and null is
            // returned.
            string m;
            try
            {
                app = new Outlook.ApplicationClass();
            }
            catch (Exception ex)
            {
                m = "Can not start Outlook Application\r\n";
                m += "Native Error:" + ex.Message;
                if (Error != null) Error(m);
                return null;
            }
            //Get the Address Lists
            Outlook.AddressLists adrLists = null;
            try
            {
                adrLists = app.Session.AddressLists;
            }
            catch (Exception ex)
            {
                m = "Can not load adress lists\r\n";
                m += "Native Error:" + ex.Message;
                if (Error != null) Error(m);
                return null;
            }

            Outlook.AddressList adrList = null;
            Outlook.AddressEntries adrEnts = null;
            Outlook.AddressEntry adrEnt = null;

            AddressEntries entries = null;

            // Outlook collections are 1-based, so indexes run from 1 to Count inclusive.
            for (int i = 1; i <= adrLists.Count; i++)
            {
                string n;

                //Get the address list(i)
                try
                {
                    adrList = adrLists.Item(i);
                }
                catch (Exception ex)
                {
                    n = "Can not read the lists \r\n";
                    n += "Native Error:" + ex.Message;
                    if (Error != null) Error(n);
                    // Failures while reading a single list also show a message box in addition to
                    // raising Error.
                    MessageBox.Show(n, "Attention");
                    return null;
                }
                //Get the address entries(i)
                try
                {
                    adrEnts = adrList.AddressEntries;
                }
                catch (Exception ex)
                {
                    n = "Can not read the list \r\n";
                    n += "Native Error:" + ex.Message;
                    if (Error != null) Error(n);
                    MessageBox.Show(n, "Attention");
                    return null;
                }
                //Input address lists
				entries = new AddressEntries();
                entries.Name = adrList.Name;

                //Get address entry(j)
                for (int j = 1; j <= adrEnts.Count; j++)
                {
					AddressEntry entry = new AddressEntry();

                    adrEnt = adrEnts.Item(j);
                    // Only entries whose Type is "smtp", compared case-insensitively, are kept
                    // directly.
                    if (adrEnt.Type.ToLower() == "smtp")
                    {
                        entry.Name = adrEnt.Name;
                        entry.Address = adrEnt.Address;
                        entries.Add(entry);
                    }
                    else
                    {
                        /*
						 * Look at the Model members (Distribution Lists)
						 * */
						if (adrEnt.Members!=null)
						{
							for (int x=1;x<=adrEnt.Members.Count;x++)
							{
								Outlook.AddressEntry member = adrEnt.Members.Item (x);
								// Each member with an Internet address is kept as an entry of its own.
								if (member.Type.ToLower ()=="smtp")
								{
									entry = new AddressEntry();
									entry.Name = member.Name;
									entry.Address = member.Address;
									entries.Add(entry);
								}
							}
						}
                    }
                }

                // Added even when none of its entries qualified, so empty lists reach the caller.
                lists.Add(entries);
            }

            //Clean reference

            adrLists = null;
            adrList = null;
            adrEnts = null;
            adrEnt = null;

            //Close Outlook
            app.Quit();
            // The COM references are dropped before the collection so Outlook objects can be
            // released.
            app = null;
            //Clean up memory
            Common.Tools.GarbageCollect();

            //Send back
            return lists;
        }

		// Get the Selected Address Entries
		public AddressLists GetSelected()
		{
			// Removes unchecked entries, then removes lists left with no checked entry. Works in
			// place on lists and returns the same instance.
			AddressEntry entry;
			AddressEntries list = lists.First;

			while (list != null)
			{
				bool empty = true;
				entry = list.First;
				while (entry != null)
				{
					if (entry.Check == false)
					{
						list.Remove(entry);
					}
					else
					{
						empty = false;
					}
					// Next after Remove yields the element that moved into the removed slot.
					// Example: entries [a,b,c] with the cursor on a (0); removing a sets the
					// cursor to -1, and Next returns b at index 0.
					entry = list.Next;
				}
				if (empty == true)
				{
					lists.Remove(list);
				}

				list = lists.Next;
			}
			return lists;
		}

		// Classes used in the processing the items
		public class AddressLists : IEnumerable
		{
			// Implement the IEnumerable interface.
			System.Collections.IEnumerator IEnumerable.GetEnumerator()
			{
				return items.GetEnumerator();
			}

			/// <summary>
			/// Ordered collection of AddressEntries with one shared cursor used by First, Next,
			/// Prevous and Last.
			/// </summary>
			ArrayList items;
			int it;

			public AddressLists()
			{
				items=new ArrayList();
			}

			public void Add(AddressEntries AdrEnts)
			{
				items.Add (AdrEnts);
				// The cursor is left one past the end, so Next returns null until First or Last is
				// called.
				it = items.Count;
			}

			public int Count
			{
				get
				{
					return (items.Count);
				}
			}

			public AddressEntries this[int pos]
			{
				get
				{
					return (items[pos] as AddressEntries);
				}
			}

			public AddressEntries First
			{
				get
				{
					if (items.Count != 0)
					{
						it = 0;
						return (items[it] as AddressEntries);
					}
					else
					{
						return (null);
					}
				}
			}

			public AddressEntries Next
			{
				get
				{
					if (it < items.Count-1)
					{
						it++;
						return (items[it] as AddressEntries);
					}
					else
					{
						return null;
					}
				}
			}

			public AddressEntries Prevous
			{
				get
				{
					if (it > 0)
					{
						it--;
						return (items[it] as AddressEntries);
					}
					else
						return null;
				}
			}

			public AddressEntries Last
			{
				get
				{
					if (items.Count != 0)
					{
						it = items.Count-1;
						return (items[it] as AddressEntries);
					}
					else
						return null;
				}
			}

			public void Remove(AddressEntries adr)
			{
				if (items.Count == 0)
				{
					return;
				}
				items.Remove (adr);
				if (it >= 0)
				{
					// Steps back so the following Next lands on the element shifted into the
					// removed slot.
					it--;
				}
			}
		}

		public class AddressEntries : IEnumerable
		{
			//Implement the IEnumerable interface
			System.Collections.IEnumerator IEnumerable.GetEnumerator()
			{
				return items.GetEnumerator();
			}

			ArrayList items;
			string Nam;
			bool VCheck;
			int it;

			public bool Check
			{
				get
				{
					return VCheck;
				}
				set
				{	
					// Setting the list's flag also sets every entry's flag to the same value.
					VCheck = value;
					for (int i=0;i<items.Count;i++)
					{
						((items[i] as AddressEntry)).Check = VCheck;
					}
				}
			}
			
			public string Name
			{
				get
				{
					return (Nam);
				}
				set
				{
					Nam = value;
				}
			}

			public AddressEntries()
			{
				items=new ArrayList();
				it = 0;
			}

			public void Add(AddressEntry AdrEnt)
			{
				items.Add (AdrEnt);
				it = items.Count;
			}

			public AddressEntry First
			{
				get
				{
					if (items.Count != 0)
					{
						it = 0;
						return (items[it] as AddressEntry);
					}
					else
					{
						return (null);
					}
				}
			}

			public AddressEntry Next
			{
				get
				{
					if (it < items.Count-1)
					{
						it++;
						return (items[it] as AddressEntry);
					}
					else
					{
						return (null);
					}
				}
			}

			public AddressEntry Prevous
			{
				get
				{
					if (it > 0)
					{
						it--;
						return (items[it] as AddressEntry);
					}
					else
						return (null);
				}
			}

			public AddressEntry Last
			{
				get
				{
					if (items.Count != 0)
					{
						it = items.Count-1;
						return (items[it] as AddressEntry);
					}
					else
						return (null);
				}
			}

			public void Remove(AddressEntry adr)
			{
				if (items.Count == 0)
				{
					return;
				}
				items.Remove (adr);
				if (it >= 0)
				{
					it--;
				}
			}

			public int Count
			{
				get
				{
					return (items.Count);
				}
			}

			public AddressEntry this[int pos]
			{
				get
				{
					return (items[pos] as AddressEntry);
				}
			}
		}

		public class AddressEntry
		{
			/// <summary>
			/// New entries start checked, so GetSelected keeps every entry the user does not clear.
			/// </summary>
			private bool check = true;
			string Nam;
			string Adr;
            string HmPage;
			
			public string Name
			{
				get
				{
					return (Nam);
				}
				set
				{
					Nam = value;
				}
			}
			
			public string Address
			{
				get
				{
					return (Adr);
				}
				set
				{
					Adr = value;
				}
			}

            public string HomePage
            {
                get
                {
                    return (HmPage);
                }
                set
                {
                    HmPage = value;
                }
            }

			public bool Check
			{
				get
				{
					return (check);
				}
				set
				{
					check = value;
				}
			}
		}
	}
}
