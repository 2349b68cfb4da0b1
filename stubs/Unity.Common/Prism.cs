// Stand-in for Prism's Composite Application Library (Microsoft.Practices.Composite.*), which no
// registry here serves: an event aggregator that really delivers events, a region manager whose
// regions hold views, and the module interface the host loads.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Practices.Composite.Events
{
    public abstract class EventBase
    {
    }

    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (events)
            {
                EventBase found;
                if (!events.TryGetValue(typeof(TEventType), out found))
                {
                    found = new TEventType();
                    events[typeof(TEventType)] = found;
                }
                return (TEventType)found;
            }
        }
    }
}

namespace Microsoft.Practices.Composite.Presentation.Events
{
    using Microsoft.Practices.Composite.Events;

    public class CompositePresentationEvent<TPayload> : EventBase
    {
        private readonly List<Action<TPayload>> subscribers = new List<Action<TPayload>>();

        /// <summary>
        /// Here Subscribe returns nothing and keeps a strong reference to the action, while Prism's
        /// returns a SubscriptionToken and by default keeps only a weak reference.
        /// </summary>
        public void Subscribe(Action<TPayload> action)
        {
            lock (subscribers) subscribers.Add(action);
        }

        public void Unsubscribe(Action<TPayload> action)
        {
            lock (subscribers) subscribers.Remove(action);
        }

        public virtual void Publish(TPayload payload)
        {
            Action<TPayload>[] current;
            lock (subscribers) current = subscribers.ToArray();
            foreach (var action in current) action(payload);
        }
    }
}

namespace Microsoft.Practices.Composite.Regions
{
    public interface IRegion
    {
        string Name { get; }
        ObservableCollection<object> Views { get; }
        ObservableCollection<object> ActiveViews { get; }
        void Add(object view);
        void Remove(object view);
        void Activate(object view);
    }

    public interface IRegionCollection
    {
        IRegion this[string regionName] { get; }
        bool ContainsRegionWithName(string regionName);
    }

    public interface IRegionManager
    {
        IRegionCollection Regions { get; }
    }
}

namespace Microsoft.Practices.Composite.Presentation.Regions
{
    using Microsoft.Practices.Composite.Regions;

    public class Region : IRegion
    {
        public Region(string name)
        {
            Name = name;
            Views = new ObservableCollection<object>();
            ActiveViews = new ObservableCollection<object>();
        }

        public string Name { get; private set; }
        public ObservableCollection<object> Views { get; private set; }
        public ObservableCollection<object> ActiveViews { get; private set; }

        public void Add(object view)
        {
            // A view already in the region is ignored here; Prism throws
            // InvalidOperationException.
            if (!Views.Contains(view)) Views.Add(view);
        }

        public void Remove(object view)
        {
            // A view not in the region is ignored here; Prism throws ArgumentException.
            Views.Remove(view);
            ActiveViews.Remove(view);
        }

        public void Activate(object view)
        {
            if (!Views.Contains(view)) throw new ArgumentException("The view is not in region " + Name);
            if (!ActiveViews.Contains(view)) ActiveViews.Add(view);
        }
    }

    /// <summary>Regions are made on first use, as the host's shell would declare them.</summary>
    public class RegionManager : IRegionManager, IRegionCollection
    {
        private readonly Dictionary<string, IRegion> regions = new Dictionary<string, IRegion>();

        public IRegionCollection Regions
        {
            get { return this; }
        }

        public IRegion this[string regionName]
        {
            get
            {
                IRegion region;
                // An unknown name gets a new stored region here; Prism throws
                // KeyNotFoundException.
                if (!regions.TryGetValue(regionName, out region))
                {
                    region = new Region(regionName);
                    regions[regionName] = region;
                }
                return region;
            }
        }

        public bool ContainsRegionWithName(string regionName)
        {
            return regions.ContainsKey(regionName);
        }
    }
}

namespace Microsoft.Practices.Composite.Modularity
{
    public interface IModule
    {
        void Initialize();
    }
}
