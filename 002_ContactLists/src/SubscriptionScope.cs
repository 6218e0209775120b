/*
 * A plain enum with two values: List is 0, AllLists is 1.
 */
namespace ContactLists
{
	public enum SubscriptionScope { List, AllLists }
}
