/*
 * Serializable record that links an outgoing email to its source email, to the autoresponder that
 * produced it (by ID and type) and to a contact ID.
 */
using System;

namespace Responder
{
	//**************************************************************************************************
	[Serializable]
	public class EmailInfo
	{
		public AutoresponderType AutoresponderType;
	    public int AutoresponderID;
		public Email SendingEmail;
		public Email SourceEmail;
		public int ContactID;
 
		//**************************************************************************************************
		public EmailInfo(Email sendingEmail, Email sourceEmail, Autoresponder autoresponder, Contact contact)
		{
			this.SendingEmail = sendingEmail;
			this.SourceEmail = sourceEmail;
            // autoresponder must not be null; only its ID and Type are copied, not the object
            // itself.
            this.AutoresponderID = autoresponder.ID;
			this.AutoresponderType = autoresponder.Type;
            // A null contact is stored as ContactID 0.
            if (contact != null)
                this.ContactID = contact.ID;
            else
                this.ContactID = 0;
		}
    }
	//**************************************************************************************************
}
