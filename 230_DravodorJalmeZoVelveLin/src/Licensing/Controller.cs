using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using DS;
using OID = DS.OID;
using DS.Events;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.VelveLin.FMSchema.BusinessLogic.Department;
using Dravodor.JalmeZo.VelveLin.Interfaces.License;
using ObjectProperty = DS.ObjectProperty;
using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.VelveLin.Licensing
{
    /// <summary>
    /// Подписчик (Subscriber) на события обновления префиксов адреса FM в подразделениях
    ///
    /// Подписывается только на поднятые события на сервере (Только поднятые события могли привести к изменению данных).
    /// </summary>
    internal class Controller : EventControllerBaseNoSubscribe
    {
        /// <summary>
        /// Тип значения атрибута, который не задан (ошибка чтения).
        /// </summary>
        private const int _PROPERTY_TYPE_ERROR = 10;

        /// <summary>
        /// В лицензии должны быть прописаны префиксы всех подразделений из справочника <see cref="Schema.DepartmentDictionary.Folder.OID"/>
        /// Имя подразделения и его префикс должны совпадать с именем и префиксом в справочнике
        /// 
        /// | Имя в лицензии | Имя в справочнике | Префикс в лицензии | Префикс в справочнике | Обновляем в справочнике |
        /// | +              | +                 | +                  | +                     | нет                     |
        /// | +              | +                 | +                  | -                     | да                      |
        /// | +              | +                 | -                  | +                     | нет                     |
        /// | +              | +                 | -                  | -                     | нет                     |
        /// | +              | -                 | *                  | *                     | нет                     |
        /// | -              | +                 | *                  | *                     | нет                     |
        /// 
        /// имя -> префикс
        /// </summary>
        private Dictionary<string, string> _NameToPrefixFromLicense;

        /// <summary>
        /// Обновляет префиксы подразделений на основании информации из лицензии
        ///
        /// В лицензии должны быть прописаны префиксы всех подразделений из справочника <see cref="Schema.DepartmentDictionary.Folder.OID"/>
        /// Имя подразделения и его префикс должны совпадать с именем и префиксом в справочнике
        /// 
        /// | Имя в лицензии | Имя в справочнике | Префикс в лицензии | Префикс в справочнике | Обновляем в справочнике |
        /// | +              | +                 | +                  | +                     | нет                     |
        /// | +              | +                 | +                  | -                     | да                      |
        /// | +              | +                 | -                  | +                     | нет                     |
        /// | +              | +                 | -                  | -                     | нет                     |
        /// | +              | -                 | *                  | *                     | нет                     |
        /// | -              | +                 | *                  | *                     | нет                     |
        ///
        /// Формат префиксов в лицензии:
        /// <![CDATA[
        /// <Departments>
        ///     <Department Name="ТЕСТОВОЕ">
        ///     <Prefixes>
        ///         <Prefix>test</Prefix>
        ///     </Prefixes>
        ///     </Department>
        /// </Departments>
        /// ]]>
        /// </summary>
        internal Controller(ISession session)
            : base(session, "Licensing.Controller", TraceSources.Main.Instance)
        {
            // Prefixes are applied once when the controller is built, so a malformed license makes
            // this constructor throw.
            _UpdateDepartmentsPrefix();
        }

        /// <summary>
        /// В лицензии должны быть прописаны префиксы всех подразделений из справочника <see cref="Schema.DepartmentDictionary.Folder.OID"/>
        /// Имя подразделения и его префикс должны совпадать с именем и префиксом в справочнике
        ///
        /// | Имя в лицензии | Имя в справочнике | Префикс в лицензии | Префикс в справочнике | Обновляем в справочнике |
        /// | +              | +                 | +                  | +                     | нет                     |
        /// | +              | +                 | +                  | -                     | да                      |
        /// | +              | +                 | -                  | +                     | нет                     |
        /// | +              | +                 | -                  | -                     | нет                     |
        /// | +              | -                 | *                  | *                     | нет                     |
        /// | -              | +                 | *                  | *                     | нет                     |
        ///
        /// Информация извлекается из лицензии один раз.
        ///
        /// имя -> префикс
        ///
        /// Формат префиксов в лицензии:
        /// <![CDATA[
        /// <Departments>
        ///     <Department Name="ТЕСТОВОЕ">
        ///     <Prefixes>
        ///         <Prefix>test</Prefix>
        ///     </Prefixes>
        ///     </Department>
        /// </Departments>
        /// ]]>
        /// </summary>
        private Dictionary<string, string> NameToPrefixFromLicense
        {
            // The map is filled lazily on first access and then cached for the controller's
            // lifetime, so later license changes are not seen.
            get
            {
                if (_NameToPrefixFromLicense == null)
                {
                    // Department names are compared ignoring case under the solution culture, and
                    // the server-side map uses the same comparer so both sides match.
                    _NameToPrefixFromLicense = new Dictionary<string, string>(StringComparer.Create(_Session.LocalizationManager.SolutionCultureInfo, true));

                    string licenseValue = _Session.LicensingManager.GetLicenseUserValue("VelveLinParams");
                    if (!string.IsNullOrEmpty(licenseValue))
                    {
                        Departments v = null;
                        try
                        {
                            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(licenseValue)))
                            {
                                XmlSerializer xmlSerializer = new XmlSerializer(typeof(Departments));
                                v = (Departments)xmlSerializer.Deserialize(ms);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any parse failure is traced and then rethrown as a license
                            // violation; a missing or empty value just leaves the map empty
                            // without error.
                            TraceSources.Main.Instance.TraceInformation("License deserialization error, department prefixes will not be set: " + ex);
                            throw new ApplicationException(Resource.LicenseViolation);
                        }

                        if (v != null && v.Items != null && v.Items.Length > 0)
                        {
                            for (int i = 0; i < v.Items.Length; i++)
                            {
                                Department item = v.Items[i];
                                // Departments without a name are skipped. Only the first prefix of
                                // each department is used, and a repeated name keeps the value
                                // seen last.
                                if (string.IsNullOrEmpty(item.Name))
                                {
                                    continue;
                                }
                                if (item.AdressPrefixes != null && item.AdressPrefixes.Length > 0)
                                {
                                    if (item.AdressPrefixes[0] != null)
                                    {
                                        _NameToPrefixFromLicense[item.Name] = item.AdressPrefixes[0].Text;
                                    }
                                }
                            }
                        }
                    }
                }

                return _NameToPrefixFromLicense;
            }
        }

        /// <summary>
        /// В лицензии должны быть прописаны префиксы всех подразделений из справочника <see cref="Schema.DepartmentDictionary.Folder.OID"/>
        /// Имя подразделения и его префикс должны совпадать с именем и префиксом в справочнике
        ///
        /// | Имя в лицензии | Имя в справочнике | Префикс в лицензии | Префикс в справочнике | Обновляем в справочнике |
        /// | +              | +                 | +                  | +                     | нет                     |
        /// | +              | +                 | +                  | -                     | да                      |
        /// | +              | +                 | -                  | +                     | нет                     |
        /// | +              | +                 | -                  | -                     | нет                     |
        /// | +              | -                 | *                  | *                     | нет                     |
        /// | -              | +                 | *                  | *                     | нет                     |
        /// </summary>
        private void _UpdateDepartmentsPrefix()
        {
            // An empty map means no license data, so nothing is queried or written. This check is
            // made before the start trace, so an empty map produces neither the start nor the
            // finish message.
            if (NameToPrefixFromLicense.Count == 0)
                return;
            TraceSources.Main.Instance.TraceVerbose(Resources.StartUpdatePrefixes);
            try
            {
                // Only the direct department list of the dictionary folder is read.
                OID[] departmentsOids = _Session.ObjectDataManager.GetChildren(
                    new[]
                    {
                        Schema.DepartmentDictionary.Folder.OID
                    },
                    new[]
                    {
                        Schema.DepartmentDictionary.Attributes.Departments.Tag
                    },
                    default(TableRestriction),
                    false
                );
                if (departmentsOids == null || departmentsOids.Length == 0)
                    return;
                // Each row holds the display name at index 0 and the prefix at index 1, in the
                // order requested here.
                ObjectProperty[][] properties = _Session.ObjectDataManager.GetProperties(departmentsOids,
                    new[]
                    {
                        PropertyTags.DisplayName,
                        ObjectWithGalviNorAddressPrefix.Attributes.PrefixGalviNorAddress.Tag
                    }
                );

                Dictionary<string, OID> nameToOidFromServer = new Dictionary<string, OID>(StringComparer.Create(_Session.LocalizationManager.SolutionCultureInfo, true));
                for (int i = 0; i < properties.Length; i++)
                {
                    if (properties[i] == null)
                    {
                        // Подразделение, м.б. без префикса.
                        continue;
                    }
                    // Only departments whose prefix read failed (type _PROPERTY_TYPE_ERROR,
                    // meaning not set) are kept. This keeps an existing prefix from ever being
                    // overwritten, as the table requires.
                    if (properties[i][1].PropertyTag.Type != _PROPERTY_TYPE_ERROR)
                    {
                        continue;
                    }
                    if (properties[i][0].PropertyTag.Type != PropertyTags.DisplayName.Type)
                    {
                        continue;
                    }

                    // If two departments share a name under the comparer, only the last one's OID
                    // is kept.
                    nameToOidFromServer[properties[i][0].Value.GetstrVal()] = departmentsOids[i];
                }

                if (nameToOidFromServer.Count == 0)
                    return;
                // All changes are collected in the holder and written in one SetProperties call.
                using (ObjectPropertiesHolder holder = new ObjectPropertiesHolder(_Session))
                {
                    foreach (var nameAndOid in nameToOidFromServer)
                    {
                        string prefix;
                        // The backing field is used directly; it was filled by the Count check at
                        // the start of this method.
                        if (!_NameToPrefixFromLicense.TryGetValue(nameAndOid.Key, out prefix))
                        {
                            continue;
                        }

                        TraceSources.Main.Instance.TraceVerbose(Resources.UpdatingDepartment, prefix, nameAndOid.Key);
                        holder.AddProperties(nameAndOid.Value, new[]{ ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(prefix, ObjectWithGalviNorAddressPrefix.Attributes.PrefixGalviNorAddress.Tag)});
                    }
                    holder.SetProperties();
                }
            }
            finally
            {
                TraceSources.Main.Instance.TraceVerbose(Resources.FinishUpdatePrefixes);
            }
        }

        /// <summary>
        /// The prefix update is run at most once per batch, and only when a new child of a
        /// department's Departments container is itself a department category.
        /// </summary>
        protected override void _OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, _Event[] events)
        {
            bool[] isCategoryInheritedFromDepartmentsFolder = null;

            for (int i = 0; i < containerTags.Length; i++)
            {
                if (!PropertyTag.Equals(containerTags[i], Schema.Department.Attributes.Departments.Tag))
                {
                    continue;
                }

                // The category check runs lazily on the first matching container and is then
                // reused. It assumes containerTags and newObjectCategoryOIDs are indexed in step.
                isCategoryInheritedFromDepartmentsFolder = isCategoryInheritedFromDepartmentsFolder
                                                           ?? _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(newObjectCategoryOIDs, OIDExtensions.CreateArray(Schema.Department.Category.OID, newObjectOIDs.Length));
                if (!isCategoryInheritedFromDepartmentsFolder[i])
                {
                    continue;
                }

                _UpdateDepartmentsPrefix();
                return;
            }
        }
    }
}
