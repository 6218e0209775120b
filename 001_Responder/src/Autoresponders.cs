/*
 * Keeps a list of Autoresponder objects in a binary file. Deserialize loads the list, or an empty
 * one, and records the file name; after that, each change made through the typed indexers, Add or
 * RemoveAt writes the whole list back to that file. Lookups by name or ID scan in order and return
 * the first match or null. Init rewrites message states left at Sending, and the OnUsed methods
 * report whether any message takes its recipients from a given source name.
 */
using System;
using System.Collections;
using Common;

namespace Responder
{
	[Serializable]
	public class Autoresponders : System.Collections.ArrayList
	{
		public string fileName;

		/// <summary>
		/// Setting an element saves the list at once. These members hide the ArrayList ones rather
		/// than override them, so changes made through a plain ArrayList reference are not saved.
		/// </summary>
		public new Autoresponder this[int i]
		{
			get
			{
				return (Autoresponder)base[i];
			}
			set
			{
				base[i] = value;
				Serialize();
			}
		}

		public Autoresponder this[string name]
		{
			get
			{
				for (int i = 0; i < this.Count; i++)
					if (this[i].Name == name)
						return this[i];

				return null;
			}
			// If no element has the name, nothing changes; a match goes through the int indexer,
			// which already saves.
			set
			{
				for (int i = 0; i < this.Count; i++)
					if (((Autoresponder)base[i]).Name == name)
					{
						this[i] = value;
						Serialize();
						return;
					}
			}
		}

		public Autoresponder GetByID(int id)
		{
			for (int i = 0; i < this.Count; i++)
				if (this[i].ID == id)
					return this[i];

			return null;
		}

		public new void Add(Autoresponder autoresponder)
		{
			base.Add(autoresponder);
			Serialize();
		}

		public new	void RemoveAt(int idx)
		{
			base.RemoveAt(idx);
			Serialize();
		}

		public void Serialize()
		{
			BinarySerializer.Serialize(fileName, this);
		}

		public static Autoresponders Deserialize(string fileName)
		{
			Autoresponders result = null;
			try
			{
				result = (Autoresponders) BinarySerializer.Deserialize(fileName);
			}
			catch(Exception exc)
			{
				ExMgr.Error(exc);
				// The unreadable file is kept as .bak, as the empty set below is saved in its place.
				System.IO.File.Copy(fileName, fileName + ".bak", true);
			}

			// A missing or unreadable file yields an empty set instead of null, so callers can
			// always use the result; the error is only reported.
			if (result == null)
				result = new Autoresponders();
			// Recording the path here is what lets later Serialize calls write back to the same
			// file.
			result.fileName = fileName;
			return result;
		}

		public void Init()
		{
			for (int i = 0; i < this.Count; i++)
				for (int j = 0; j < this[i].Messages.Count; j++)
				{
					AutoresponderMessage message = this[i].Messages[j];
					if (message.State == AutoresponderMessageState.Sending)
					{
						// A message found at Sending becomes Stopped if its send type is Once, and
						// Sent otherwise.
						if (message.SendType == AutoresponderMessageSendType.Once)
							message.State = AutoresponderMessageState.Stopped;
						else
							message.State = AutoresponderMessageState.Sent;
					}
				}
		}

		public bool OnUsedList(string name)
		{
			for (int i = 0; i < this.Count; i++)
				for (int j = 0; j < this[i].Messages.Count; j++)
					if (this[i].Messages[j].RecipientsSource.Name == name)
						return true;
			return false;
		}
		
		public bool OnUsedQuery(string name)
		{
			for (int i = 0; i < this.Count; i++)
				for (int j = 0; j < this[i].Messages.Count; j++)
					if (this[i].Messages[j].RecipientsSource.Name == name)
						return true;
			return false;
		}

		public bool OnUsedScript(string name)
		{
			return false;
		}
	}
}
