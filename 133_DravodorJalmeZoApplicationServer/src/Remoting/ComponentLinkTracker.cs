/*
 * Keeps a map from keys to components, guarded by a lock on the instance. Components that are
 * MarshalByRefObject are registered with a ClientSponsor, which renews their remoting leases while
 * they are tracked. Registering a new component under an existing key replaces the old one and
 * withdraws the old one's sponsorship. ForEachComponent runs a callback over a snapshot of the
 * map. When a callback fails with a remoting or CORBA system exception, the link is treated as
 * down and that entry is dropped. Clear empties the map and closes the sponsor; Dispose only
 * closes the sponsor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Messaging;
using omg.org.CORBA;


namespace Dravodor.JalmeZo.ApplicationServer.Remoting
{
	///<summary>
	///Provides functionality to track users component links.
	///</summary>
	internal class ComponentLinkTracker<TComponentKey, TComponent> 
		: IDisposable
	{
		/// <summary>
		/// May be null, in which case the dictionaries fall back to the default equality comparer
		/// for the key type.
		/// </summary>
		private IEqualityComparer<TComponentKey> _ComponentKeyEqualityComparer;
		private ClientSponsor _ClientSponsor;
		private Dictionary<TComponentKey, TComponent> _Components;

    public ComponentLinkTracker(IEqualityComparer<TComponentKey> componentKeyEqualityComparer)
		{
			_ComponentKeyEqualityComparer = componentKeyEqualityComparer;
			// The virtual factory runs from the constructor, so an override executes before any
			// derived constructor body has run.
			_InitializeClientSponsor();
			_Components = new Dictionary<TComponentKey, TComponent>(_ComponentKeyEqualityComparer);
		}

    public ComponentLinkTracker()
      : this(null)
		{}

		/// <summary>
		/// An override that returns null turns off lease sponsorship; every register and unregister
		/// step then returns early.
		/// </summary>
		protected virtual ClientSponsor InitializeClientSponsor()
		{
			return new ClientSponsor();
		}

		private void _RegisterAtClientSponsor(TComponent component)
		{
			if (_ClientSponsor == null)
				return;
			if (!(component is MarshalByRefObject))
				return;
			// The cast goes through object because an unconstrained type parameter cannot be cast
			// directly to a class type.
			_ClientSponsor.Register((MarshalByRefObject)(object)component);
		}

		private void _UnregisterAtClientSponsor(TComponent component)
		{
			if (_ClientSponsor == null)
				return;
			if (!(component is MarshalByRefObject))
				return;
			try
			{
				// Failures from Unregister are swallowed so that dropping a component never throws
				// out of the map updates.
				_ClientSponsor.Unregister((MarshalByRefObject)(object)component);
			}
			catch
			{}
		}

		private void _InitializeClientSponsor()
		{
			_ClientSponsor = this.InitializeClientSponsor();
		}

		private void _ClearClientSponsor()
		{
			if (_ClientSponsor == null)
				return;
			try
			{
				_ClientSponsor.Close();
			}
			catch
			{
				// If Close throws, a fresh sponsor replaces the old one, so later registrations
				// still have a sponsor.
				_InitializeClientSponsor();
			}
		}

		/// <summary>
		///Registers the user specified component which is used to make a specified connection.
		/// </summary>
		public void RegisterComponent(TComponentKey componentKey, TComponent component)
		{
			// Sponsorship starts before the map is updated and outside the lock.
			this._RegisterAtClientSponsor(component);
			TComponent oldComponent;
			bool componentWasRegistered;
			lock (this)
			{
				componentWasRegistered = _Components.TryGetValue(componentKey, out oldComponent);
				_Components[componentKey] = component;
			}
			// Only a different instance is unregistered; re-registering the same object under its
			// key keeps its sponsorship. For example, key A with x and then A with x unregisters
			// nothing, while A with y afterwards unregisters x.
			if (componentWasRegistered && !ReferenceEquals(oldComponent, component))
				_UnregisterAtClientSponsor(oldComponent);
		}

		/// <summary>
		///Unregisters previously registered user component.
		/// </summary>
		public void UnregisterComponent(TComponentKey componentKey)
		{
			TComponent componentToUnregister;
			bool hasRegisteredComponent;
			// The lookup and the removal take the lock together, so another thread cannot change
			// the entry in between.
			lock (this)
			{
        hasRegisteredComponent = _Components.TryGetValue(componentKey, out componentToUnregister);
				if (hasRegisteredComponent)
					_Components.Remove(componentKey);
			}
			if (hasRegisteredComponent)
			{
				// Sponsorship is withdrawn outside the lock, after the entry is already gone.
				_UnregisterAtClientSponsor(componentToUnregister);;
			}
		}

		/// <summary>
		///Gets collection of registered user components.
		/// </summary>
		private IDictionary<TComponentKey, TComponent> Components
		{
			// A synchronized instance getter locks on this, the same monitor the lock statements
			// use. The copy is therefore consistent, and callbacks can register or unregister
			// while iteration continues over the copy.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			get
			{
				return new Dictionary<TComponentKey, TComponent>(_Components, _ComponentKeyEqualityComparer);
			}
		}

		public delegate bool ComponentAction(TComponentKey componentKey, TComponent component);

		public void ForEachComponent(Predicate<TComponent> action)
		{
			// A false return from the predicate stops iteration; the overall result is discarded.
			ForEachComponent((componentKey, component) => action(component));
		}

		/// <summary>
		/// Returns false only when the action returned false. It returns true when every item was
		/// visited, or when a thread interrupt ended the loop early.
		/// </summary>
		public bool ForEachComponent(ComponentAction action)
		{
			foreach (KeyValuePair<TComponentKey, TComponent> item in this.Components)
			{
				try
				{
					if (!action(item.Key, item.Value))
						return false;
				}
				catch (System.Threading.ThreadAbortException)
				{
					throw;
				}
				catch (System.Threading.ThreadInterruptedException)
				{
					// A thread interrupt ends the loop, and the method still returns true.
					break;
				}
				catch (Exception e)
				{
					// A link-down failure removes only that key and moves on to the next item; any
					// other exception stops iteration and propagates to the caller.
					if (this.IsLinkDownException(e))
						UnregisterComponent(item.Key);
					else
						throw;
				}
			}
			return true;
		}

		public bool IsLinkDownException(Exception e)
		{
			return e is RemotingException || e is AbstractCORBASystemException;
		}

		public void Dispose()
		{
			if (_ClientSponsor != null)
			{
				try
				{
					_ClientSponsor.Close();
				}
				catch
				{}
				// After Dispose, new components are no longer sponsored, but the map itself is
				// left intact.
				_ClientSponsor = null;
			}
		}

		public void Clear()
		{
			lock (this)
				_Components.Clear();
			_ClearClientSponsor();
		}
	}
}
