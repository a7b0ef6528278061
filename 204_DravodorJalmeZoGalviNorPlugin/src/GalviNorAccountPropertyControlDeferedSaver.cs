/*
 * Defers mailbox and address changes for an object until that object has been saved. The
 * constructor stores the box name, address, prefix flag and old and new e-mail. It then subscribes
 * either to the holder's AfterSave and Disposing events or, when an acting-actors deferred saver
 * is given, to that saver's OnSaveCompleted event. Both paths end in _UpdateMailBox, which chooses
 * one of three actions: delete the FMAIL addresses and their accounts, change only an address
 * prefix, or assign the box to each target OID and update its e-mail address. Account work goes
 * through the given IAccountManager2, and object data goes through the holder's session
 * ObjectDataManager.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.FUIS;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.Controls;
using Dravodor.GalviNor.Provider;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.VelveLin.Address.Converters;
using Dravodor.JalmeZo.VelveLin.FMSchema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.VelveLin;
using String = System.String;

namespace Dravodor.JalmeZo.GalviNor.Plugin
{
	public class GalviNorAccountPropertyControlDeferedSaver
	{
        /// <summary>
        /// No work is done here beyond storing values and wiring events; every mailbox change waits
        /// for a save notification.
        /// </summary>
        public GalviNorAccountPropertyControlDeferedSaver(
            Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder holder, 
            IActingActorsDeferredSaver actingActorsDeferredSaver, 
            VelveLin.IAccountManager2 accountManager2, 
            string boxName, 
            string address, 
            bool createPrefix,
            string oldEmail,
            string newEmail)
		{
			_Holder = holder;
            _BoxName = boxName;
            _Address = address;
			_CreatePrefix = createPrefix;
            _AccountManager2 = accountManager2;
            _OldEmail = oldEmail;
            _NewEmail = newEmail;

            // The two subscriptions are exclusive. With a deferred saver, the holder's events are
            // never hooked, so the update runs only when that saver reports completion.
            if (actingActorsDeferredSaver == null)
            {
                _Holder.AfterSave += new AfterSaveObjectHolderEventHandler(holder_AfterSave);
                _Holder.Disposing += new EventHandler(holder_Disposing);
            }
            else
            {
                actingActorsDeferredSaver.OnSaveCompleted += new ActingActorsDeferredSaverEventHandler(actingActorsDeferredSaver_OnSaveCompleted);
            }
		}

        /// <summary>
        /// Passes the newly linked user's OID and then the holder's Id, so the same box settings
        /// are applied to both objects.
        /// </summary>
        void actingActorsDeferredSaver_OnSaveCompleted(object sender, ActingActorsDeferredSaverEventArgs e)
        {
            _UpdateMailBox(e.NewLinkedUserOID, _Holder.Id);
        }

		/// <summary>
		/// Unhooks both handlers so the holder no longer references this instance. Removing a
		/// freshly created delegate works because delegates compare equal by target and method.
		/// </summary>
		void holder_Disposing(object sender, EventArgs e)
		{
			_Holder.AfterSave -= new AfterSaveObjectHolderEventHandler(holder_AfterSave);
            _Holder.Disposing -= new EventHandler(holder_Disposing);
		}

		void holder_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
		{
			// A local save or a failed save returns early and leaves the handler attached, so the
			// next successful server save still triggers the update.
			if (!e.SavingToServer || !e.Succeeded)
			{
				return;
			}

            // Detaching before the update makes this a one-shot action; later saves of the same
            // holder do not repeat it.
            _Holder.AfterSave -= new AfterSaveObjectHolderEventHandler(holder_AfterSave);

            _UpdateMailBox(_Holder.Id);

            //if its a linked employee also update FM
            if (_Holder.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID) &&
                _Holder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.LinkedEmployee.Tag].Exists)
            {
                // This is a second, separate call, so the whole case selection in _UpdateMailBox
                // runs again for the linked employee's OID.
                _UpdateMailBox(_Holder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.LinkedEmployee.Tag].OID);
            }
        }

        /// <summary>
        /// The case is chosen from the stored fields. If box name and address are both empty and
        /// OIDs are given, addresses are deleted. If only the box name is empty, only the prefix
        /// changes, and that change always uses the holder's Id rather than the passed OIDs.
        /// Otherwise each OID gets the box, for example box "info" applied to both OIDs passed from
        /// the save-completed handler.
        /// </summary>
        private void _UpdateMailBox(params DS.OID[] objectsToUpdateBoxs)
        {
            // If both strings are empty but no OIDs were passed, this falls through to the prefix
            // branch below with an empty address.
            if (string.IsNullOrEmpty(_BoxName) && string.IsNullOrEmpty(_Address) && objectsToUpdateBoxs != null && objectsToUpdateBoxs.Length > 0)
            {
                _DeleteAddress(objectsToUpdateBoxs);
                return;
            }

            if (string.IsNullOrEmpty(_BoxName))
            {
                _AccountManager2.ChangeAddressPrefix(string.Empty, _Address, _Holder.Id);
                return;
            }

            // The prefix is whatever AddressSubLastLevel derives from _Address. It is registered
            // once, before any box is used.
            if (_CreatePrefix)
            {
                _AccountManager2.ChangeAddressPrefix(string.Empty, GalviNorAddressBuilder.AddressSubLastLevel(_Address), _Holder.Id);
            }

            // A null array stops here, after any prefix change.
            if (objectsToUpdateBoxs == null)
                return;

            for (int i = 0; i < objectsToUpdateBoxs.Length; i++)
            {
                DS.OID createdBoxOID = _AccountManager2.UseBox(objectsToUpdateBoxs[i], _BoxName, _Address, true);

                // The default address is always written to the holder, whichever target OID the
                // box was created for. It is written only when the property holder exists and has
                // no value.
                IObjectPropertyHolder theDefaultAddressPropertyHolder = _Holder[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAddresses.DefaultAddressTag];
                if (theDefaultAddressPropertyHolder != null && !theDefaultAddressPropertyHolder.Exists)
                {
                    DS.ObjectProperty theDefaultAddressProperty = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(createdBoxOID, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAddresses.DefaultAddressTag);
                    _Holder.Session.ObjectDataManager.SetProperties(_Holder.Id, theDefaultAddressProperty);
                }

                // If both e-mails are non-empty and differ, the address is renamed. If exactly one
                // is empty, for example old "" and new "a@b", UseBoxEmailAddress is called with
                // the new value. Equal values skip both calls.
                if (_OldEmail != _NewEmail)
                {
                    if (!string.IsNullOrEmpty(_OldEmail) && !string.IsNullOrEmpty(_NewEmail))
                    {
                        _AccountManager2.RenameEmailAddress(objectsToUpdateBoxs[i], _BoxName, _OldEmail, _NewEmail);
                    }
                    else
                    {
                        _AccountManager2.UseBoxEmailAddress(objectsToUpdateBoxs[i], _BoxName, _Address, _NewEmail);
                    }
                }
            }
        }

        /// <summary>
        /// Finds child addresses reached through AddressHierarchyTag whose PR_ADDR_TYPE fully
        /// matches "FMAIL". It deletes those address objects and then deletes the account named by
        /// each one's box name.
        /// </summary>
        private void _DeleteAddress(DS.OID[] objectOIDs)
        {
            DS.OID[] foundAddresses = _Holder.Session.ObjectDataManager.GetChildren(
                objectOIDs,
                new DS.TPropertyTag[] { ObjectWithAddresses.AddressHierarchyTag },
                new TableRestrictionHelper(
                        DS.resAND.ConstVal,
                        new ContentRestrictionHelper(
                            Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_ADDR_TYPE,
                            "FMAIL",
                            DS.flFullString.ConstVal)
                   ).GetTableRestriction(),
                true,
                true);


            if (foundAddresses == null || foundAddresses.Length < 1)
            {
                return;
            }

            // Box names are read before DeleteObjects because they can no longer be read from the
            // deleted addresses afterwards.
            var foundBoxNamesOfAddresses = _Holder.Session.ObjectDataManager.GetProperties(foundAddresses, Dravodor.JalmeZo.VelveLin.FMSchema.Address.Attributes.BoxName.Tag);

            _Holder.Session.ObjectDataManager.DeleteObjects(foundAddresses);

            //delete boxes too
            for (int iBox = 0; iBox < foundBoxNamesOfAddresses.Length; iBox++)
            {
                // An entry is used only if it is non-null and its first property has the BoxName
                // tag's type; any other entry is skipped.
                if (foundBoxNamesOfAddresses[iBox] != null && foundBoxNamesOfAddresses[iBox][0].PropertyTag.Type == Dravodor.JalmeZo.VelveLin.FMSchema.Address.Attributes.BoxName.Tag.Type)
                {
                    string boxNamesToDelete = foundBoxNamesOfAddresses[iBox][0].Value.GetstrVal();
                    try
                    {
                        // The comparison ignores case, so "SysOp" is also kept.
                        if (String.Equals(boxNamesToDelete, "sysop", StringComparison.InvariantCultureIgnoreCase))
                        {
                            continue; // do not delete the sysop
                        }
                        // Only a -7 result gets one retry; every other return value is ignored.
                        if (_AccountManager2.AccountManager.DeleteAccount(boxNamesToDelete) == -7)
                        {
                            // sometimes GalviNor grabs the dir when deleting account
                            _AccountManager2.AccountManager.DeleteAccount(boxNamesToDelete);
                        }
                    }
                    catch
                    {
                        // do not bother - folder already removed
                    }
                }
            }
        }//_DeleteAddress

		private bool _CreatePrefix;
		private IObjectHolder _Holder;
        private VelveLin.IAccountManager2 _AccountManager2;
        private string _BoxName;
		private string _Address;
        private string _OldEmail;
        private string _NewEmail;
    }
}
