/*
 * Registers the mail proxy, mediator and command when started and removes all three by name when
 * disposed. The mail notes only work between those two calls.
 */
using ZALMERIOEngine.Managers.Helper;
using PureMVC.Interfaces;
using ZALMERIOEngine.Managers;
using NetProtocol;

    public class MailModule:BaseModule
    {
        public MailModule() : base(null) { }

        protected override void _Start()
        {
            facade.RegisterProxy(new MailProxy());
            facade.RegisterMediator(new MailMediator(_data));
            facade.RegisterCommand(MailCommand.NAME, typeof(MailCommand));
        }

        protected override void _Dispose()
        {
            facade.RemoveProxy(MailProxy.NAME);
            facade.RemoveMediator(MailMediator.NAME);
            facade.RemoveCommand(MailCommand.NAME);
        }
    }
