/*
 * Mediator that listens only for the show-panel note and toggles the mail panel through UIManager.
 * It closes the panel when UIManager returns it and opens it otherwise. The constructor ignores
 * its data argument.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;


    public class MailMediator : Mediator
    {

        public static string NAME = "MailMediator";
        public MailMediator(object data)
            : base(NAME)
        {
        }

        private MailScene _scene;
        private MailView _UI;

        // 处理关心的消息
        public override IList<string> ListNotificationInterests()
        {

            List<string> lstNotification = new List<string>();
            lstNotification.Add(MailNotes.MAIL_SHOW_PANEL);
            return lstNotification;
        }

        //处理各种消息
        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case MailNotes.MAIL_SHOW_PANEL:
                    showPanel();
                    break;
            }
        }

		private void showPanel(){
			// If UIManager returns the panel the note closes it, and otherwise it opens the panel,
			// so repeated notes switch between the two.
			MailPanel panel = (MailPanel)ManagerTemplate<UIManager>.instance.getPanel ("UI/Prefab/Mail/MailPanel");
			if (panel != null)
			{
				ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Mail/MailPanel");
			}
			else
			{
				ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Mail/MailPanel", true);
			}
		}

        public override void OnRegister()
        {
        }
        public override void OnRemove()
        {
        }
    }
