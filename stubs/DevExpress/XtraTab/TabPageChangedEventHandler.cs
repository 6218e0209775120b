// Stands in for DevExpress TabPageChangedEventHandler (not served).
namespace DevExpress.XtraTab
{
	public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);
}
