using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace Common
{
	/// <summary>
	/// Finds and splits e-mail addresses in free text and in address headers such as
	/// "John Smith" &lt;john@example.com&gt;.
	/// </summary>
	public class EmailTools
	{
		public class Recipient
		{
			public string Email;
			public string Name;
		}

		public static Regex regexFindEmail = new Regex(@"[A-Za-z0-9_%+'\-]+(\.[A-Za-z0-9_%+'\-]+)*@([A-Za-z0-9\-]+\.)+[A-Za-z0-9\-]+", RegexOptions.Compiled);

		/// <summary>
		/// Every address in the text, in the order found, repeats included.
		/// </summary>
		public static ArrayList FindEmails(string text)
		{
			ArrayList emails = new ArrayList();
			if (text == null)
				return emails;
			for (Match match = regexFindEmail.Match(text); match.Success; match = match.NextMatch())
			{
				emails.Add(match.Value);
			}
			return emails;
		}

		/// <summary>
		/// The bare address of "Name &lt;address&gt;"; text holding no address comes back trimmed.
		/// </summary>
		public static string GetEmail(string address)
		{
			if (address == null)
				return "";
			int start = address.LastIndexOf('<');
			Match match = regexFindEmail.Match(start == -1 ? address : address.Substring(start));
			return match.Success ? match.Value : address.Trim();
		}

		public static string GetDomain(string address)
		{
			string email = GetEmail(address);
			return email.Substring(email.LastIndexOf('@') + 1);
		}

		/// <summary>
		/// Splits "Name &lt;address&gt;" into the address and the name without its quotes; a bare
		/// address gets an empty name.
		/// </summary>
		public static Recipient GetEmailAndName(string address)
		{
			Recipient recipient = new Recipient();
			recipient.Email = GetEmail(address);
			recipient.Name = "";
			if (address != null && address.IndexOf('<') > 0)
			{
				recipient.Name = address.Substring(0, address.LastIndexOf('<')).Trim().Trim('"', '\'').Trim();
			}
			return recipient;
		}

		/// <summary>
		/// True when the text holds an address; validEmail gets that address alone.
		/// </summary>
		public static bool ValidateEmail(string email, out string validEmail)
		{
			Match match = regexFindEmail.Match(email == null ? "" : email);
			validEmail = match.Success ? match.Value : email;
			return match.Success;
		}
	}
}
