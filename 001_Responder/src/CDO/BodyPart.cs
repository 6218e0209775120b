using System;
using MimeKit;

namespace CDO
{
	/// <summary>
	/// One part of a message, such as an attachment; Message is itself the part that holds the
	/// text bodies.
	/// </summary>
	public class BodyPart
	{
		internal MimeEntity Part;

		public BodyPart()
		{
		}

		internal BodyPart(MimeEntity part)
		{
			Part = part;
		}

		public virtual string Charset
		{
			get { return Part.ContentType.Charset; }
			set { Part.ContentType.Charset = value; }
		}
	}
}
