using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Responder;
using Xunit;

namespace Tests
{
	// An applied rule is kept in the autoresponders' saved lists: its fields must come back by name.
	public class AppliedRuleTests
	{
		[Fact]
		public void SavedRuleLoadsWithItsFields()
		{
			AppliedRule rule = new AppliedRule(new DateTime(2026, 1, 2), "Opt-in", "Subject contains 'join'");
			BinaryFormatter formatter = new BinaryFormatter();
			MemoryStream stream = new MemoryStream();
			formatter.Serialize(stream, rule);
			stream.Position = 0;

			AppliedRule loaded = (AppliedRule)formatter.Deserialize(stream);

			Assert.Equal(rule.Date, loaded.Date);
			Assert.Equal("Opt-in", loaded.Name);
			Assert.Equal("Subject contains 'join'", loaded.Description);
		}
	}
}
