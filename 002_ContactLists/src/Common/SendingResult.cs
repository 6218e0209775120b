namespace Common
{
	/// <summary>
	/// One status a contact's sending can end in: the code stored in StatusCode, and its name.
	/// </summary>
	public class SendingResult
	{
		public string Name;
		public int Code;

		public SendingResult(int code, string name)
		{
			Code = code;
			Name = name;
		}
	}
}
