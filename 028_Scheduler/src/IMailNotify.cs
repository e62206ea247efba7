namespace Scheduler
{
	/// <summary>
	/// E-mail notices of a task: when to send one, to whom, and its subject and body with the
	/// %ACTION% %ACTION_NAME% %DATETIME% %RESULT% %MESSAGE% placeholders.
	/// </summary>
	public interface IMailNotify
	{
		bool MailSendOnSuccess { get; set; }
		bool MailSendOnWithoutEffect { get; set; }
		bool MailSendOnFail { get; set; }
		string MailAddressOnSuccess { get; set; }
		string MailAddressOnWithoutEffect { get; set; }
		string MailAddressOnFail { get; set; }
		string MailSubject { get; set; }
		string MailBody { get; set; }
	}
}
