using Microsoft.Win32;
using Responder;
using Xunit;

namespace Tests
{
	// Start and exit (m.Start, m.Stop) and the licence check at start.
	public class StartTests
	{
		// The licence server refuses every key: nothing is stored and the program stays the Free edition.
		[Fact]
		public void RegisteringIsRefusedAndTheEditionStaysFree()
		{
			m.Registration = new Common.Registration("vendor-site.example", "ea", "autoresponder", m.HKEY);

			Assert.False(m.Registration.Register("ABCD-EFGH"));
			m.CheckRegistration();

			Assert.True(m.Registration.IsTrial);
			Assert.Equal(100, m.EmailsPerSessionLimit);
			Assert.Equal("Email Autoreponder Free", m.EditionName);
			RegistryKey key = Registry.LocalMachine.OpenSubKey(m.HKEY);
			Assert.True(key == null || key.GetValue("ProductKey") == null);
		}
	}
}
