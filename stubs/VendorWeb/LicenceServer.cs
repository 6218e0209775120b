// Stands in for the vendor's licence server, which checks a product key over the web: it always refuses.

namespace VendorWeb
{
	public static class LicenceServer
	{
		/// <summary>
		/// Answers whether the server accepts the key for the product: never.
		/// </summary>
		public static bool Check(string site, string productCode, string productKey)
		{
			return false;
		}
	}
}
