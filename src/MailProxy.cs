/*
 * Turns mail actions into protocol messages sent through ProtocolManager, with one message number
 * per action.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using ZALMERIOEngine.Managers;


    public class MailProxy : Proxy
    {
        public static string NAME = "MailProxy";
        public MailProxy() : base(NAME) { }

        public override void OnRegister()
        {
        }

        /**
         * 打开
         **/
        public void openMail(MailReadReq res)
        {
            ProtocolManager.instance.SendMessage(44001, res);
        }

        /**
         * 删除
         **/
        public void deleteMail(MailDeleteReq res)
        {
            ProtocolManager.instance.SendMessage(44002, res);
        }

        /**
         * 领取附件
         **/
        public void getAttachment(BatchMailGetattachmentReq res)
        {
            ProtocolManager.instance.SendMessage(44005, res);
        }
		
		/// <summary>
		/// Builds a read request from the bare id and sends it with the same message number as
		/// openMail.
		/// </summary>
		public void setEMailRead(long id)
		{
			MailReadReq res = new MailReadReq();
			res.mail_id = id;
			ProtocolManager.instance.SendMessage(44001, res);
		}
    }
