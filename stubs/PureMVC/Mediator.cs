// Replacement for PureMVC (single-core C# port API): a named mediator that lists the notifications it handles.
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Mediator : Notifier, IMediator
    {
        public const string NAME = "Mediator";

        public Mediator(string mediatorName, object viewComponent = null)
        {
            MediatorName = mediatorName ?? NAME;
            ViewComponent = viewComponent;
        }

        public string MediatorName { get; }
        public object ViewComponent { get; set; }

        public virtual IList<string> ListNotificationInterests()
        {
            return new List<string>();
        }

        public virtual void HandleNotification(INotification notification)
        {
        }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }
}
