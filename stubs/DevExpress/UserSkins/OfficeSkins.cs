// Stands in for DevExpress OfficeSkins (not served): registers its skin names with the skin manager.
namespace DevExpress.UserSkins
{
	public class OfficeSkins
	{
		public static void Register()
		{
			DevExpress.Skins.SkinManager.Default.RegisterSkins("Office 2007 Blue", "Office 2007 Black", "Office 2007 Silver");
		}
	}
}
