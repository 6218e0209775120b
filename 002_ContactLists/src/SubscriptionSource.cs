/*
 * A plain enum whose single value, TextFile, is numbered 0.
 */
namespace ContactLists
{
	public enum SubscriptionSource { TextFile }
}
