// Stands in for DevExpress SkinManager (not served): the register of skin names that the skin libraries add.
using System.Collections;

namespace DevExpress.Skins
{
	public class SkinManager
	{
		private static SkinManager defaultManager = new SkinManager();
		private ArrayList skins = new ArrayList();

		public static SkinManager Default
		{
			get { return defaultManager; }
		}

		/// <summary>
		/// Forms keep the system's own frame here: skins are names only, so there is nothing to switch on.
		/// </summary>
		public static void EnableFormSkins()
		{
		}

		/// <summary>
		/// The registered skins (SkinContainer), in the order they were registered.
		/// </summary>
		public IEnumerable Skins
		{
			get { return skins; }
		}

		internal void RegisterSkins(params string[] names)
		{
			foreach (string name in names)
			{
				bool known = false;
				foreach (SkinContainer skin in skins)
				{
					known |= skin.SkinName == name;
				}
				if (!known)
				{
					skins.Add(new SkinContainer(name));
				}
			}
		}
	}
}
