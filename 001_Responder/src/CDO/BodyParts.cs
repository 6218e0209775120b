using System;
using System.Collections;

namespace CDO
{
	/// <summary>
	/// The attachments of a message.
	/// </summary>
	public class BodyParts : ArrayList
	{
		private Message message;

		internal BodyParts(Message message)
		{
			this.message = message;
		}

		public void DeleteAll()
		{
			message.DeleteAllAttachments();
		}
	}
}
