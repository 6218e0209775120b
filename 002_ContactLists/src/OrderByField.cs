/*
 * Pairs a field name with the asc flag for one ordering term.
 */
namespace ContactLists
{
	public class OrderByField
	{
		public string fieldName;
		public bool asc;
	}
}
