using System;
using Common;

namespace ContactLists
{
	/// <summary>
	/// One contact: a row of Addresses held in Fields (the columns of List.RecipientFields, with
	/// their default values), the columns the code names most often as properties over them.
	/// </summary>
	public class Recipient
	{
		public MemFields Fields = new MemFields();

		public Recipient()
		{
			for (int i = 0; i < List.RecipientFields.Count; i++)
			{
				Fields.Add(new MemField(List.RecipientFields[i].Name, List.RecipientFields[i].Value));
			}
		}

		public int ID { get { return ToInt("ID"); } set { Fields["ID"].Value = value; } }
		public string Email { get { return ToText("Email"); } set { Fields["Email"].Value = value; } }
		public string Name { get { return ToText("Name"); } set { Fields["Name"].Value = value; } }
		public string ListName { get { return ToText("ListName"); } set { Fields["ListName"].Value = value; } }
		public int StatusCode { get { return ToInt("StatusCode"); } set { Fields["StatusCode"].Value = value; } }
		public string SMTPServerReply { get { return ToText("SMTPServerReply"); } set { Fields["SMTPServerReply"].Value = value; } }
		public string SMTPServer { get { return ToText("SMTPServer"); } set { Fields["SMTPServer"].Value = value; } }
		public string Comments { get { return ToText("Comments"); } set { Fields["Comments"].Value = value; } }
		public string URL { get { return ToText("URL"); } set { Fields["URL"].Value = value; } }
		public string File { get { return ToText("File"); } set { Fields["File"].Value = value; } }

		/// <summary>
		/// True while the contact is subscribed; a row without a status reads as unsubscribed.
		/// </summary>
		public bool SubscriptionStatus
		{
			get
			{
				object value = Fields["SubscriptionStatus"].Value;
				return value != null && value != DBNull.Value && Convert.ToBoolean(value);
			}
			set { Fields["SubscriptionStatus"].Value = value; }
		}

		private string ToText(string name)
		{
			return Convert.ToString(Fields[name].Value);
		}

		private int ToInt(string name)
		{
			object value = Fields[name].Value;
			return value == null || value == DBNull.Value ? 0 : Convert.ToInt32(value);
		}
	}
}
