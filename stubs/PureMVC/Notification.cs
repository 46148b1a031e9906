// Replacement for PureMVC (single-core C# port API): a notification with name, body and type.
using System;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Notification : INotification
    {
        public Notification(string name, object body = null, string type = null)
        {
            Name = name;
            Body = body;
            Type = type;
        }

        public string Name { get; }
        public object Body { get; }
        public string Type { get; }
    }
}
