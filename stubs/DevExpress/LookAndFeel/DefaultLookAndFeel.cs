// Stands in for DevExpress DefaultLookAndFeel (not served): the component that holds the application's default look and feel.
using System.ComponentModel;

namespace DevExpress.LookAndFeel
{
	public class DefaultLookAndFeel : Component
	{
		/// <summary>
		/// The application-wide settings, the same object as UserLookAndFeel.Default.
		/// </summary>
		public UserLookAndFeel LookAndFeel
		{
			get { return UserLookAndFeel.Default; }
		}
	}
}
