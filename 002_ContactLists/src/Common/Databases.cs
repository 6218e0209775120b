using System;
using System.Collections;

namespace Common
{
	/// <summary>
	/// The outside databases the contact lists can be exported to.
	/// </summary>
	[Serializable]
	public class Databases : ArrayList
	{
		/// <summary>
		/// The file the set was read from and is saved to.
		/// </summary>
		[NonSerialized]
		public string FileName;

		public new Database this[int index]
		{
			get { return (Database)base[index]; }
		}

		public Database this[string name]
		{
			get
			{
				for (int i = 0; i < Count; i++)
				{
					if (this[i].DatabaseName == name)
					{
						return this[i];
					}
				}
				return null;
			}
		}

		/// <summary>
		/// A missing or unreadable file gives an empty set; the error is reported.
		/// </summary>
		public static Databases Deserialize(string fileName)
		{
			Databases result = null;
			try
			{
				result = (Databases)BinarySerializer.Deserialize(fileName);
			}
			catch (Exception e)
			{
				ExMgr.Error(e);
			}

			if (result == null)
			{
				result = new Databases();
			}
			result.FileName = fileName;
			return result;
		}

		public void Serialize()
		{
			BinarySerializer.Serialize(FileName, this);
		}
	}
}
