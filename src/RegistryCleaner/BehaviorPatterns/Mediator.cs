/*
 * Passes messages between parts of the program through one shared instance: Register files a
 * callback under a message, and NotifyColleagues calls each callback filed under it with the given
 * argument.
 */
using System;
namespace RegistryCleaner.BehaviorPatterns
{
    public sealed class Mediator
    {
        private static readonly Mediator instance;

        public static Mediator Instance
        {
            get { return instance; }
        }

        private Mediator() { }

        static Mediator()
        {
            instance = new Mediator();
        }

        private volatile object locker = new object();
        private readonly MultiDictionary<MediatorMessages, Action<object>> _internalList =
            new MultiDictionary<MediatorMessages, Action<object>>();

        public void Register(MediatorMessages message, Action<object> callback)
        {
            _internalList.AddValue(message, callback);
        }

        public void NotifyColleagues(MediatorMessages message, object args = null)
        {
            if (!_internalList.ContainsKey(message))
                return;            
            // Callbacks run synchronously on the caller's thread, and an exception from one skips
            // the rest.
            foreach (var callback in _internalList[message])
                callback.Invoke(args);            
        }    
    }
}
