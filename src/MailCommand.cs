/*
 * Routes mail notifications to MailProxy by the notification's Type. Open, delete and attachment
 * bodies are cast to their request types, and a read body is cast to a long mail id; any other
 * type does nothing.
 */
using System;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;

    public class MailCommand : SimpleCommand
    {

        public static string NAME = "MailCommand";
        public override void Execute(INotification notification)
        {
            // The proxy is looked up on each execution, so MailModule must have registered it
            // first.
            MailProxy _proxy = Facade.RetrieveProxy(MailProxy.NAME) as MailProxy;
            switch( notification.Type ){
                case MailNotes.MAIL_OPEN://打开物品
                _proxy.openMail((MailReadReq)notification.Body);
                    break;
                case MailNotes.MAIL_DELETE://删除邮件
                _proxy.deleteMail((MailDeleteReq)notification.Body);
                    break;
                case MailNotes.MAIL_GET_ATTACH://领取附件
                _proxy.getAttachment((BatchMailGetattachmentReq)notification.Body);
                    break;
                case MailNotes.MAIL_READ://设为已读
                _proxy.setEMailRead((long)notification.Body);
                    break;
            }

        }
    }
