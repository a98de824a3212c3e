/*
 * Handlers are kept per name in one static dictionary under a lock. Register appends, so adding
 * the same handler twice makes it run twice. Handlers run synchronously on the notifying thread in
 * registration order, an exception stops the rest, and an unknown name is ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Client.Common.Base
{
    /// <summary>
    /// The message bus: a message hands its argument to every handler registered under its name.
    /// </summary>
    public static class MessageBase
    {
        private static readonly Dictionary<string, List<Action<object>>> handlers = new Dictionary<string, List<Action<object>>>();

        public static void Register(string name, Action<object> handler)
        {
            lock (handlers)
            {
                if (!handlers.ContainsKey(name))
                    handlers[name] = new List<Action<object>>();
                handlers[name].Add(handler);
            }
        }

        public static void Notify(string name, string arg)
        {
            NotifyObject(name, arg);
        }

        public static void NotifyObject(string name, object arg)
        {
            List<Action<object>> list;
            lock (handlers)
            {
                if (!handlers.TryGetValue(name, out list))
                    return;
                // The list is copied under the lock and run outside it, so a handler can register
                // more without deadlock; the new ones run only from the next notification.
                list = list.ToList();
            }
            list.ForEach(handler => handler(arg));
        }
    }
}
