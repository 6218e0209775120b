/*
 * A typed list of one autoresponder's messages; adding sets the message's owner, and each add or
 * successful remove saves the whole autoresponder collection.
 */
using System;
using System.Collections;

namespace Responder
{
	[Serializable]
	public class AutoresponderMessages: ArrayList
	{

		#region ArrayList Items
		public new AutoresponderMessage this[int i]
		{ 
			get {return (AutoresponderMessage)base[i];}
			// Unlike Add, this neither sets the owner nor saves.
			set
			{
				base[i]=value;
			}
		}
		#endregion
	
		#region Constructors

		private Autoresponder Autoresponder;
		public AutoresponderMessages(Autoresponder parentAutoresponder)
		{
			this.Autoresponder=parentAutoresponder;
		}
		#endregion		

		#region Append

		public int Add(AutoresponderMessage message)
		{
			message.Autoresponder=this.Autoresponder;
			int index=base.Add(message);
			this.Autoresponder.Autoresponders.Serialize();
			return index;
		}
		#endregion

		#region Delete

		public void Remove(AutoresponderMessage msg)
		{
			int i=IndexOf(msg);
			if(i>=0)
			{
				RemoveAt(i);
				this.Autoresponder.Autoresponders.Serialize();
			}
		}

		#endregion

	}
}
