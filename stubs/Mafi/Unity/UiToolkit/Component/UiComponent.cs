// Stand-in for the engine's UI toolkit (not its code): a component is a plain object with text,
// tooltip, value, enabled/visible state, children and callbacks; nothing is rendered.
// The state lives under names of its own (DisplayText, IsEnabled, ...) so that the fluent methods
// the mods call (Text(), Enabled(), Visible(), Children(), ...) stay free for extension methods.
using System;
using System.Collections;
using System.Collections.Generic;
using Mafi.Core.Syncers;

namespace Mafi.Unity.UiToolkit.Component
{
    public class UiComponent : IEnumerable<UiComponent>, IUiComponent
    {
        private readonly List<UiComponent> m_children = new List<UiComponent>();
        private readonly List<SyncerBase> m_syncers = new List<SyncerBase>();

        public IReadOnlyList<UiComponent> ChildComponents => m_children;
        public bool IsEmpty => m_children.Count == 0;
        public bool IsNotEmpty => m_children.Count != 0;
        public UiComponent ParentComponent { get; private set; }
        public Option<UiComponent> Parent => ParentComponent;
        public bool HasParent => ParentComponent != null;

        /// <summary>The text it shows (a label's value, a button's text, a panel's title).</summary>
        public string DisplayText;
        public string LabelText;
        public string TooltipText;
        /// <summary>The error message shown while the component is marked as an error.</summary>
        public string ErrorText;
        public bool IsEnabled = true;
        public bool IsShown = true;
        public bool IsSelected;
        /// <summary>The display state it was last given (Positive, Warning, ...), if any.</summary>
        public string StateName;
        /// <summary>The style classes it carries.</summary>
        public readonly HashSet<string> Classes = new HashSet<string>();
        /// <summary>The engine element under it: the event handlers registered on the component.</summary>
        public readonly UnityEngine.UIElements.VisualElement RootElement = new UnityEngine.UIElements.VisualElement();
        /// <summary>The behaviours added to it (drag to reorder, ...).</summary>
        public readonly List<object> Manipulators = new List<object>();
        /// <summary>The colour it is drawn on, when one was set.</summary>
        public ColorRgba? BackgroundColor;
        /// <summary>A component shown on hover, built when asked for.</summary>
        public Func<UiComponent> Floater;

        /// <summary>The value it holds (a field's text, a toggle's state, a slider's position), if any.</summary>
        public virtual string DisplayValue => null;

        /// <summary>Whether it is pressed as a button or toggle (the host's click).</summary>
        public virtual bool IsClickable => false;

        public virtual void Click() { }

        /// <summary>Whether it takes a value typed by the player (the host's set).</summary>
        public virtual bool IsSettable => false;

        /// <summary>Sets the value the way the player does, firing the component's callbacks.</summary>
        public virtual void SetFromText(string value) { }

        public void Add(params UiComponent[] children)
        {
            foreach (UiComponent child in children)
            {
                if (child == null)
                    continue;
                child.ParentComponent = this;
                m_children.Add(child);
            }
        }

        /// <summary>Puts the child at the index among the children.</summary>
        public void Insert(int index, UiComponent child)
        {
            child.ParentComponent = this;
            m_children.Insert(System.Math.Min(index, m_children.Count), child);
        }

        public T AddAndReturn<T>(T child) where T : UiComponent
        {
            Add(child);
            return child;
        }

        public void SetChildren(params UiComponent[] children)
        {
            Clear();
            Add(children);
        }

        public int ChildrenCount => m_children.Count;
        public IEnumerable<UiComponent> AllChildren => m_children;
        public UnityEngine.Rect WorldBound => RootElement.worldBound;

        public void RemoveFromHierarchy() => ParentComponent?.Remove(this);

        public void RegisterCallback<TEventType>(UnityEngine.UIElements.EventCallback<TEventType> callback) => RootElement.RegisterCallback(callback);

        public void Add(IEnumerable<UiComponent> children)
        {
            foreach (UiComponent child in children)
                Add(child);
        }

        /// <summary>Adds components given through their interfaces.</summary>
        public void Add(params IUiComponent[] children)
        {
            foreach (IUiComponent child in children)
                Add((UiComponent)child);
        }

        public void Remove(UiComponent child)
        {
            if (m_children.Remove(child))
                child.ParentComponent = null;
        }

        public void Clear()
        {
            foreach (UiComponent child in m_children)
                child.ParentComponent = null;
            m_children.Clear();
        }

        /// <summary>Starts observing a value; Do(...) on the result registers what runs when it changes.</summary>
        public Syncer<T1> Observe<T1>(Func<T1> getter) => new Syncer<T1>(this, getter);

        /// <summary>Starts observing a list; Do(...) on the result gets a copy of its items when they change.</summary>
        public IndexableSyncer<T> ObserveIndexable<T>(Func<Mafi.Collections.ReadonlyCollections.IIndexable<T>> getter) => new IndexableSyncer<T>(this, getter);

        internal void AddSyncer(SyncerBase syncer) => m_syncers.Add(syncer);

        /// <summary>Runs every observer of this component and of its children whose values changed (the game does it each frame).</summary>
        public void SyncAll()
        {
            // As frames follow each other: an action that changes what another observes is seen at the next pass.
            for (int pass = 0; pass < 5 && syncTree(); pass++) { }
        }

        private bool syncTree()
        {
            bool changed = false;
            foreach (SyncerBase syncer in m_syncers.ToArray())
                changed |= syncer.Sync();
            foreach (UiComponent child in m_children.ToArray())
                changed |= child.syncTree();
            return changed;
        }

        public IEnumerator<UiComponent> GetEnumerator() => m_children.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
