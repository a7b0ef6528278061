/*
 * Watches events on an internal administrative session and tells the settings loader when the
 * WorkablingMonitoring object has one of its settings properties modified. Each event batch goes
 * to EventTranslator with this object as the notifier. Of the notifier methods, only
 * OnRowsModified acts: it checks each modified object against the WorkablingMonitoring OID and its
 * modified tags against a set built from SettingsTags.SETTINGS_TAGS. Dispose removes the
 * subscriber before the session is released.
 */
using System;
using DS.Events;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring.Schema;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.TemplateLibrary;
using System.Collections.Generic;
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring
{
	class Controller : IEventSubscriber, IObjectContainerNotifierEx, IDisposable
	{
        Dravodor.JalmeZo.ApplicationServer.ISession _Session;
        /// <summary>
        /// Used as a set: only the keys matter and every value is null. Lookups use the
        /// property-tag equality comparer.
        /// </summary>
        private readonly Dictionary<TPropertyTag, object> _SettingsTags = new Dictionary<TPropertyTag, object>(Converters.PropertyTag.EqualityComparer.Instance);
        private ISettingsLoader _SettingsLoader;

		public Controller(ISessionFactory sessionFactory, ISettingsLoader settingsLoader)
		{
            // The session is created here and released in Dispose.
            _Session = sessionFactory.CreateInternalAdministrativeSession();
            _Session.EventsManagerSimple.AddSubscriber(this);
            _SettingsLoader = settingsLoader ?? throw new ArgumentNullException("settingsLoader");
            this._InitializeSettingsTags();
        }

        private void _InitializeSettingsTags()
        {
            foreach (var tag in SettingsTags.SETTINGS_TAGS)
            {
                _SettingsTags[tag] = null;
            }
        }


		public void Dispose()
		{
            // The subscriber is removed while the session still exists, before the session is
            // released.
            if(_Session != null)
            {
                _Session.EventsManagerSimple.RemoveSubscriber(this);
            }
            Disposable.TryDisposeAndClear(ref _Session);
        
        }

		#region IEventSubscriber Members
		/// <summary>
		/// Exceptions from translation are traced with Resource.EventHandlingError and are not
		/// passed back to the events manager.
		/// </summary>
		public void OnEvent(_Event[] events)
		{
			try
			{
				EventTranslator.Translate(events, this);
			}
			catch (Exception exception)
			{
				Events.TraceSource.Instance.TraceError(Resource.EventHandlingError, exception.ToString());
			}
		}

        #endregion

        #region IObjectContainerNotifier Members

        /// <summary>
        /// Added rows do not affect the settings, so nothing is done.
        /// </summary>
        public void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, _Event[] events)
        {
         
        }

        /// <summary>
        /// Deleted rows are ignored as well.
        /// </summary>
        public void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, _Event[] events)
        {
         
        }

        /// <summary>
        /// modifiedTags is read in parallel with objectOIDs: entry i lists the tags changed on
        /// object i.
        /// </summary>
        public void OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
        {
            if (objectOIDs == null)
            {
                return;
            }
            bool do_settings_change = false;
            for (int i = 0; i < objectOIDs.Length; ++i)
            {

                if (objectOIDs[i].IsEquals(Schema.WorkablingMonitoring.Objects.WorkablingMonitoringOID))
                {
                    foreach (var tag in modifiedTags[i])
                    {
                        if (_SettingsTags.ContainsKey(tag))
                        {
                            do_settings_change = true;
                            break;
                        }
                    }
                    // The first matching tag ends both loops, so SettingsChanged is called at most
                    // once per call even when several tags or objects match.
                    if (do_settings_change)
                    {
                        break;
                    }
                }
            }

            if (do_settings_change)
            {
                _SettingsLoader.SettingsChanged();
            }
        }

        #endregion


    }
}
