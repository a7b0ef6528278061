/*
 * Upgrades stored work-statistics data one schema version per call: Update reads
 * versionUpdater.CurrentVersion and sends versions 0 through 3 to the private step that brings the
 * data to the next version, up to FinalVersion 4. The version is kept on the Settings object named
 * by ObjectOIDWithVersion, under VersionTag. Every step wraps the context's session in a
 * SessionHolder and works through its ObjectDataManager, CategoryManager or
 * ObjectAccessControlManager. The first step moves an older configuration object onto the Settings
 * OID and adds a missing attribute to document categories. The second and third rebuild access
 * lists on the Settings object and on statistics entries, and the fourth rewrites each document's
 * statistics entries into one serialized binary body. Later steps address the Settings OID that
 * the first step may assign, so the steps must run in order.
 */
using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;

using ObjectDataManagement = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using AccessControl = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using CategoryManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics
{
    /// <summary>
    /// Интерфейс реализуемый обработчиком обновления БД. Обеспечивает функциональность для вызова обработчика обновления БД определённой версии.
    /// </summary>
    class VersionUpdater : IVersionUpdaterCallback
    {
        /// <summary>
        /// Метод для обновления схемы БД.
        /// Будет вызван тогда, когда определится необходимость в обновлении схемы БД.
        /// </summary>
        /// <param name="versionUpdater">Контекст, в котором вызывается метод обновления.</param>
        public void Update(IVersionUpdaterContext versionUpdater)
        {
            //NOTE: Добавленный код должен выполняться атомарно,
            //т.е. все действия выполняемые в этом методе в случае
            //возникновения исключения будут откачены. Поэтому если,
            //необходимо откатить изменения, выполняемые не атомарно, пользователь
            //должен позаботиться о том, чтобы откатить все сделанные изменения
            //с помощью кода (даже в случае возникновения исключения).
            switch (versionUpdater.CurrentVersion)
            {
                // Each case runs exactly one step, from the version it names to the next one. Any
                // other value, including 4 or more, matches no case and leaves the data untouched.
                case 0:
                    _UpdateToFirstVersion(versionUpdater);
                    break;
                case 1:
                    _UpdateToSecondVersion(versionUpdater);
                    break;
                case 2:
                    _UpdateToThirdVersion(versionUpdater);
                    break;
                case 3:
                    _UpdateToFourthVersion(versionUpdater);
                    break;
            }
        }

        /// <summary>
        /// Возвращает OID объекта, который содержит атрибут атрибут версионирования
        /// (PropertyTags.Version и PropertyTags.Old). Этим объектом может быть,
        /// например, кабинет модуля, сущность и/или даже сам сервер, если метод
        /// метод Update обновляет общие для сервера данные, которые находятся
        /// вне какого-либо модуля. Метод должен всегда возвращать корректный OID,
        /// т.е. не пустой, иначе обработчик обновления буде проигнорирован.
        /// </summary>
        public DS.OID ObjectOIDWithVersion
        {
            // This is the same OID the first step gives to the older configuration object, so the
            // version is stored on the object that later steps change.
            get { return Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Settings.Object.OID; }
        }

        /// <summary>
        /// Конечная версия БД, которой будет соответствовать БД после
        /// успешного завершения обновления. Эта версия будет установлена
        /// у объекта с OID-ом, возвращаемого свойством ObjectOIDWithVersion.
        /// </summary>
        public int FinalVersion
        {
            // This is one past the highest case in Update. The version-3 step assigns
            // CurrentVersion = 4 itself, so after it the data matches this value.
            get { return 4; }
        }

        /// <summary>
        /// Тэг атрибута, которым будет версионирован объект.
        /// </summary>
        /// <remarks>
        /// Допускается использование в качестве тэга Tag перечислений класса
        /// PropertyTag. Если используется такое перечисление - тэг атрибута,
        /// который будет использоваться для хранения версии объекта зависит
        /// от модульности среды, в которой запущено приложение. В модульной
        /// среде тэгом будет являться соответствующий тэг указанного идентификатора,
        /// т.е. тэг, начинающийся с 0x8000. В не модульной среде можно использовать
        /// для версионирования коллекцию для хранения произвольных атрибутов
        /// Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag - стандартное значение (0x840E).
        /// Если будет указан атрибут перечисления, который доступен только в модульной среде,
        /// а приложение будет запушено в не модульной среде - будет сгенерировано исключение.
        /// </remarks>
        public DS.TPropertyTag VersionTag
        {
            get { return Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags.Version; }
        }

        /// <summary>
        /// Тэг атрибута, который раньше использовался для версионирования объекта.
        /// </summary>
        /// <remarks>
        /// Перечисление VersionOldTag содержит только три значения:
        /// PropertyTag.Empty - в этом случае атрибут не будет использоваться,
        /// PropertyTag.PidTagSubItem и PropertyTag.Old - в этом случае будут
        /// использоваться соответствующие тэги.
        /// Если будет указан атрибут PidTagSubItem, а приложение будет запушено
        /// в модульной среде - будет сгенерировано исключение.
        /// </remarks>
        public DS.TPropertyTag VersionOldTag
        {
            get { return Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Empty; }
        }

        /// <summary>
        /// Обновляет существующие хранилища статистики
        /// </summary>
        private void _UpdateToFirstVersion(IVersionUpdaterContext versionUpdater)
        {
            // The step number 1 is passed as the format argument of StatisticsUpdateStarted, and
            // each step passes its own number. Step four writes through TraceSources.Main instead
            // of WorkStatistics.
            TraceSources.WorkStatistics.Instance.TraceInformation(Resources.StatisticsUpdateStarted, 1);
            SessionHolder sessionHolder = new SessionHolder(versionUpdater.Session);
            // If an object exists under this fixed OID, it is given the Settings object's OID, so
            // ObjectOIDWithVersion and the later steps find it there. When it does not exist,
            // nothing is renamed.
            DS.OID ConfigurationOID = OID.FromString("00000004441D88255E21401292643C502659E2E2");
            if (sessionHolder.ObjectDataManager.GetExistance(ConfigurationOID))
            {
                sessionHolder.ObjectDataManager.ChangeOIDs(new DS.OID[] { ConfigurationOID }, new DS.OID[] { Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Settings.Object.OID });
            }

            // The child categories of the statistics Document category are the ones that must
            // carry LastReviewTime. With none, the method returns at once and the finished trace
            // is not written.
            DS.OID[] categories = sessionHolder.CategoryManager.GetChildCategories(Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Category.OID, false);
            if (categories.Length == 0)
                return;
            // GetAttributeOIDs takes a list of names for each category, so a single-name list is
            // built per category. For three categories this gives three arrays, each holding
            // LastReviewTime's name.
            string[][] attributeNames = new string[categories.Length][];
            for (int i = 0; i < attributeNames.Length; i++)
            {
                attributeNames[i] = new string[] { Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.LastReviewTime.Name };
            }
            // The result is read as parallel to categories. Entry [i][0] is the attribute OID for
            // categories[i], and an unspecified OID means that category lacks the attribute.
            DS.OID[][] attributeOIDs = sessionHolder.CategoryManager.GetAttributeOIDs(categories, attributeNames, false);
            for (int i = 0; i < attributeOIDs.Length; i++)
            {
                if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsUnspecified(attributeOIDs[i][0]))
                {
                    // Copies the LastReviewTime attribute definition into the category's
                    // attributes container. Categories that already have it are skipped, so a
                    // rerun adds no duplicates. For example, if only categories[1] returns an
                    // unspecified OID, only that category gets a copy.
                    sessionHolder.ObjectDataManager.CopyObject(Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.LastReviewTime.OID, categories[i],
                        CategoryManagment.Schema.PropertyTags.AttributesContainer);
                }
            }
            TraceSources.WorkStatistics.Instance.TraceInformation(Resources.StatisticsUpdateFinished, 1);
        }

        /// <summary>
        /// Обновляет доступ на запись к хранилищу статистики, оставляя возможность 
        /// пользователю от имени которого регистрируется сессия создавать записи статистики.
        /// </summary>
        private void _UpdateToSecondVersion(IVersionUpdaterContext versionUpdater)
        {
            TraceSources.WorkStatistics.Instance.TraceInformation(Resources.StatisticsUpdateStarted, 2);
            SessionHolder sessionHolder = new SessionHolder(versionUpdater.Session);
            // Inheritance on the Settings object is reset before the explicit entries below are
            // written. Step three resets it again, but only if it is on at that time.
            sessionHolder.ObjectAccessControlManager.ChangeInheritance(Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Settings.Object.OID, AccessControl.InheritanceModificationFlags.Reset);
            // Every listed permission is granted to the administrators group. It is paired with
            // ACL.Fields.All in SetACLs, so each field of this ACL is applied.
            AccessControl.ACL administratorsACL = new AccessControl.ACL()
            {
                ChangeOwner = AccessControl.PermissionState.Allowed,
                CreateChildren = AccessControl.PermissionState.Allowed,
                Delegate = AccessControl.PermissionState.Allowed,
                Delete = AccessControl.PermissionState.Allowed,
                DeleteChildren = AccessControl.PermissionState.Allowed,
                Modify = AccessControl.PermissionState.Allowed,
                ModifyAccessRights = AccessControl.PermissionState.Allowed,
                Read = AccessControl.PermissionState.Allowed
            };
            // Only Read is set here. The matching ACL.Fields.Read in SetACLs limits the change to
            // that one field for the actors dictionary.
            AccessControl.ACL activeUsersACL = new AccessControl.ACL()
            {
                Read = AccessControl.PermissionState.Allowed
            };
            // The actor, ACL and Fields arrays are parallel by index. Actor 0 gets
            // administratorsACL applied across all fields, and actor 1 gets activeUsersACL applied
            // to Read only.
            sessionHolder.ObjectAccessControlManager.SetACLs(Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Settings.Object.OID,
                new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID },
                new AccessControl.ACL[] { administratorsACL, activeUsersACL },
                new AccessControl.ACL.Fields[] { AccessControl.ACL.Fields.All, AccessControl.ACL.Fields.Read });

            // Entries are moved only when the entry storage object exists. Otherwise the step ends
            // after the Settings ACL change.
            if (sessionHolder.ObjectDataManager.GetExistance(Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.EntryStorage.Object.OID))
            {
                // Finds objects whose ObjectCategoryOID property points to the Entry category,
                // which are statistics entries whatever the variable name says.
                DS.OID[] childrenWithDocumentCategory = sessionHolder.ObjectDataManager.GetParents(
                    new DS.OID[] { Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Entry.Category.OID }, new DS.TPropertyTag[] { ObjectDataManagement.Schema.PropertyTags.ObjectCategoryOID },
                    default(DS.TableRestriction), true, true);

                // Returning here also skips the finished trace for step two.
                if (childrenWithDocumentCategory.Length == 0)
                    return; 

                TraceSources.WorkStatistics.Instance.TraceInformation(Resources.DocumentCount, childrenWithDocumentCategory.Length);
                // All found entries are attached to the storage's Entries collection in one call.
                // Their access rights are then changed one by one below.
                sessionHolder.ObjectDataManager.AddChildren(Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.EntryStorage.Object.OID,
                    Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.EntryStorage.Attributes.Entries.Tag, childrenWithDocumentCategory);

                for (int i = 0; i < childrenWithDocumentCategory.Length; i++)
                {
                    try
                    {
                        // For each entry, the access parent becomes the storage object and
                        // inheritance is switched on. The explicit actors-dictionary and
                        // administrators entries are then removed, so the entry's access is tied
                        // to the storage object through inheritance.
                        sessionHolder.ObjectAccessControlManager.SetParent(childrenWithDocumentCategory[i], Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.EntryStorage.Object.OID);
                        sessionHolder.ObjectAccessControlManager.ChangeInheritance(childrenWithDocumentCategory[i], AccessControl.InheritanceModificationFlags.Set);
                        sessionHolder.ObjectAccessControlManager.RemoveActors(childrenWithDocumentCategory[i],
                            new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID });
                    }
                    catch (Exception e)
                    {
                        // A failure on one entry is traced and the loop moves on, so one bad entry
                        // does not abort the whole step. The display name is looked up only for
                        // the message, and falls back to an empty string if that lookup also
                        // throws.
                        string displayName;
                        try
                        {
                            displayName = sessionHolder.ObjectDataManager.GetObjectDisplayString(childrenWithDocumentCategory[i]);
                        }
                        catch
                        {
                            displayName = string.Empty;
                        }
                        // The trace carries the display name, the entry's OID as a string and the
                        // full exception text, so the failed entry can be found afterwards.
                        TraceSources.WorkStatistics.Instance.TraceError(Resources.ErrorWhileUpdatingAccessRights, displayName, OID.ToString(childrenWithDocumentCategory[i]), e.ToString());
                    }
                }
            }
            TraceSources.WorkStatistics.Instance.TraceInformation(Resources.StatisticsUpdateFinished, 2);
        }

        /// <summary>
        /// Устанавливает administrators и operators в ACL объекта
        /// </summary>
        private void _UpdateToThirdVersion(IVersionUpdaterContext versionUpdater)
        {
            TraceSources.WorkStatistics.Instance.TraceInformation(Resources.StatisticsUpdateStarted, 3);
            SessionHolder sessionHolder = new SessionHolder(versionUpdater.Session);
            // Reset is requested only when inheritance is currently on, so an ACL that is already
            // explicit is left as it is.
            if (sessionHolder.ObjectAccessControlManager.GetInheritance(Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Settings.Object.OID))
            {
                sessionHolder.ObjectAccessControlManager.ChangeInheritance(Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Settings.Object.OID, AccessControl.InheritanceModificationFlags.Reset);
            }

            // When the actor list is empty, the scan is skipped. Otherwise only the first
            // actors-dictionary entry found is removed, and the loop breaks after it.
            DS.OID[] actors = sessionHolder.ObjectAccessControlManager.GetActors(Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Settings.Object.OID);
            if (actors.Length != 0)
            {
                for (int i = 0; i < actors.Length; i++)
                {
                    if (DS.OIDExtensions.IsEquals(actors[i], Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID))
                    {
                        sessionHolder.ObjectAccessControlManager.RemoveActor(Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Settings.Object.OID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID);
                        break;
                    }
                }
            }
            AccessControl.ACL administratorsAcl = new AccessControl.ACL()
            {
                ChangeOwner = AccessControl.PermissionState.Allowed,
                CreateChildren = AccessControl.PermissionState.Allowed,
                Delegate = AccessControl.PermissionState.Allowed,
                Delete = AccessControl.PermissionState.Allowed,
                DeleteChildren = AccessControl.PermissionState.Allowed,
                Modify = AccessControl.PermissionState.Allowed,
                ModifyAccessRights = AccessControl.PermissionState.Allowed,
                Read = AccessControl.PermissionState.Allowed
            };

            // The operators group takes the read-only place that step two gave to the actors
            // dictionary.
            AccessControl.ACL groupAcl = new AccessControl.ACL()
            {
                Read = AccessControl.PermissionState.Allowed
            };

            // Uses the same parallel-array layout as step two: administrators get all fields, and
            // OperatorsGroup gets only Read.
            sessionHolder.ObjectAccessControlManager.SetACLs(Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Settings.Object.OID,
                new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID, Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.OperatorsGroup.OID },
                new AccessControl.ACL[] { administratorsAcl, groupAcl },
                new AccessControl.ACL.Fields[] { AccessControl.ACL.Fields.All, AccessControl.ACL.Fields.Read });

            // Records version 3 on the context explicitly, before the finished trace.
            versionUpdater.CurrentVersion = 3;
            TraceSources.WorkStatistics.Instance.TraceInformation(Resources.StatisticsUpdateFinished, 3);
        }

        /// <summary>
        /// Convert to the new statistic format
        /// </summary>
        private void _UpdateToFourthVersion(IVersionUpdaterContext versionUpdater)
        {
            // Logs through TraceSources.Main rather than the WorkStatistics source used by the
            // earlier steps.
            TraceSources.Main.Instance.TraceInformation(Resources.StatisticsUpdateStarted, 4);

            SessionHolder sessionHolder = new SessionHolder(versionUpdater.Session);
            // The restriction is an AND over a single Exist test, so it selects objects that have
            // the StatisticsEntries attribute at all.
            Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper _sectionDocumentsWithParsedBodyRestrictionHelper
                = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resAND.ConstVal,
                                                                                                    new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.IRestrictionHelper[]
                                                                                                        {
                                                                                                            new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.ExistRestrictionHelper(
                                                                                                                Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.StatisticsEntries.Tag)
                                                                                                        });

            // A null or empty result skips conversion, but CurrentVersion is still set to 4 below.
            DS.OID[] documents = sessionHolder.ObjectDataManager.GetObjectsInContainers(null, _sectionDocumentsWithParsedBodyRestrictionHelper, default(DS.SortOrderSet));
            if (documents != null && documents.Length != 0)
            {
                TraceSources.Main.Instance.TraceInformation(String.Format(Resources.StatisticsUpdateRecords, documents.Length));
                TraceSources.Main.Instance.TraceInformation(Resources.StatisticsRecordsConversionStarted);
                // packageCount counts documents since the last progress message, and totalCount
                // holds those already reported. Progress is traced every 1000 documents, and once
                // more after the loop for the rest. With 2500 documents, messages report 1000 and
                // 2000 of 2500 inside the loop, then 2500 after it.
                int packageCount = 0;
                int totalCount = 0;
                for (int i = 0; i < documents.Length; i++)
                {
                    // The check runs before the current document is counted. So the message at i =
                    // 1000 covers the first 1000 documents, including any that had no entries or
                    // were skipped.
                    if (packageCount >= 1000)
                    {
                        totalCount += packageCount;
                        packageCount = 0;
                        TraceSources.Main.Instance.TraceInformation(String.Format(Resources.ConvertedRecords, totalCount, documents.Length));
                    }
                    packageCount++;

                    // Entries are collected fresh for each document and written only to that
                    // document.
                    List<Dravodor.JalmeZo.BusinessLogic.WorkStatistics.WorkStatisticsEntry> entries = new List<Dravodor.JalmeZo.BusinessLogic.WorkStatistics.WorkStatisticsEntry>();

                    // statistic entries reading
                    DS.OID[] childrenWithEntryCategory = sessionHolder.ObjectDataManager.GetChildren(documents[i], Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.StatisticsEntries.Tag);
                    // A document without entry children yields an empty list, so its body is left
                    // unchanged.
                    if (childrenWithEntryCategory != null && childrenWithEntryCategory.Length != 0)
                    {
                        // Each row of the result belongs to one child. The fixed indexes 0 to 7
                        // below read column k as the k-th tag in this request, so this order and
                        // those indexes must change together.
                        DS.ObjectProperty[][] readedProperty = sessionHolder.ObjectDataManager.GetProperties(childrenWithEntryCategory,
                            new DS.TPropertyTag[] {
                                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
                                    Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Entry.Attributes.User.Tag,
                                    Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Entry.Attributes.ActingUser.Tag,
                                    Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Entry.Attributes.FirstAccessTime.Tag,
                                    Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Entry.Attributes.LastAccessTime.Tag,
                                    Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Entry.Attributes.ReviewCount.Tag,
                                    Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Entry.Attributes.ReviewTime.Tag,
                                    Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Entry.Attributes.AmountOfChanges.Tag
                            });
                        // A null or empty result skips this document through continue. It has
                        // already been counted for progress by then.
                        if (readedProperty == null || readedProperty.Length == 0)
                            continue;

                        for (int j = 0; j < childrenWithEntryCategory.Length; j++)
                        {
                            // Each slot is used only if its returned tag equals the one requested.
                            // Otherwise the default set here is kept: an empty name, unspecified
                            // OIDs and zero numbers.
                            string displayName = string.Empty;
                            if (DS.TPropertyTagExtensions.IsEquals(readedProperty[j][0].PropertyTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName))
                            {
                                displayName = readedProperty[j][0].Value.GetstrVal();
                            }
                            DS.OID userOID = OID.Unspecified;
                            if (DS.TPropertyTagExtensions.IsEquals(readedProperty[j][1].PropertyTag, Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Entry.Attributes.User.Tag))
                            {
                                userOID = readedProperty[j][1].Value.GetoidVal();
                            }
                            DS.OID actingOID = OID.Unspecified;
                            if (DS.TPropertyTagExtensions.IsEquals(readedProperty[j][2].PropertyTag, Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Entry.Attributes.ActingUser.Tag))
                            {
                                actingOID = readedProperty[j][2].Value.GetoidVal();
                            }
                            // The access times are read with GettVal. ReviewTime and
                            // AmountOfChanges use GetliVal, and ReviewCount uses GetlVal into an
                            // int, so each accessor matches the attribute it reads.
                            long firstHealthAccessTime = 0;
                            if (DS.TPropertyTagExtensions.IsEquals(readedProperty[j][3].PropertyTag, Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Entry.Attributes.FirstAccessTime.Tag))
                            {
                                firstHealthAccessTime = readedProperty[j][3].Value.GettVal();
                            }
                            long lastHealthAccessTime = 0;
                            if (DS.TPropertyTagExtensions.IsEquals(readedProperty[j][4].PropertyTag, Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Entry.Attributes.LastAccessTime.Tag))
                            {
                                lastHealthAccessTime = readedProperty[j][4].Value.GettVal();
                            }
                            int reviewCount = 0;
                            if (DS.TPropertyTagExtensions.IsEquals(readedProperty[j][5].PropertyTag, Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Entry.Attributes.ReviewCount.Tag))
                            {
                                reviewCount = readedProperty[j][5].Value.GetlVal();
                            }
                            long reviewTime = 0;
                            if (DS.TPropertyTagExtensions.IsEquals(readedProperty[j][6].PropertyTag, Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Entry.Attributes.ReviewTime.Tag))
                            {
                                reviewTime = readedProperty[j][6].Value.GetliVal();
                            }
                            long amountOfChanges = 0;
                            if (DS.TPropertyTagExtensions.IsEquals(readedProperty[j][7].PropertyTag, Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Entry.Attributes.AmountOfChanges.Tag))
                            {
                                amountOfChanges = readedProperty[j][7].Value.GetliVal();
                            }
                            // User OIDs are stored in the entry as strings through
                            // ToStringRepresentation, so a missing user becomes the string form of
                            // an unspecified OID.
                            Dravodor.JalmeZo.BusinessLogic.WorkStatistics.WorkStatisticsEntry entry = new Dravodor.JalmeZo.BusinessLogic.WorkStatistics.WorkStatisticsEntry(displayName,
                                DS.OIDExtensions.ToStringRepresentation(userOID), DS.OIDExtensions.ToStringRepresentation(actingOID), reviewCount, reviewTime, amountOfChanges, firstHealthAccessTime, lastHealthAccessTime);
                            entries.Add(entry);
                        }
                    }
                    if (entries.Count > 0)
                    {
                        Dravodor.JalmeZo.BusinessLogic.WorkStatistics.WorkStatisticsEntries wse = new Dravodor.JalmeZo.BusinessLogic.WorkStatistics.WorkStatisticsEntries();
                        wse.Entries = entries.ToArray();
                        // The StatisticsBody stream is opened in CreateAndReadWrite mode, and the
                        // using block disposes it once the serialized entries are written.
                        using (System.IO.Stream _stream = new Dravodor.JalmeZo.ApplicationServer.IO.StreamExWrapper(sessionHolder.ObjectDataManager.UpdateBinaryStream(documents[i], Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.StatisticsBody.Tag, ObjectDataManagement.BinaryStreamAccessMode.CreateAndReadWrite)))
                        {
                            byte[] _entryBuff = wse.Serialize();
                            _stream.Write(_entryBuff, 0, _entryBuff.Length);
                            // SetLength after Write cuts off any longer earlier body. Writing 300
                            // bytes over a 500-byte body would otherwise leave 200 old bytes at
                            // the end.
                            _stream.SetLength(_entryBuff.Length);
                        }
                    }
                }
                // Reports the last partial batch. With exactly 1000 documents the check inside the
                // loop never fires, so this is the only progress message, showing 1000.
                if (packageCount > 0)
                {
                    totalCount += packageCount;
                    packageCount = 0;
                    TraceSources.Main.Instance.TraceInformation(String.Format(Resources.ConvertedRecords, totalCount, documents.Length));
                }
                TraceSources.Main.Instance.TraceInformation(Resources.StatisticsRecordsConversionFinished);
            }
            // Version 4 is assigned even when no document was found or converted.
            versionUpdater.CurrentVersion = 4;
            TraceSources.Main.Instance.TraceInformation(Resources.StatisticsUpdateFinished, 4);
        }
    }
}
