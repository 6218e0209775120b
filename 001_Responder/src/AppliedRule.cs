/*
 * Holds one dated rule entry (date, name, description) and serializes it by hand through
 * ISerializable. GetObjectData writes every instance field not marked NonSerialized under the
 * field's own name, and the private constructor reads the same names back. Both sides walk the
 * same reflected field list, so a new field is carried with no other change.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Common;

namespace Responder
{
	//***********************************************************************
	/// <summary>
	/// Summary description for AppliedRule.
	/// </summary>
	[Serializable()]
	public class AppliedRule : ISerializable
	{
		public DateTime			Date;
		public string			Name;
		public string			Description;

		//***********************************************************************
		public AppliedRule(DateTime date, string name, string description)
		{
			this.Date			= date;
			this.Name			= name;
			this.Description	= description;
		}

		//***********************************************************************
		[SecurityPermissionAttribute(SecurityAction.Demand,SerializationFormatter=true)]
			private AppliedRule(SerializationInfo info, StreamingContext context)
		{
			// Reflection finds the public Date, Name and Description fields here, which is the
			// same list GetObjectData writes.
			foreach (FieldInfo fi in typeof(AppliedRule).GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public))
			{
				if ((fi.Attributes & FieldAttributes.NotSerialized) == 0)
				{
					try
					{
						object val = info.GetValue(fi.Name, fi.FieldType);
						fi.SetValue(this, val);
					}
					catch (Exception ex)
					{
						// A field that is missing from the stream or has the wrong type is
						// reported and left at its default, and the remaining fields are still
						// read.
						ExMgr.Alert(ex);
					}
				}
			}
		}

		//***********************************************************************
		[SecurityPermissionAttribute(SecurityAction.Demand,SerializationFormatter=true)]
			void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			foreach (FieldInfo fi in typeof(AppliedRule).GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public))
			{
				if ((fi.Attributes & FieldAttributes.NotSerialized) == 0)
				{
					info.AddValue(fi.Name, fi.GetValue(this));
				}
			}
		}
	}
}
