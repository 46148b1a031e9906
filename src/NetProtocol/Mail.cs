namespace NetProtocol
{
	/// <summary>
	/// Opens a mail, or marks it read (44001).
	/// </summary>
	public class MailReadReq
	{
		public long mail_id;
	}

	/// <summary>
	/// Deletes mail (44002).
	/// </summary>
	public class MailDeleteReq
	{
	}

	/// <summary>
	/// Takes the attachments of mail (44005).
	/// </summary>
	public class BatchMailGetattachmentReq
	{
	}
}
