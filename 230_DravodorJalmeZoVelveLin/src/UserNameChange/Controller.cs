/*
 * Subscribes to modified-row events and, when a user's display name changes, copies the new name
 * onto that user's FMAIL address objects. Only events of type eUserModified are handled; every
 * other type falls through the switch. For each such event it reads the user's current display
 * name from the object data manager. It then takes the children in the address-hierarchy container
 * whose category equals the address category, and writes the name to all of them in one
 * SetProperties call.
 */
using DS;
using static Dravodor.JalmeZo.VelveLin.FMSchema.Address;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.GalviNor.Provider;
using ObjectProperty = DS.ObjectProperty;

namespace Dravodor.JalmeZo.VelveLin.UserNameChange
{
    /// <summary>Подписчик (Subscriber) на события изменения имени пользователя.<para/>
    /// Подписывается только на поднятые события на сервере (Только поднятые события могли привести к изменению данных).</summary>
    internal sealed class Controller : EventControllerBaseNoSubscribe
    {
        private IAccountManager _AccountManager;

        #region ctor&init

        /// <summary>Подписчик (Subscriber) на события изменения имени пользователя.</summary>
        internal Controller(ISession session)
            : base(session, "UserNameChange.Controller", TraceSources.Main.Instance)
        {
            _AccountManager = new AccountManager();
        }

        #endregion

        protected override void _OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
        {
            // objectOIDs and events are parallel arrays; events[i] describes objectOIDs[i].
            for (int i = 0; i < objectOIDs.Length; i++)
            {
                DS.Events.EventTypeEnum eventType = events[i].Info.Discriminator;
                switch (eventType)
                {
                    case DS.Events.EventTypeEnum.eUserModified:
                        DS.Events.UserModified userModifiedEvent = events[i].Info.GetaUserModified();
                        TPropertyTag[] affectedProperties = userModifiedEvent.AffectedProperties;
                        // Each DisplayName tag in the affected list causes one read-and-write
                        // pass. A list that names DisplayName twice therefore writes the same name
                        // twice.
                        foreach (TPropertyTag tpropTag in affectedProperties)
                        {
                            if (tpropTag.IsEquals(PropertyTags.DisplayName))
                            {
                                // The name is read back from storage instead of being taken from
                                // the event, so the value written is the one stored when this
                                // runs.
                                string name = _Session.ObjectDataManager.GetObjectDisplayName(objectOIDs[i]);
                                // Restricts the children to objects whose category OID equals the
                                // address category exactly; inherited categories do not match this
                                // restriction.
                                PropertyRestrictionHelper propertyRestriction = new PropertyRestrictionHelper(
                                    PropertyTags.ObjectCategoryOID,
                                    Category.OID,
                                    relopEQ.ConstVal);
                                TableRestrictionHelper tableRestriction = new TableRestrictionHelper(
                                    resProperty.ConstVal,
                                    propertyRestriction);
                                OID[] addrFMs = _Session.ObjectDataManager.GetChildren(
                                    new[] { objectOIDs[i] },
                                    new[] { ObjectWithAddresses.AddressHierarchyTag },
                                    tableRestriction);

                                // A user with no matching address objects gets no write.
                                if (addrFMs != null && addrFMs.Length > 0)
                                {
                                    _Session.ObjectDataManager.SetProperties(addrFMs, new[] { ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(name, PropertyTags.DisplayName) });
                                }
                            }
                        }
                        break;
                }
            }
        }
    }
}
