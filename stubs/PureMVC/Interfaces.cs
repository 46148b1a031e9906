// Replacement for PureMVC (single-core C# port API): the interfaces this game uses.
using System.Collections.Generic;
using System;
namespace PureMVC.Interfaces
{
    public interface INotification
    {
        string Name { get; }
        object Body { get; }
        string Type { get; }
    }

    /// <summary>
    /// PureMVC's own IMediator also has a ViewComponent property; this interface leaves it out, so
    /// reach it through the Mediator class.
    /// </summary>
    public interface IMediator
    {
        string MediatorName { get; }
        IList<string> ListNotificationInterests();
        void HandleNotification(INotification notification);
        void OnRegister();
        void OnRemove();
    }

    public interface IProxy
    {
        string ProxyName { get; }
        void OnRegister();
        void OnRemove();
    }

    public interface ICommand
    {
        void Execute(INotification notification);
    }

    public interface IFacade
    {
        void RegisterProxy(IProxy proxy);
        IProxy RetrieveProxy(string proxyName);
        IProxy RemoveProxy(string proxyName);
        bool HasProxy(string proxyName);

        void RegisterMediator(IMediator mediator);
        IMediator RetrieveMediator(string mediatorName);
        IMediator RemoveMediator(string mediatorName);
        bool HasMediator(string mediatorName);

        void RegisterCommand(string notificationName, Type commandType);
        void RemoveCommand(string notificationName);
        bool HasCommand(string notificationName);

        void SendNotification(string notificationName, object body = null, string type = null);
    }
}
