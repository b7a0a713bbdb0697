// Stands in for Android (Mono.Android + Xamarin.Android.Support.Fragment): FragmentManager and FragmentTransaction.
// Android is a host that is not rebuilt: a commit runs at once (after the host activity's OnCreate when made in it),
// bringing each fragment to the host's state and hanging its view into the container; the back stack undoes commits.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;

namespace Android.Support.V4.App
{
    public class FragmentManager : Java.Lang.Object
    {
        public const int PopBackStackInclusive = 1;

        private readonly FragmentActivity _activity;
        private readonly Fragment _parent;
        private readonly List<Fragment> _added = new List<Fragment>();
        private readonly List<FragmentTransaction> _backStack = new List<FragmentTransaction>();
        private readonly List<FragmentTransaction> _pending = new List<FragmentTransaction>();
        private readonly List<IOnBackStackChangedListener> _listeners = new List<IOnBackStackChangedListener>();

        internal FragmentManager(FragmentActivity activity, Fragment parent)
        {
            _activity = activity;
            _parent = parent;
        }

        public event EventHandler BackStackChanged;

        /// <summary>The state the fragments follow (their host's: activity or parent fragment).</summary>
        internal int HostState { get; set; } = Fragment.StateCreated;

        public IList<Fragment> Fragments => _added.ToList();

        public int BackStackEntryCount => _backStack.Count;

        public IBackStackEntry GetBackStackEntryAt(int index) => _backStack[index];

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        /// <summary>
        /// Only added fragments are searched here; Android's FragmentManager also looks through its
        /// other active fragments, such as ones removed onto the back stack.
        /// </summary>
        public Fragment FindFragmentById(int id) => _added.LastOrDefault(f => f.Id == id);

        /// <summary>
        /// As with ids, only added fragments are searched, where Android also searches its other
        /// active fragments.
        /// </summary>
        public Fragment FindFragmentByTag(string tag) => _added.LastOrDefault(f => f.Tag == tag);

        public void AddOnBackStackChangedListener(IOnBackStackChangedListener listener) => _listeners.Add(listener);

        public void RemoveOnBackStackChangedListener(IOnBackStackChangedListener listener) => _listeners.Remove(listener);

        public bool ExecutePendingTransactions()
        {
            var pending = _pending.ToList();
            _pending.Clear();
            foreach (var transaction in pending)
            {
                Run(transaction);
            }
            return pending.Count > 0;
        }

        /// <summary>
        /// Pops at once here; Android's PopBackStack only schedules the pop.
        /// </summary>
        public void PopBackStack() => PopBackStackImmediate();

        public void PopBackStack(string name, int flags) => PopBackStackImmediate(name, flags);

        /// <summary>
        /// The id is looked up only for its entry's name, so an unknown id pops as a null name
        /// does, and a name shared by several entries pops to the last of them; Android matches the
        /// id itself and pops nothing when none matches.
        /// </summary>
        public void PopBackStack(int id, int flags) => PopBackStackImmediate(_backStack.FirstOrDefault(t => t.Id == id)?.Name, flags);

        public bool PopBackStackImmediate()
        {
            if (_backStack.Count == 0)
            {
                return false;
            }
            Pop(1);
            return true;
        }

        /// <summary>Pops down to the named entry (and it too with PopBackStackInclusive); null name: the top one.</summary>
        public bool PopBackStackImmediate(string name, int flags)
        {
            var index = name == null ? _backStack.Count - 1 : _backStack.FindLastIndex(t => t.Name == name);
            if (index < 0)
            {
                return false;
            }
            // With a null name and no flag, index becomes the count: for three entries 2 turns
            // into 3, count is 0 and false is returned, while Android pops the top entry; a named
            // entry B in A, B, C pops only C, or B and C when inclusive.
            if ((flags & PopBackStackInclusive) == 0)
            {
                index++;
            }
            if (name == null && (flags & PopBackStackInclusive) != 0)
            {
                index = 0;
            }
            var count = _backStack.Count - index;
            if (count <= 0)
            {
                return false;
            }
            Pop(count);
            return true;
        }

