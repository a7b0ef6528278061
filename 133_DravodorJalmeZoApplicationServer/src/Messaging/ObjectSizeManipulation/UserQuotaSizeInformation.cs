/*
 * Holds a user's private folder OID together with a size limit and the current summary size, and
 * reports whether the summary size has reached that limit.
 */
#region Using


using System;
using System.Runtime;
using System.Runtime.CompilerServices;

using Converter = Dravodor.JalmeZo.ApplicationServer.Converters;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OVMProperties = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Folders = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Utils = Dravodor.JalmeZo.ApplicationServer.Utilities;

using Dravodor.DualServiceModel;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Implementation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using AccessControl = Dravodor.JalmeZo.ApplicationServer.AccessControl;
using XInterface = Dravodor.JalmeZo.ApplicationServer.Implementation.XInterface;
using Dravodor.InternetMail;
#endregion




namespace Dravodor.JalmeZo.ApplicationServer.Messaging.ObjectSizeManipulation
{
    /// <summary>
    /// Contains information about user object size
    /// </summary>
    internal class UserQuotaSizeInformation
    {        
        #region Constructors

        /// <summary>
        /// No checks are made here, so negative or zero limits and sizes are stored as given.
        /// </summary>
        public UserQuotaSizeInformation(DS.OID privateFolderOID, long sizeLimit, long summarySize)
        {
            _PrivateFolderOID = privateFolderOID;
            _SizeLimit = sizeLimit;
            this.SummarySize = summarySize;            
        }

        #endregion

        #region Private members

        private DS.OID _PrivateFolderOID;

        private long _SizeLimit;
        #endregion

        #region Properties

        /// <summary>
        /// Returns user PrivateFolder identifier
        /// </summary>
        public DS.OID PrivateFolderOID
        {
            get { return _PrivateFolderOID; }
        }

        /// <summary>
        /// Returns user quota
        /// </summary>
        public long SizeLimit
        {
            get { return _SizeLimit; }
            // Only code in this assembly may change the limit, while SummarySize below can be set
            // by any caller.
            internal set { _SizeLimit = value; }
        }

        /// <summary>
        /// Returns current user size
        /// </summary>
        public long SummarySize
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if current user size is more or equal to the quota
        /// </summary>
        public bool Exceeded
        {
            get
            {
                // Reaching the limit counts as exceeded. For example, a limit of 100 and a size of
                // 100 gives true, and a limit of 0 gives true for any non-negative size.
                return this.SummarySize >= this.SizeLimit;
            }
        }

        #endregion
    }
}
