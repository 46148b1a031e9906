// Replacement for PureMVC (single-core C# port API): the single facade holding proxies, mediators and commands.
using System.Collections.Generic;
using System.Linq;
using System;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    /// <summary>
    /// Keeps proxies by name, mediators in registration order with the interest list each gave when
    /// registered, and command types by notification name. SendNotification walks a snapshot of the
    /// mediators, skipping any removed meanwhile, and then runs the command. In PureMVC, a
    /// command's observer joins the notification's observer list when the command is registered.
    /// Here, a command always runs after every mediator, whatever the registration order.
    /// </summary>
    public class Facade : IFacade
    {
        private static Facade instance;

        private readonly Dictionary<string, IProxy> proxies = new Dictionary<string, IProxy>();
        // Registration order is kept so mediators are notified in the order they were registered.
        private readonly List<IMediator> mediators = new List<IMediator>();
        private readonly Dictionary<string, IList<string>> interests = new Dictionary<string, IList<string>>();
        private readonly Dictionary<string, Type> commands = new Dictionary<string, Type>();

        public static Facade Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Facade();
                }
                return instance;
            }
        }

        public void RegisterProxy(IProxy proxy)
        {
            proxies[proxy.ProxyName] = proxy;
            proxy.OnRegister();
        }

        public IProxy RetrieveProxy(string proxyName)
        {
            IProxy proxy;
            proxies.TryGetValue(proxyName, out proxy);
            return proxy;
        }

        public IProxy RemoveProxy(string proxyName)
        {
            IProxy proxy = RetrieveProxy(proxyName);
            if (proxy != null)
            {
                proxies.Remove(proxyName);
                proxy.OnRemove();
            }
            return proxy;
        }

        public bool HasProxy(string proxyName)
        {
            return proxies.ContainsKey(proxyName);
        }

        // A mediator whose name is already registered is ignored, as in PureMVC.
        public void RegisterMediator(IMediator mediator)
        {
            if (HasMediator(mediator.MediatorName))
            {
                return;
            }
            mediators.Add(mediator);
            interests[mediator.MediatorName] = mediator.ListNotificationInterests() ?? new List<string>();
            mediator.OnRegister();
        }

        public IMediator RetrieveMediator(string mediatorName)
        {
            return mediators.Find(m => m.MediatorName == mediatorName);
        }

        public IMediator RemoveMediator(string mediatorName)
        {
            IMediator mediator = RetrieveMediator(mediatorName);
            if (mediator != null)
            {
                mediators.Remove(mediator);
                interests.Remove(mediatorName);
                mediator.OnRemove();
            }
            return mediator;
        }

        public bool HasMediator(string mediatorName)
        {
            return RetrieveMediator(mediatorName) != null;
        }

        public void RegisterCommand(string notificationName, Type commandType)
        {
            commands[notificationName] = commandType;
        }

        public void RemoveCommand(string notificationName)
        {
            commands.Remove(notificationName);
        }

        public bool HasCommand(string notificationName)
        {
            return commands.ContainsKey(notificationName);
        }

        // Interested mediators hear it first, then a new instance of the command registered
        // under the name executes it.
        public void SendNotification(string notificationName, object body = null, string type = null)
        {
            Notification notification = new Notification(notificationName, body, type);

            // A copy, because a handler may register or remove mediators.
            foreach (IMediator mediator in mediators.ToArray())
            {
                IList<string> names;
                if (interests.TryGetValue(mediator.MediatorName, out names) && names.Contains(notificationName)
                    && RetrieveMediator(mediator.MediatorName) == mediator)
                {
                    mediator.HandleNotification(notification);
                }
            }

            Type commandType;
            if (commands.TryGetValue(notificationName, out commandType))
            {
                ICommand command = (ICommand)Activator.CreateInstance(commandType);
                command.Execute(notification);
            }
        }
    }
}