        #region Machinery

        internal int Commit(FragmentTransaction transaction)
        {
            if (HostState < Fragment.StateActivityCreated)
            {
                // Android schedules every commit; here one runs at once unless the host is below
                // StateActivityCreated, and then waits for MoveTo or ExecutePendingTransactions.
                _pending.Add(transaction);
            }
            else
            {
                Run(transaction);
            }
            return transaction.Id;
        }

        /// <summary>Follows the host: brings every fragment (and the pending commits) to the given state.</summary>
        internal void MoveTo(int state)
        {
            HostState = state;
            if (state >= Fragment.StateActivityCreated)
            {
                ExecutePendingTransactions();
            }
            foreach (var fragment in _added.ToList())
            {
                if (state < 0 && _parent == null)
                {
                    // the activity's end leaves its fragments findable, as on Android (where Finish is asynchronous:
                    // the code after a Finish still finds them)
                    Lower(fragment, Fragment.StateInitial);
                }
                else if (state < 0)
                {
                    Destroy(fragment, false);
                }
                else if (state > fragment.State)
                {
                    Raise(fragment);
                }
                else
                {
                    Lower(fragment, state);
                }
            }
        }

        private void Run(FragmentTransaction transaction)
        {
            foreach (var op in transaction.Ops)
            {
                switch (op.Command)
                {
                    case FragmentTransaction.Cmd.Add:
                        Add(op.Fragment, op.ContainerId, op.Tag);
                        break;
                    case FragmentTransaction.Cmd.Replace:
                        op.Removed = _added.Where(f => f.ContainerId == op.ContainerId && f != op.Fragment).ToList();
                        foreach (var old in op.Removed)
                        {
                            Destroy(old, transaction.Name != null || transaction.OnBackStack);
                        }
                        Add(op.Fragment, op.ContainerId, op.Tag);
                        break;
                    case FragmentTransaction.Cmd.Remove:
                        Destroy(op.Fragment, transaction.OnBackStack);
                        break;
                    case FragmentTransaction.Cmd.Detach:
                        op.Fragment.IsDetached = true;
                        Lower(op.Fragment, Fragment.StateCreated);
                        break;
                    case FragmentTransaction.Cmd.Attach:
                        op.Fragment.IsDetached = false;
                        Raise(op.Fragment);
                        break;
                    case FragmentTransaction.Cmd.Show:
                    case FragmentTransaction.Cmd.Hide:
                        Hide(op.Fragment, op.Command == FragmentTransaction.Cmd.Hide);
                        break;
                }
            }
            if (transaction.OnBackStack)
            {
                _backStack.Add(transaction);
                Changed();
            }
        }

        private void Pop(int count)
        {
            for (var i = 0; i < count; i++)
            {
                var transaction = _backStack[_backStack.Count - 1];
                _backStack.RemoveAt(_backStack.Count - 1);
                foreach (var op in Enumerable.Reverse(transaction.Ops))
                {
                    switch (op.Command)
                    {
                        case FragmentTransaction.Cmd.Add:
                            Destroy(op.Fragment, false);
                            break;
                        case FragmentTransaction.Cmd.Replace:
                            Destroy(op.Fragment, false);
                            foreach (var old in op.Removed)
                            {
                                Add(old, old.ContainerId, old.Tag);
                            }
                            break;
                        case FragmentTransaction.Cmd.Remove:
                            Add(op.Fragment, op.Fragment.ContainerId, op.Fragment.Tag);
                            break;
                        case FragmentTransaction.Cmd.Detach:
                            op.Fragment.IsDetached = false;
                            Raise(op.Fragment);
                            break;
                        case FragmentTransaction.Cmd.Attach:
                            op.Fragment.IsDetached = true;
                            Lower(op.Fragment, Fragment.StateCreated);
                            break;
                        case FragmentTransaction.Cmd.Show:
                        case FragmentTransaction.Cmd.Hide:
                            Hide(op.Fragment, op.Command == FragmentTransaction.Cmd.Show);
                            break;
                    }
                }
            }
            Changed();
        }

