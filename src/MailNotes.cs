    /// <summary>
    /// Note names and type strings shared by the mail command, the mediator and the code that sends
    /// them.
    /// </summary>
    public class MailNotes
    {
        //打开物品
        public const string MAIL_OPEN = "MAIL_OPEN";
        //删除物品
        public const string MAIL_DELETE = "MAIL_DELETE";
        //领取附件
        public const string MAIL_GET_ATTACH = "MAIL_GET_ATTACH";
        public const string MAIL_SHOW_PANEL = "MAIL_SHOW_PANEL";
        public const string MAIL_READ = "MAIL_READ";
    }
