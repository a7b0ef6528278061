/*
 * SetReadFlag claims each passed id in _OperationInProgress under its lock, skipping ids another
 * call is already handling, then reads four properties per object in one GetProperties call. From
 * these it builds two batches: inbound messages owned by the acting user that asked for a read
 * receipt and are being marked read for the first time, and objects whose read state actually
 * changes. For the first batch the settings factory decides whether _Msg sends receipts, and the
 * receipt request is cleared either way. The second batch gets the new read flag. A finally block
 * releases the claimed ids, and GetOperationsInProgress reports the ids still claimed.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
    /// <summary>
    /// The class used to set the read flag of the user
    /// The class sets the read flag and if it's a user_inbox then the class sends reading report also
    /// </summary>
    internal class SetReadFlagManager
    {
        private IObjectDataManager _Obj;
        private ObjectDataManagment.Categories.IManager _Cat;
        private IManager _Msg;
        private DS.OID _UserID;
        private ISendReadReportSettingsFactory _SettingsFactory;
        /// <summary>
        /// Maps each id a running SetReadFlag call has claimed to the read state it is applying. It
        /// is keyed with the OID equality comparer and also serves as the lock object for every
        /// access.
        /// </summary>
        readonly Dictionary<DS.OID, bool> _OperationInProgress = new Dictionary<DS.OID, bool>(Converters.OID.EqualityComparer.Instance);

        /// <summary>
        /// The constructor of the class
        /// </summary>
        /// <param name="obj">object manager pointer</param>
        /// <param name="msg">message manager pointer</param>
        /// <exception cref="System.ArgumentNullException">when any of the parameter pointers were null</exception>
        public SetReadFlagManager(IObjectDataManager obj, IManager msg, ISendReadReportSettingsFactory settingsFactory, DS.OID actAsUserID)
        {
            // obj is checked before CategoriesManager is read from it, so a null obj raises
            // ArgumentNullException instead of a NullReferenceException; actAsUserID is stored
            // without any check.
            _Obj = obj ?? throw new ArgumentNullException("obj");
            _Cat = _Obj.CategoriesManager;
            _UserID = actAsUserID;
            _SettingsFactory = settingsFactory ?? throw new System.ArgumentNullException(nameof(settingsFactory));

            _Msg = msg ?? throw new ArgumentNullException("msg");
        }

        /// <summary>
        /// Sets the read flag of the objects identified by the passed OIDs
        /// </summary>
        /// <param name="ids">OID's of the objects read flag shall be set</param>
        public void SetReadFlag(DS.OID[] ids, bool isReaded)
        {
            if (ids == null || ids.Length == 0)
            {
                return;
            }

            int i = ids.Length;

            lock (_OperationInProgress)
            {
                // Always true here, because null and empty arrays already returned above.
                if (ids != null)
                {
                    List<DS.OID> idList = new List<DS.OID>(i);
                    for (int index = 0; index < i; index++)
                    {
                        DS.OID id = ids[index];
                        // An id already present is skipped, whether another call holds it or it is
                        // a duplicate earlier in this same array; for ids {A, B, A} with nothing
                        // in progress, idList becomes {A, B}.
                        if (!_OperationInProgress.ContainsKey(id))
                        {
                            idList.Add(id);
                            _OperationInProgress[id] = isReaded;
                        }
                    }
                    if (idList.Count == 0)
                    {
                        // Returning before the try means the finally never runs, so entries owned
                        // by other calls are not removed.
                        return;
                    }
                    // ids is replaced by the claimed subset so that the GetProperties result
                    // indexes line up with it and the finally removes only ids this call added.
                    ids = idList.ToArray();
                }
            }

            try
            {
                // get the object data of the passed objects
                DS.ObjectProperty[][] all = _Obj.GetProperties(
                    ids,
                    new DS.TPropertyTag[]
                    {
                        ObjectDataManagment.Schema.PropertyTags.ObjectReaded,
                        ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
                        Message.PR_READ_RECEIPT_REQUESTED,
                        ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID
                    }
                );

                // readablesIDs and props are parallel lists passed together to SetProperties, one
                // property array per message.
                List<DS.OID> readablesIDs = new List<DS.OID>();
                List<DS.ObjectProperty[]> props = new List<DS.ObjectProperty[]>(i);

                DS.ObjectProperty p1 =
                   new DS.ObjectProperty
                   {
                       PropertyTag = Message.PR_READ_RECEIPT_REQUESTED
                   };

                // p1 clears the receipt request and p2 sets the original-request flag to true; the
                // same two instances are shared by every entry in props.
                p1.Value.SetbVal(false);

                DS.ObjectProperty p2 =
                   new DS.ObjectProperty
                   {
                       PropertyTag = Message.PR_READ_RECEIPT_REQUESTED_ORIGINAL
                   };

                p2.Value.SetbVal(true);

                List<DS.OID> otherRead = new List<DS.OID>(i);
                List<DS.ObjectProperty[]> otherPropsRead = new List<DS.ObjectProperty[]>(i);
                DS.ObjectProperty oop =
                   new DS.ObjectProperty
                   {
                       PropertyTag = ObjectDataManagment.Schema.PropertyTags.ObjectReaded
                   };

                // A single oop instance carrying the requested read state is reused for every
                // object in otherPropsRead.
                oop.Value.SetbVal(isReaded);
                for (int e = 0; e < ids.Length; e++)
                {
                    // A null row means no properties came back for that object, so it is neither
                    // reported nor updated.
                    if (all[e] != null)
                    {
                        DS.OID owner = Converters.OID.Unspecified;
                        // Row positions follow the tag array order: 0 read flag, 1 category, 2
                        // receipt requested, 3 owner. If slot 3 does not carry the owner tag,
                        // owner stays Unspecified and the owner test below fails.
                        if (all[e][3].PropertyTag.IsEquals(ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID))
                        {
                            owner = all[e][3].Value.GetoidVal();
                        }

                        // A read-flag value that is not boolean counts as unread.
                        bool isRead = all[e][0].Value.Discriminator == DS.ptBoolean.ConstVal && all[e][0].Value.GetbVal();
                        // All six conditions must hold: the message requested a receipt, has an
                        // OID category, was unread, is now being marked read, and is owned by the
                        // acting user. Marking a message unread never triggers a receipt.
                        if (all[e][2].Value.Discriminator == DS.ptBoolean.ConstVal &&
                            all[e][1].Value.Discriminator == DS.ptOID.ConstVal &&
                            all[e][2].Value.GetbVal() &&
                            !isRead &&
                            isReaded &&
                            owner.IsEquals(_UserID))
                        {
                            DS.OID cat = all[e][1].Value.GetoidVal();
                            // Only categories equal to, or inheriting from, the inbound message
                            // category qualify.
                            if (_Cat.IsOrInheritedFrom(cat, InboundMessage.CategoryOID))
                            {
                                readablesIDs.Add(ids[e]);
                                props.Add(new[] { p1, p2 });
                            }
                        }

                        // Only real changes are written; an object already read that is marked
                        // read again is left out of otherRead.
                        if (isRead != isReaded)
                        {
                            otherRead.Add(ids[e]);
                            otherPropsRead.Add(new[] { oop });
                        }
                    }
                }

                if (readablesIDs.Count > 0)
                {
                    // With no settings, or null settings, the default is AlwaysSendResponse, so receipts are
                    // sent.
                    SendReadNonReadReports flagToUse = SendReadNonReadReports.AlwaysSendResponse;
                    bool doNotSendReadReport = false;
                    if (_SettingsFactory != null)
                    {
                        ISendReadReportSettings settings = _SettingsFactory.GetSettings();
                        if (settings != null)
                        {
                            flagToUse = settings.GetUserSendReadNonReadReports(_UserID);
                            doNotSendReadReport = settings.GlobalDoNotSendReadReport;
                        }
                    }
                    // A user setting other than UseServerSettings overrides the global flag. Any value
                    // other than AlwaysSendResponse suppresses the receipt.
                    if (flagToUse != SendReadNonReadReports.UseServerSettings)
                    {
                        // Example: a user setting that is neither UseServerSettings nor
                        // AlwaysSendResponse sends nothing, yet the receipt request is still
                        // cleared at the SetProperties call below.
                        if (flagToUse == SendReadNonReadReports.AlwaysSendResponse)
                        {
                            _Msg.SendReadReports(readablesIDs.ToArray(), true);
                        }
                    }
                    else
                    {
                        // the user has no own setting, so the global setting decides
                        if (!doNotSendReadReport)
                        {
                            // With no settings at all, flagToUse stays AlwaysSendResponse, so this
                            // branch is reached only when a settings object returned
                            // UseServerSettings.
                            _Msg.SendReadReports(readablesIDs.ToArray(), true);
                        }
                    }

                    // Clearing the request even when no receipt was sent stops later reads from
                    // matching the receipt conditions again.
                    _Obj.SetProperties(
                        readablesIDs.ToArray(),
                        props.ToArray()
                    );
                }

                if (otherRead.Count != 0)
                {
                    _Obj.SetProperties(otherRead.ToArray(), otherPropsRead.ToArray());
                }
            }
            finally
            {
                // If GetProperties or SetProperties throws, the claimed ids are still released
                // here, so later calls can process them.
                lock (_OperationInProgress)
                {
                    // remove from the operations in progress
                    if (ids != null)
                    {
                        for (int index = 0; index < ids.Length; index++)
                        {
                            _OperationInProgress.Remove(ids[index]);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Reads the keys under the same lock that SetReadFlag uses, giving the ids of calls still
        /// running.
        /// </summary>
        internal DS.OID[] GetOperationsInProgress()
        {
            lock (_OperationInProgress)
            {
                return _OperationInProgress.GetKeyArray<DS.OID, bool>();
            }
        }
    }
}
