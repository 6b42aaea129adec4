/*
 * Extends ObservableCollection so it can be changed from worker threads while WPF bindings watch
 * it. The constructor registers one lock with WPF collection synchronization, and the overridden
 * modifiers take that same lock. OnCollectionChanged moves onto a listener's dispatcher before it
 * raises the event. A change made on a background thread therefore blocks until that dispatcher
 * thread has delivered the notification.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Threading;

namespace Lornerio.Framework {
  [Serializable()]
  public class AsyncObservableCollection<T> : ObservableCollection<T> {
    #region Constructor

    public AsyncObservableCollection() {
      AsyncObservableCollection<T>.enableCollectionSynchronization(this, _syncLock);
    }

    #endregion Constructor

    #region Public Events

    /// <summary>
    /// Field-like override: handlers subscribed through this event are kept here, and only
    /// OnCollectionChanged below invokes them.
    /// </summary>
    public override event NotifyCollectionChangedEventHandler CollectionChanged;

    #endregion Public Events

    #region Protected Methods

    // Modifiers take the lock registered with WPF, so a binding never enumerates a collection half changed.
    protected override void InsertItem(int index, T item) {
      lock (_syncLock)
        base.InsertItem(index, item);
    }

    protected override void RemoveItem(int index) {
      lock (_syncLock)
        base.RemoveItem(index);
    }

    protected override void SetItem(int index, T item) {
      lock (_syncLock)
        base.SetItem(index, item);
    }

    protected override void MoveItem(int oldIndex, int newIndex) {
      lock (_syncLock)
        base.MoveItem(oldIndex, newIndex);
    }

    protected override void ClearItems() {
      lock (_syncLock)
        base.ClearItems();
    }

    /// <summary>
    /// The dispatcher used is that of the first handler whose target is a DispatcherObject, and
    /// handlers with other targets run on that thread too. With no such handler, or when already on
    /// that thread, every handler runs directly on the caller's thread.
    /// </summary>
    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e) {
      using (BlockReentrancy()) {
        NotifyCollectionChangedEventHandler collectionChanged = CollectionChanged;
        if (collectionChanged == null)
          return;

        // Walk through all the registered listeners.
        Dispatcher dispatcher = (from NotifyCollectionChangedEventHandler nh in collectionChanged.GetInvocationList()
                                 let dpo = nh.Target as DispatcherObject
                                 where dpo != null
                                 select dpo.Dispatcher).FirstOrDefault();

        if (dispatcher != null && dispatcher.CheckAccess() == false) {
          // Invoke is synchronous, so the modifying thread waits. The call re-enters this method
          // on the dispatcher thread, where CheckAccess is true and the handlers fire.
          dispatcher.Invoke(DispatcherPriority.DataBind, (Action)(() => OnCollectionChanged(e)));
        }	else {
	        foreach (NotifyCollectionChangedEventHandler nh in collectionChanged.GetInvocationList())
		        nh.Invoke(this, e);
        }
      }
    }

    #endregion

    #region Private Static Methods

    private static void enableCollectionSynchronization(System.Collections.IEnumerable collection, object lockObject) {
      // Found by reflection. When the method is absent, nothing is registered and nothing is
      // thrown.
      MethodInfo method = typeof(BindingOperations).GetMethod("EnableCollectionSynchronization", new Type[] { typeof(System.Collections.IEnumerable), typeof(object) });
      if (method != null) {
        // It's .NET 4.5
        method.Invoke(null, new object[] { collection, lockObject });
      }
    }

    #endregion Private Static Methods

    #region Private Fields
    /// <summary>
    /// Static, so one lock object is shared by every instance of the same closed generic type.
    /// </summary>
    private static object _syncLock = new object();
    #endregion
  } // end AsyncObservableCollection
} // end Lornerio.Framework