        private void Changed()
        {
            foreach (var listener in _listeners.ToList())
            {
                listener.OnBackStackChanged();
            }
            BackStackChanged?.Invoke(this, EventArgs.Empty);
        }

        private void Add(Fragment fragment, int containerId, string tag)
        {
            if (_added.Contains(fragment))
            {
                // Android throws IllegalStateException here; this stub throws Java.Lang.Exception,
                // so a catch of the Android type misses it.
                throw new Java.Lang.Exception("Fragment already added: " + fragment.GetType().Name);
            }
            fragment.FragmentManager = this;
            fragment.ParentFragment = _parent;
            fragment.Activity = _activity;
            fragment.ContainerId = containerId;
            fragment.Id = containerId;
            fragment.Tag = tag ?? fragment.Tag;
            fragment.IsRemoving = false;
            _added.Add(fragment);
            Raise(fragment);
        }

        private void Hide(Fragment fragment, bool hidden)
        {
            fragment.IsHidden = hidden;
            if (fragment.View != null)
            {
                fragment.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
            }
            // Called even when the fragment was already in that state, where Android calls it only
            // on a change.
            fragment.OnHiddenChanged(hidden);
        }

        /// <summary>Takes a fragment out: down to no view (kept for the back stack) or to the end (OnDestroy, OnDetach).</summary>
        private void Destroy(Fragment fragment, bool keepForBackStack)
        {
            fragment.IsRemoving = true;
            Lower(fragment, keepForBackStack ? Fragment.StateCreated : Fragment.StateInitial);
            _added.Remove(fragment);
        }

        private void Raise(Fragment fragment)
        {
            var target = HostState;
            if (fragment.State < Fragment.StateCreated && target >= Fragment.StateCreated)
            {
                fragment.OnAttach((Android.Content.Context)_activity);
                fragment.OnCreate(null);
                fragment.State = Fragment.StateCreated;
            }
            if (fragment.State < Fragment.StateActivityCreated && target >= Fragment.StateActivityCreated && !fragment.IsDetached)
            {
                var container = Container(fragment.ContainerId);
                var view = fragment.OnCreateView(new LayoutInflater(_activity), container, null);
                fragment.View = view;
                if (view != null)
                {
                    container?.AddView(view);
                    fragment.OnViewCreated(view, null);
                }
                fragment.OnActivityCreated(null);
                fragment.State = Fragment.StateActivityCreated;
                fragment.DispatchToChildren(Fragment.StateActivityCreated);
            }
            if (fragment.State == Fragment.StateActivityCreated && target >= Fragment.StateStarted)
            {
                fragment.OnStart();
                fragment.State = Fragment.StateStarted;
                fragment.DispatchToChildren(Fragment.StateStarted);
            }
            if (fragment.State == Fragment.StateStarted && target >= Fragment.StateResumed)
            {
                fragment.OnResume();
                fragment.State = Fragment.StateResumed;
                fragment.DispatchToChildren(Fragment.StateResumed);
            }
        }

        private void Lower(Fragment fragment, int target)
        {
            if (fragment.State == Fragment.StateResumed && target < Fragment.StateResumed)
            {
                fragment.DispatchToChildren(Fragment.StateStarted);
                fragment.OnPause();
                fragment.State = Fragment.StateStarted;
            }
            if (fragment.State == Fragment.StateStarted && target < Fragment.StateStarted)
            {
                fragment.DispatchToChildren(Fragment.StateActivityCreated);
                fragment.OnStop();
                fragment.State = Fragment.StateActivityCreated;
            }
            if (fragment.State == Fragment.StateActivityCreated && target < Fragment.StateActivityCreated)
            {
                fragment.DispatchToChildren(-1);
                fragment.OnDestroyView();
                if (fragment.View?.Parent is ViewGroup parent)
                {
                    parent.RemoveView(fragment.View);
                }
                fragment.View = null;
                fragment.State = Fragment.StateCreated;
            }
            if (fragment.State == Fragment.StateCreated && target < Fragment.StateCreated)
            {
                fragment.OnDestroy();
                fragment.OnDetach();
                fragment.State = Fragment.StateInitial;
                fragment.FragmentManager = null;
            }
        }

