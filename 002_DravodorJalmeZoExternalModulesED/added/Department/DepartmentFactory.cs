// Gap: ServerSession creates "new DepartmentFactory(om, _Decryptor, syncManager)" and Document.Manager,
// ObjectProcessor and DocumentsTaskFactory ask it for departments; no part holds the class. It reads
// the EDI settings the client's settings forms (176) write on a department: Schema.Settings,
// Schema.Department, the encryption certificate objects (Schema.EncryptionСertificate) and the EDMS
// "incoming (registration)" folder, which the settings form requires before integration is enabled.
using System;
using System.Collections.Generic;

using DS;

using JalmeZoDD = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using EDMSSchema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDI.Synchronization;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Department
{
    internal class DepartmentFactory : IDepartmentFactory
    {
        private JalmeZoDD.IObjectDataManager _Obj;
        private IDecryptor _Decryptor;
        private ISyncManager _SyncManager;

        public DepartmentFactory(JalmeZoDD.IObjectDataManager obj, IDecryptor decryptor, ISyncManager syncManager)
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
            _Decryptor = decryptor ?? throw new ArgumentNullException(nameof(decryptor));
            _SyncManager = syncManager ?? throw new ArgumentNullException(nameof(syncManager));
        }

        /// <summary>
        /// The department of the user (or group); when EDI is not enabled on it and it names another
        /// department's settings (UseDepartmentSettings), that department.
        /// </summary>
        public IDepartmentInfo GetDepartment(OID userID)
        {
            ObjectProperty[] props = _Obj.GetProperties(userID, BL.Schema.Employee.Attributes.Department.Tag);

            if (props == null)
                throw new JalmeZoDD.ObjectNotExists(userID.ToStringRepresentation());

            if (!props[0].PropertyTag.IsEquals(BL.Schema.Employee.Attributes.Department.Tag))
                throw new ApplicationException(String.Format("No department is set for the user {0}", userID.ToStringRepresentation()));

            OID depID = props[0].Value.GetoidVal();

            ObjectProperty[] depProps = _Obj.GetProperties(depID,
                Schema.Settings.IntegrationEnabled.Tag, // 0
                Schema.Settings.UseDepartmentSettings.Tag); // 1

            if (depProps == null)
                throw new JalmeZoDD.ObjectNotExists(depID.ToStringRepresentation());

            if (depProps[1].PropertyTag.IsEquals(Schema.Settings.UseDepartmentSettings.Tag))
            {
                bool enabled = depProps[0].PropertyTag.IsEquals(Schema.Settings.IntegrationEnabled.Tag) && depProps[0].Value.GetbVal();
                if (!enabled)
                {
                    depID = depProps[1].Value.GetoidVal();
                }
            }

            return _GetDepartment(depID);
        }

        public IDepartmentInfo GetDepartmentInfo(OID departmentID)
        {
            return _GetDepartment(departmentID);
        }

        /// <summary>
        /// All departments with EDI enabled; null when there are none. A department whose settings
        /// cannot be read is traced and left out.
        /// </summary>
        public IDepartmentInfo[] GetDepartments()
        {
            var enabledRestriction = new Converters.Restrictions.PropertyRestrictionHelper(Schema.Settings.IntegrationEnabled.Tag, true, relopEQ.ConstVal);
            var restriction = new Converters.Restrictions.TableRestrictionHelper(resAND.ConstVal, enabledRestriction);

            OID[] deps = _Obj.GetChildren(new OID[] { BL.Schema.DepartmentDictionary.Folder.OID },
                new TPropertyTag[] { BL.Schema.DepartmentDictionary.Attributes.AllDepartments.Tag }, restriction);

            if (deps == null || deps.Length == 0)
                return null;

            var list = new List<IDepartmentInfo>();
            foreach (OID depID in deps)
            {
                try
                {
                    list.Add(_GetDepartment(depID));
                }
                catch (Exception ex)
                {
                    TraceSources.Main.Instance.TraceError(ex.Message);
                }
            }
            return list.ToArray();
        }

        private IDepartmentInfo _GetDepartment(OID depID)
        {
            ObjectProperty[] p = _Obj.GetProperties(depID,
                JalmeZoDD.Schema.PropertyTags.DisplayName, // 0
                Schema.Settings.IntegrationEnabled.Tag, // 1
                Schema.Settings.URL.Tag, // 2
                Schema.Settings.Edrpou.Tag, // 3
                Schema.Settings.CryptingCertificate.Tag, // 4
                Schema.Settings.CryptingPrivateKey.Tag, // 5
                Schema.Settings.PasswordKey.Tag, // 6
                Schema.Settings.SynchronizationMode.Tag, // 7
                Schema.Settings.EncryptionCertificates.Tag, // 8
                Schema.Settings.GenerateDocumentNameFromFileName.Tag, // 9
                EDMSSchema.PropertyTags.Department_EDMS.InboxFolderForRegistration, // 10
                Schema.Department.Attributes.EDIApprovedInboxFolder.Tag, // 11
                Schema.Department.Attributes.EDIRejectedInboxFolder.Tag, // 12
                BL.Schema.Department.Attributes.Organization.Tag); // 13

            if (p == null)
                throw new JalmeZoDD.ObjectNotExists(depID.ToStringRepresentation());

            if (!p[0].PropertyTag.IsEquals(JalmeZoDD.Schema.PropertyTags.DisplayName))
                throw new ApplicationException(String.Format("The department {0} has no name", depID.ToStringRepresentation()));
            string name = p[0].Value.GetstrVal();

            if (!_Has(p, 1, Schema.Settings.IntegrationEnabled.Tag) || !p[1].Value.GetbVal())
                throw new ApplicationException(String.Format("EDI integration is not enabled for the department {0}", name));

            if (!_Has(p, 2, Schema.Settings.URL.Tag))
                throw new ApplicationException(String.Format("No EDI service URL is set for the department {0}", name));
            if (!_Has(p, 3, Schema.Settings.Edrpou.Tag))
                throw new ApplicationException(String.Format(Resource.NoEDRPOUCode + " ({0})", name));
            if (!_Has(p, 10, EDMSSchema.PropertyTags.Department_EDMS.InboxFolderForRegistration))
                throw new ApplicationException(String.Format("No incoming (registration) folder is set for the department {0}", name));

            string url = p[2].Value.GetstrVal();
            string edrpou = p[3].Value.GetstrVal();
            byte[] cert = _Has(p, 4, Schema.Settings.CryptingCertificate.Tag) ? p[4].Value.GetbinVal() : null;
            byte[] key = _Has(p, 5, Schema.Settings.CryptingPrivateKey.Tag) ? p[5].Value.GetbinVal() : null;
            string password = _Has(p, 6, Schema.Settings.PasswordKey.Tag) ? _Decryptor.Decrypt(p[6].Value.GetbinVal()) : null;
            bool syncMode = _Has(p, 7, Schema.Settings.SynchronizationMode.Tag) && p[7].Value.GetbVal();
            OID[] certIDs = _Has(p, 8, Schema.Settings.EncryptionCertificates.Tag) ? p[8].Value.GetMVoidVal() : null;
            bool nameFromFile = _Has(p, 9, Schema.Settings.GenerateDocumentNameFromFileName.Tag) && p[9].Value.GetbVal();
            OID inbox = p[10].Value.GetoidVal();
            OID approved = _Has(p, 11, Schema.Department.Attributes.EDIApprovedInboxFolder.Tag) ? p[11].Value.GetoidVal() : Converters.OID.Unspecified;
            OID rejected = _Has(p, 12, Schema.Department.Attributes.EDIRejectedInboxFolder.Tag) ? p[12].Value.GetoidVal() : Converters.OID.Unspecified;

            // The sender's organization is the one the department belongs to; a department linked to
            // no organization sends under its own name.
            string organizationName = name;
            if (_Has(p, 13, BL.Schema.Department.Attributes.Organization.Tag))
            {
                ObjectProperty[] org = _Obj.GetProperties(p[13].Value.GetoidVal(), JalmeZoDD.Schema.PropertyTags.DisplayName);
                if (org != null && org[0].PropertyTag.IsEquals(JalmeZoDD.Schema.PropertyTags.DisplayName))
                    organizationName = org[0].Value.GetstrVal();
            }

            ISyncDepartment sync = syncMode
                ? _SyncManager.GetDepartmentSync(depID)
                : new SyncDepartmentStub(depID);

            return new DepartmentInfo(depID, name, organizationName, edrpou, url, cert, key, password,
                _LoadEncryptionCertificates(certIDs, name), sync, nameFromFile, inbox, approved, rejected);
        }

        /// <summary>
        /// The department's encryption certificate objects; one without certificate or key is traced
        /// and left out.
        /// </summary>
        private EncryptionCertificate[] _LoadEncryptionCertificates(OID[] certIDs, string departmentName)
        {
            if (certIDs == null || certIDs.Length == 0)
                return new EncryptionCertificate[0];

            ObjectProperty[][] props = _Obj.GetProperties(certIDs,
                Schema.EncryptionСertificate.Attributes.CryptingCertificate.Tag, // 0
                Schema.EncryptionСertificate.Attributes.CryptingPrivateKey.Tag, // 1
                Schema.EncryptionСertificate.Attributes.PasswordKey.Tag, // 2
                Schema.EncryptionСertificate.Attributes.UseDefaultForSending.Tag); // 3

            var result = new List<EncryptionCertificate>();
            for (int i = 0; i < certIDs.Length; i++)
            {
                ObjectProperty[] p = props[i];
                if (p == null
                    || !_Has(p, 0, Schema.EncryptionСertificate.Attributes.CryptingCertificate.Tag)
                    || !_Has(p, 1, Schema.EncryptionСertificate.Attributes.CryptingPrivateKey.Tag))
                {
                    TraceSources.Main.Instance.TraceError(String.Format("The encryption certificate {0} of the department {1} has no certificate or key",
                        certIDs[i].ToStringRepresentation(), departmentName));
                    continue;
                }
                string password = _Has(p, 2, Schema.EncryptionСertificate.Attributes.PasswordKey.Tag) ? _Decryptor.Decrypt(p[2].Value.GetbinVal()) : null;
                bool useDefault = _Has(p, 3, Schema.EncryptionСertificate.Attributes.UseDefaultForSending.Tag) && p[3].Value.GetbVal();
                result.Add(new EncryptionCertificate(certIDs[i], p[0].Value.GetbinVal(), p[1].Value.GetbinVal(), password, useDefault));
            }
            return result.ToArray();
        }

        private static bool _Has(ObjectProperty[] props, int index, TPropertyTag tag)
        {
            return props[index].PropertyTag.IsEquals(tag);
        }
    }
}
