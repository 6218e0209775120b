using ContactLists;

namespace Interfaces
{
	/// <summary>
	/// A host program's own contacts, which an import adds its rows to instead of a contact list.
	/// </summary>
	public interface iContacts
	{
		void ThreadSafeAdd(Recipient recipient);
	}
}
