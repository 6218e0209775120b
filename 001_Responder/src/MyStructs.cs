/*
 * Holds column-name string constants and an ArrayList subclass for strings that adds typed
 * indexing, copying and array conversion.
 */
using System;
using System.Runtime.Serialization.Formatters.Soap;
using System.Collections;

namespace Responder
{
	/// <summary>
	/// Summary description for StrFields.
	/// </summary>
	public class StrFields
	{
		public const string ID = "Id";
		public const string Date = "Date";
		public const string LastSent = "LastSent";
		public const string Email = "Email";
		public const string Name = "Name";
		public const string FollowUp = "Followup";
		public const string Active = "Active";
	}

	[Serializable]
	public class StringArrayList : System.Collections.ArrayList
	{
		public new string this[int i]
		{
			get { return (string)base[i]; }
			set { base[i] = value;}
		}

		public void AddRange( StringArrayList list )
		{
			// An empty list is skipped; a null list throws when Count is read.
			if( list.Count > 0 )
				base.AddRange( list.ToArray() );
		}

		public StringArrayList Clone()
		{
			StringArrayList list = new StringArrayList();
			foreach(string str in this)
			{
				// Each string is copied into a new instance; a null element makes string.Copy
				// throw ArgumentNullException.
				list.Add(string.Copy(str));
			}
			return list;
		}
		public string[] ToArray()
		{
			// Throws InvalidCastException if any element is not a string.
			return (string[])base.ToArray( typeof(string) );
		}
	}
}
