using System;
using System.IO;
using System.Xml.Serialization;
using Common;

namespace Responder
{
	/// <summary>
	/// The program's settings, kept as XML in one file. Load remembers the file, so Save takes no
	/// path.
	/// </summary>
	public class Settings
	{
		[XmlIgnore]
		public string fileName;

		public Network.SMTP.SMTPSettings SMTPSettings = new Network.SMTP.SMTPSettings();
		public Scheduler Scheduler = new Scheduler();
		public DateTime LastCompact;
		public bool DeleteScriptFromHtml;
		public bool LoadResourcesIntoMessage;
		public int MessagesProcessedCount;
		public int NextAttemptMinutes = 30;
		public int UnsendableMessagesExpireDays = 3;
		public bool ShowWizardWhenStartApp;
		public string SkinName = "Office 2007 Blue";
		public bool TrackEnabled;
		public bool TrackUseUserDomain;
		public string TrackUserDomain = "";

		/// <summary>
		/// A missing file gives the defaults. An unreadable one is reported and gives the defaults
		/// too, which the next Save writes over it.
		/// </summary>
		public static Settings Load(string fileName)
		{
			Settings result = null;
			try
			{
				if (File.Exists(fileName))
				{
					using (FileStream stream = File.OpenRead(fileName))
					{
						result = (Settings)new XmlSerializer(typeof(Settings)).Deserialize(stream);
					}
				}
			}
			catch (Exception e)
			{
				ExMgr.Alert(e);
			}

			if (result == null)
			{
				result = new Settings();
			}
			result.fileName = fileName;
			return result;
		}

		public void Save()
		{
			using (FileStream stream = File.Create(fileName))
			{
				new XmlSerializer(typeof(Settings)).Serialize(stream, this);
			}
		}
	}
}
