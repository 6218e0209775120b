// Stands in for DevExpress BonusSkins (not served): registers its skin names with the skin manager.
namespace DevExpress.UserSkins
{
	public class BonusSkins
	{
		public static void Register()
		{
			DevExpress.Skins.SkinManager.Default.RegisterSkins("Coffee", "Liquid Sky", "Stardust");
		}
	}
}
