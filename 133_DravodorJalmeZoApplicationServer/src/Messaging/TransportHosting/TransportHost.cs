/*
 * Tracks the suppliers of transport providers and lets callers visit every provider of every
 * supplier. Built-in suppliers are registered directly, and external-module suppliers are added or
 * removed as activation and deactivation events arrive. While visiting, a lost link to a supplier
 * is reported to the external modules manager and that supplier is treated as done. Dispose
 * releases the link tracker.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Remoting;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using DS;
using OID = DS.OID;
using DS.Events;
using System.Runtime.Remoting;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.TransportHosting
{
	sealed internal class TransportHost: IDisposable
	{
		public TransportHost(ISession session)
		{
			_Session = session;
			// The tracker keys suppliers by OID, compared with the OID equality comparer.
			_ComponentLinkTracker = new ComponentLinkTracker<OID, IProvidersSupplier>(Converters.OID.EqualityComparer.Instance);
		}

		public void RegisterBuiltinTransport(IProvidersSupplier transportProvidersSupplier)
		{
			// A built-in supplier has no external module OID, so it is keyed by a newly made one.
			_ComponentLinkTracker.RegisterComponent(Converters.OID.NewOID(), transportProvidersSupplier);
		}

		bool _ForEachTransportProvidersSupplier(Predicate<IProvidersSupplier> action)
		{
			return _ComponentLinkTracker.ForEachComponent
			(
				(externalModuleOID, transportProvidersSupplier) =>
				{
					// JalmeZoException and ThreadAbortException are rethrown first, so only other
					// exceptions are tested for a lost link; those that are not a lost link are
					// also rethrown.
					try
					{
						if (!action(transportProvidersSupplier))
							return false;
					}
					catch (JalmeZoException)
					{
						throw;
					}
					catch (System.Threading.ThreadAbortException)
					{
						throw;
					}
					catch (Exception exceptionFilter)
					{
						// The tracker decides whether the failure means the link is down, and the
						// report names the supplier's module OID.
						if (_ComponentLinkTracker.IsLinkDownException(exceptionFilter))
							_Session.ExternalModulesManager.ReportExternalModulePotentialConnectivityProblem(externalModuleOID);
						else
							throw;
					}

					// Reached after a successful action and after a reported link-down failure
					// alike.
					return true;
				}
			);
		}

		/// <summary>
		/// Visits each provider of each supplier in turn; a false from action ends the current
		/// supplier's loop and returns false from its callback.
		/// </summary>
		public bool ForEachTransportProvider(Predicate<IProvider> action)
		{
			return _ForEachTransportProvidersSupplier
			(
				(transportProvidersSupplier) =>
				{
					foreach (var transportProvider in transportProvidersSupplier.Providers)
						if (!action(transportProvider))
							return false;

					return true;
				}
			);
		}

		/// <summary>
		/// Gives a value to compare providers by: the object URI for a remoting transparent proxy,
		/// and the provider itself otherwise.
		/// </summary>
		internal static object GetTransportProviderIdentity(IProvider transportProvider)
		{
			if (RemotingServices.IsTransparentProxy(transportProvider))
				return RemotingServices.GetObjectUri((MarshalByRefObject)(object)transportProvider);
			else
				return transportProvider;
		}

		/// <summary>
		/// Handles events in order; only module activation and deactivation are acted on, and the
		/// failure of one event is traced as a warning and does not stop the rest.
		/// </summary>
		public void ReceiveEvents(_Event[] events)
		{
			for (var i = 0; i < events.Length; ++i)
			{
				var eventUnit = events[i];
				try
				{
					var eventType = eventUnit.Info.Discriminator;

					switch (eventType)
					{
						case EventTypeEnum.eExternalModuleActivated:
							{
								var externalModuleOID = eventUnit.Info.GetaExternalModuleActivated().ExternalModuleObjectId;

								IProvidersSupplier externalTransportProvidersSupplier;
								// If the module fails to hand over the interface or the cast
								// fails, break leaves the switch and the module is not registered.
								try
								{
									externalTransportProvidersSupplier = (IProvidersSupplier)_Session.ExternalModulesManager.GetExternalModuleInterfaceByOID(externalModuleOID, "Messaging Transports Supplier");
								}
								catch { break; }

								_ComponentLinkTracker.RegisterComponent(externalModuleOID, externalTransportProvidersSupplier);
							}
							break;
						case EventTypeEnum.eExternalModuleDeactivated:
							{
								var externalModuleOID = eventUnit.Info.GetaExternalModuleDeactivated().ExternalModuleObjectId;

								_ComponentLinkTracker.UnregisterComponent(externalModuleOID);
							}
							break;
					}
				}
				catch (Exception ex) 
				{ 
					TraceSource.Instance.TraceWarning(ex.ToString()); 
				}
			}
		}

		public void Dispose()
		{
			_ComponentLinkTracker.Dispose();
		}

		readonly ISession _Session;
		readonly ComponentLinkTracker<OID, IProvidersSupplier> _ComponentLinkTracker;
	}
}
