// Replacement for PureMVC (single-core C# port API): a command; a new instance runs for each notification.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class SimpleCommand : Notifier, ICommand
    {
        public virtual void Execute(INotification notification)
        {
        }
    }
}
