/*
 * Provides each user's read-report preference, parsed from the user's settings text and cached,
 * plus a global flag read from the mail library object. GetUserSendReadNonReadReports fills the
 * cache on the first request for a user. RemoveUserFromCache evicts an entry so the next request
 * rereads it, and Reload refreshes only the global flag. All three take the same lock, and Dispose
 * clears the cache.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text.RegularExpressions;
    using DS;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.TemplateLibrary;

    using BinaryStreamAccessMode = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode;
    using ACL = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL;
    using AccessControlSchema = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;

    /// <summary>
    /// Class for read setting from the UserSettings and from Mail library
    /// </summary>
    internal class SendReadReportSettings : Disposable, ISendReadReportSettings
    {
        private IObjectDataManager _Obj;
        private readonly object _LockObject = new object();
        /// <summary>
        /// Keys use the supplied OID comparer instead of default equality. A default value is
        /// cached too, so a user without the setting is not reread until removed.
        /// </summary>
        private readonly Dictionary<DS.OID, SendReadNonReadReports> _UserSendReadNonReadReports = new Dictionary<DS.OID, SendReadNonReadReports>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

        public SendReadReportSettings(IObjectDataManager obj)
        {
            this._Obj = obj ?? throw new ArgumentNullException("obj");
        }

        /// <summary>
        /// Written by Reload under the lock, but the public getter and setter take no lock.
        /// </summary>
        public bool GlobalDoNotSendReadReport { get; set; }

        public void RemoveUserFromCache(DS.OID userOID)
        {
            lock (this._LockObject)
            {
                this._UserSendReadNonReadReports.Remove(userOID);
            }
        }

        public void Reload()
        {
            lock (this._LockObject)
            {
                // Reset first, so a missing or mismatched property leaves the flag false.
                this.GlobalDoNotSendReadReport = false;

                DS.ObjectProperty[] globalDoNotSendReadReport = this._Obj.GetProperties(MailLibrary.LibraryMailID, new DS.TPropertyTag[] { Schema.MailLibrary.Attributes.DoNotSendReadReport.Tag });
                // A returned property with another tag, such as an error value, is ignored.
                if (globalDoNotSendReadReport != null && globalDoNotSendReadReport[0].PropertyTag.IsEquals(MailLibrary.Attributes.DoNotSendReadReport.Tag))
                {
                    this.GlobalDoNotSendReadReport = globalDoNotSendReadReport[0].Value.GetbVal();
                }
            }
        }

        public SendReadNonReadReports GetUserSendReadNonReadReports(DS.OID userOID)
        {
            lock (this._LockObject)
            {
                SendReadNonReadReports sendReadNonReadReports;
                if (!this._UserSendReadNonReadReports.TryGetValue(userOID, out sendReadNonReadReports))
                {
                    sendReadNonReadReports = this.GetUserPropertySendReadNonReadReports(userOID);
                    // An exception while reading or parsing leaves no entry, so the next call
                    // tries again.
                    this._UserSendReadNonReadReports[userOID] = sendReadNonReadReports;
                    TraceSource.Instance.TraceInformation("GetUserSendReadNonReadReports userID added to cache {0}", userOID.ToStringRepresentation());
                }

                return sendReadNonReadReports;
            }
        }

        private SendReadNonReadReports GetUserPropertySendReadNonReadReports(DS.OID userOID)
        {
            // Returned whenever the settings are absent, can't be opened as a stream, or hold no
            // matching element.
            SendReadNonReadReports retValue = SendReadNonReadReports.UseServerSettings;

            DS.ObjectProperty[] usSettings = this._Obj.GetProperties(userOID, new DS.TPropertyTag[] { AccessControlSchema.PropertyTags.UserSettings });

            if (usSettings == null)
                return retValue;

            Stream outStream = null;
            // A returned property with the expected tag carries the settings inline; a
            // too-big error means the value is too large and must be read as a stream
            // instead.
            if (usSettings[0].PropertyTag.IsEquals(AccessControlSchema.PropertyTags.UserSettings))
            {
                outStream = new MemoryStream(usSettings[0].Value.GetbinVal());
            }
            else if ((usSettings[0].Value.Discriminator == DS.ptError.ConstVal) &&
                (usSettings[0].Value.GetlErr() == unchecked((int)0x80040305)))
            {
                outStream = this._Obj.UpdateBinaryStream(userOID, AccessControlSchema.PropertyTags.UserSettings,
                    BinaryStreamAccessMode.Read);
            }

            // Any other error value leaves no stream and gives the default.
            if (outStream == null)
                return retValue;

            using (outStream)
            {
                using (StreamReader reader = new StreamReader(outStream))
                {
                    string tempString = reader.ReadLine();
                    string sendReadReportSettingStr = string.Empty;

                    // Only the first line that mentions the element is kept, so its opening and
                    // closing tags must share that line.
                    while (tempString != null)
                    {
                        if (!tempString.Contains("SendReadNonReadReports"))
                        {
                            tempString = reader.ReadLine();
                            continue;
                        }

                        sendReadReportSettingStr = tempString;
                        break;
                    }

                    if (!string.IsNullOrEmpty(sendReadReportSettingStr))
                    {
                        // For '<SendReadNonReadReports>X</SendReadNonReadReports>' the group is
                        // 'X'. Tag case is ignored, and a value containing whitespace does not
                        // match and gives the default.
                        string pattern = @"<SendReadNonReadReports>(\S+)</SendReadNonReadReports>";
                        MatchCollection matches = Regex.Matches(sendReadReportSettingStr, pattern, RegexOptions.IgnoreCase
                            | RegexOptions.Compiled | RegexOptions.Singleline);

                        if (matches.Count != 0)
                        {
                            string groupValue = matches[0].Groups[1].Value;
                            // Enum.Parse here is case-sensitive; a value that names no member
                            // throws out of the call.
                            retValue = (SendReadNonReadReports)Enum.Parse(typeof(SendReadNonReadReports), groupValue);
                        }
                    }
                }
            }

            return retValue;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this._Obj = null;
                this._UserSendReadNonReadReports.Clear();
            }

            base.Dispose(disposing);
        }
    }
}
