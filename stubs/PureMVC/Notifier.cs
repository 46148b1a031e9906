// Replacement for PureMVC (single-core C# port API): base of mediators, proxies and commands, gives them the facade.
namespace PureMVC.Patterns
{
    public class Notifier
    {
        // Typed as the Facade class so that `Facade.Instance` and `Facade.RetrieveProxy(...)`
        // both resolve inside subclasses.
        protected Facade Facade
        {
            get { return Facade.Instance; }
        }

        public virtual void SendNotification(string notificationName, object body = null, string type = null)
        {
            Facade.SendNotification(notificationName, body, type);
        }
    }
}
