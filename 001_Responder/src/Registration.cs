/*
 * Holds whether saving is allowed and shows the message given when it isn't.
 */
using System.Security.Cryptography;
using System.Windows.Forms;
using Common;

namespace Responder
{
	public class Registration
	{
		public bool CanSave;

		public void YouCantSaveMessage()
		{
			Dialogs.Information( "You can't save in free version." );		
		}
	}
}
