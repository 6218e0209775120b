using System.Collections;

namespace Common
{
	/// <summary>
	/// The statuses of a contact's sending, indexed by their code: a list's statistics count its
	/// contacts per code, and Extract takes the contacts of one status.
	/// </summary>
	public class SendingResults : ArrayList
	{
		public SendingResults()
		{
			Add(new SendingResult(0, "Unverified"));
			Add(new SendingResult(1, "Good"));
			Add(new SendingResult(2, "Unknown"));
			Add(new SendingResult(3, "Bad"));
		}

		public new SendingResult this[int index]
		{
			get { return (SendingResult)base[index]; }
		}
	}
}
