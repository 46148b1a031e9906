// Replacement for PureMVC (single-core C# port API): a named proxy holding a data object.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Proxy : Notifier, IProxy
    {
        public const string NAME = "Proxy";

        public Proxy(string proxyName, object data = null)
        {
            ProxyName = proxyName ?? NAME;
            Data = data;
        }

        public string ProxyName { get; }
        public object Data { get; set; }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }
}
