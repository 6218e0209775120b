/*
 * Two values, Subscribe (0) and Unsubscribe (1); ProcessSubscribe takes them.
 */
namespace ContactLists
{
	public enum SubscriptionAction { Subscribe, Unsubscribe }
}