        private ViewGroup Container(int containerId)
        {
            if (containerId == 0)
            {
                return null;
            }
            var view = _parent != null ? _parent.View?.FindViewById(containerId) : _activity.FindViewById(containerId);
            // Android throws IllegalArgumentException with this message; this stub throws
            // Java.Lang.Exception.
            return view as ViewGroup ?? throw new Java.Lang.Exception("No view found for id 0x" + containerId.ToString("x")
                + " (" + Runtime.ResourceIdManager.GetName(containerId) + ") for fragment");
        }

        #endregion

        public interface IBackStackEntry
        {
            int Id { get; }
            string Name { get; }
        }

        public interface IOnBackStackChangedListener
        {
            void OnBackStackChanged();
        }
    }

    public class FragmentTransaction : Java.Lang.Object, FragmentManager.IBackStackEntry
    {
        private static int _nextId;
        private readonly FragmentManager _manager;
        private bool _committed;

        internal FragmentTransaction(FragmentManager manager)
        {
            _manager = manager;
        }

        internal enum Cmd
        {
            Add,
            Replace,
            Remove,
            Detach,
            Attach,
            Show,
            Hide
        }

        internal sealed class Op
        {
            public Cmd Command;
            public Fragment Fragment;
            public int ContainerId;
            public string Tag;
            public List<Fragment> Removed = new List<Fragment>();
        }

        internal List<Op> Ops { get; } = new List<Op>();
        internal bool OnBackStack { get; private set; }

        public int Id { get; private set; } = -1;
        public string Name { get; private set; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Do(Cmd.Add, fragment, containerViewId, null);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Do(Cmd.Add, fragment, containerViewId, tag);
        public FragmentTransaction Add(Fragment fragment, string tag) => Do(Cmd.Add, fragment, 0, tag);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Do(Cmd.Replace, fragment, containerViewId, null);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Do(Cmd.Replace, fragment, containerViewId, tag);
        public FragmentTransaction Remove(Fragment fragment) => Do(Cmd.Remove, fragment, fragment.ContainerId, null);
        public FragmentTransaction Detach(Fragment fragment) => Do(Cmd.Detach, fragment, fragment.ContainerId, null);
        public FragmentTransaction Attach(Fragment fragment) => Do(Cmd.Attach, fragment, fragment.ContainerId, null);
        public FragmentTransaction Show(Fragment fragment) => Do(Cmd.Show, fragment, fragment.ContainerId, null);
        public FragmentTransaction Hide(Fragment fragment) => Do(Cmd.Hide, fragment, fragment.ContainerId, null);

        public FragmentTransaction AddToBackStack(string name)
        {
            OnBackStack = true;
            Name = name;
            return this;
        }

        /// <summary>
        /// Animations, transitions and reordering are ignored: these only return the transaction,
        /// while Android applies them at the commit.
        /// </summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;
        public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;
        public FragmentTransaction SetTransition(int transit) => this;
        public FragmentTransaction SetReorderingAllowed(bool reorderingAllowed) => this;

        public int Commit()
        {
            if (_committed)
            {
                // Android throws IllegalStateException here; the stub throws Java.Lang.Exception.
                throw new Java.Lang.Exception("commit already called");
            }
            _committed = true;
            // Ids come from one counter shared by all managers and never reused; Android takes
            // them from a per-manager table that reuses freed slots.
            Id = OnBackStack ? ++_nextId : -1;
            return _manager.Commit(this);
        }

        public int CommitAllowingStateLoss() => Commit();

        public void CommitNow()
        {
            // Android's CommitNow refuses a transaction added to the back stack; this stub accepts
            // it.
            Commit();
            _manager.ExecutePendingTransactions();
        }

        public void CommitNowAllowingStateLoss() => CommitNow();

        private FragmentTransaction Do(Cmd command, Fragment fragment, int containerId, string tag)
        {
            Ops.Add(new Op { Command = command, Fragment = fragment, ContainerId = containerId, Tag = tag });
            return this;
        }
    }
}
