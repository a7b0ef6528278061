/*
 * Decides whether the current session user may use digital signatures. Licensing counts as enabled
 * only when the license value "DigitalSignatureUsersCount" parses to a non-zero number; otherwise
 * every user is treated as licensed. When it is enabled, the answer comes from the session's
 * digital signature manager. The Try and Validate methods turn a negative answer into a message or
 * an exception.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.DigitalSignature.Sign
{
    public class SignatureLicense
    {
        private IJalmeZoSession _Session;
        
        public SignatureLicense(IJalmeZoSession session)
        {
            this._Session = session;
        }

        /// <summary>
        /// True for any non-zero parsed count, including a negative one.
        /// </summary>
        public bool SignatureUsersLicenseEnabled
        {
            get { return SignatureUsersCount != 0; }
        }
        /// <summary>
        /// Check if current user is in DigitalSignatureLicensedUser group
        /// NOTICE: this property does not return value 
        /// that matches on SignatureUsersLicenseEnabled property. If no one is in licensed group
        /// for correct value we need to check this group as well.
        /// </summary>
        public bool IsUserLicensedToUseDigitalSignature
        {
            get
            {
                // The cast throws if the manager is not an IManager2; a null manager makes the
                // property return false.
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.IManager2 signManager = (Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.IManager2)this._Session.ObjectDataManager.DigitalSignatureManager;
                if (signManager == null) return false;
                return signManager.IsUserLicensedToUseDigitalSignature();
            }
        }


        /// <summary>
        /// With a count of 0, or an unparsable one, every user is licensed; with a count of 5, only
        /// users the sign manager accepts are licensed.
        /// </summary>
        public bool IsLicensedEDSCurrentUser
        {
            get 
            {
                if (!SignatureUsersLicenseEnabled)
                    return true;
                else
                    return IsUserLicensedToUseDigitalSignature; 
            }
        }

        /// <summary>
        /// Returns false with the localized message instead of throwing; errorMessage is empty on
        /// success.
        /// </summary>
        public bool TryValidateLicensedEDSCurrentUser(out string errorMessage)
        {
            errorMessage = string.Empty;
            if (!IsLicensedEDSCurrentUser)
            {
                errorMessage = Resource.YouAreNotInLicensedEDSUsers;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Throws ApplicationException carrying the same localized message that
        /// TryValidateLicensedEDSCurrentUser returns.
        /// </summary>
        public void ValidateLicensedEDSCurrentUser()
        {
            if (!IsLicensedEDSCurrentUser)
            {
                throw new ApplicationException(Resource.YouAreNotInLicensedEDSUsers);
            }
        }

        /// <summary>
        /// Return count of users that can add signature.
        /// </summary>
        public int SignatureUsersCount
        {
            get
            {
                // A missing or non-numeric license value makes the count 0, which turns licensing
                // off.
                string DigitalSignatureUsersCount = _Session.GetLicenseValue("DigitalSignatureUsersCount");
                int showDS = 0;
                if (!Int32.TryParse(DigitalSignatureUsersCount, out showDS))
                    return 0;
                return showDS;
            }
        }
        /// <summary>
        /// Return the count of assigned users to group
        /// </summary>
        public int DigitalSignatureLicensedUsersCount
        {
            // Counts all members of the licensed-users group, and returns 0 when the group manager
            // returns null.
            get 
            {
                DS.OID[] users = _Session.AccessControlManager.GroupManagment.GetAllUsers(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.Groups.DigitalSignatureLicensedUsers);
                if (users != null)
                    return users.Length;
                return 0;
            
            }
        }
    }
}
