/*
 * Copies selected fields of a linked document onto hidden-information properties of objects whose
 * start date falls within the last 30 days. Execute finds the categories under the
 * hidden-information category and selects objects in them that have such a start date. For each
 * selected object it reads the link and five hidden values, then reads the five matching source
 * fields from the linked document. It writes only values that differ and deletes hidden values
 * whose source field is absent. Stop sets a volatile flag that Execute checks before each object,
 * so earlier objects keep their updates.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks
{
    /// <summary>
    /// Задача для обновления скрытой информации о документе
    /// </summary>
    class UpdatingHiddenInfoTask
    {
        /// <summary>
        /// Сессия пользователя из которой выполняется задача
        /// </summary>
        private ISession _Session;

        /// <summary>
        /// Флаг принудительного завершения задачи
        /// </summary>
        private volatile bool _StopRequested;

        /// <summary>
        /// Конструктор. Инициализирует внутреннюю сессию задачи.
        /// </summary>
        /// <param name="session"></param>
        public UpdatingHiddenInfoTask(ISession session)
        {
            // A null session is rejected here, so Execute can clone it without a check.
            _Session = session ?? throw new ArgumentNullException("session");
        }

        /// <summary>
        /// Запрос на принудительное завершение задачи
        /// </summary>
        public void Stop()
        {
            // This only sets the flag. The object currently being processed is finished, including
            // its writes, before the loop sees the flag.
            _StopRequested = true;
        }

        /// <summary>
        /// Выполнение задачи
        /// </summary>
        public void Execute()
        {
            // The work runs on a cloned session, which the using block disposes on every exit,
            // including the early returns below.
            using (ISession newSession = _Session.Clone())
            {
                IObjectDataManager objectDataManager = newSession.ObjectDataManager;
                List<IRestrictionHelper> listHelper = new List<IRestrictionHelper>();
                // The child categories decide which objects are examined; with none, nothing can
                // match and the pass ends.
                OID[] oids = objectDataManager.CategoriesManager.GetChildCategories(EDMS_HiddenDocumentInformation.CategoryId, false);
                if (oids == null || oids.Length == 0)
                    return;
                // The category OIDs are packed into one multi-valued OID property (type ptmvOID),
                // so a single equality restriction on ObjectCategoryOID can test against the whole
                // list.
                ObjectProperty objectProperty = new ObjectProperty();
                objectProperty.PropertyTag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID;
                objectProperty.PropertyTag.Type = DS.ptmvOID.ConstVal;
                objectProperty.Value.SetMVoidVal(oids);

                PropertyRestriction propertyRestriction = new PropertyRestriction();
                propertyRestriction.PropertyTag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID;
                propertyRestriction.PropertyValue = objectProperty;
                propertyRestriction.relop = DS.relopEQ.ConstVal;
                PropertyRestrictionHelper inCategoryLetters = new PropertyRestrictionHelper();
                inCategoryLetters.Restriction = propertyRestriction;

                // The category test is wrapped in its own AND table restriction and becomes the
                // first of the outer conditions.
                TableRestrictionHelper tableRestrictionHelper = new TableRestrictionHelper(DS.resAND.ConstVal, inCategoryLetters);
                listHelper.Add(tableRestrictionHelper);

                // This requires the start date to be present before the range checks on it apply.
                ExistRestrictionHelper existRestrictionHelper = new ExistRestrictionHelper(RoutePoint.Attributes.StartDate.Tag);
                listHelper.Add(existRestrictionHelper);

                // Both bounds are inclusive (LE and GE). For a pass started at 12:00, they keep
                // start dates from 12:00 thirty days earlier up to 12:00 now. DateTime.Now is read
                // separately for each bound.
                PropertyRestrictionHelper todayPeriodHelper = new PropertyRestrictionHelper(RoutePoint.Attributes.StartDate.Tag, DateTime.Now, DS.relopLE.ConstVal);
                listHelper.Add(todayPeriodHelper);

                PropertyRestrictionHelper last30DaysHelper = new PropertyRestrictionHelper(RoutePoint.Attributes.StartDate.Tag, DateTime.Now.AddDays(-30), DS.relopGE.ConstVal);
                listHelper.Add(last30DaysHelper);

                // All four conditions are joined by AND: category, start date present, start date
                // not after now, and start date not before 30 days ago.
                TableRestrictionHelper outgoingLettersHelper = new TableRestrictionHelper(DS.resAND.ConstVal, listHelper.ToArray());

                // An empty result ends the pass without touching any object.
                OID[] routePoints = objectDataManager.GetObjectsInContainers(null, outgoingLettersHelper.GetTableRestriction(), new SortOrderSet());
                if (routePoints == null || routePoints.Length == 0)
                    return;


                foreach (OID routePoint in routePoints)
                {
                    // Returning here still disposes the cloned session through the using block.
                    if (_StopRequested)
                        return;
                    // The tags are requested in a fixed order, and the code below reads the
                    // results by position: 0 is the link, 1 content, 2 index, 3 correspondent, 4
                    // registration date, 5 registration number.
                    ObjectProperty[] currentProperties = objectDataManager.GetProperties(routePoint, new TPropertyTag[]
                        {
                            RoutePoint.Attributes.LinkedDocument.Tag,
                            Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_HiddenDocumentInformation.HiddenDocumentContent,
                            Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_HiddenDocumentInformation.HiddenDocumentIndex,
                            Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_HiddenDocumentInformation.HiddenKorrespondent,
                            Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_HiddenDocumentInformation.HiddenRegistrationDate,
                            Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_HiddenDocumentInformation.HiddenRegistrationNumber
                    });
                    // An object whose read fails or returns any other count is skipped without
                    // changes.
                    if (currentProperties != null && currentProperties.Length == 6)
                    {
                        OID letter = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                        // A returned tag that differs from the requested one is treated as an
                        // absent value; an object without a link is skipped.
                        if (RoutePoint.Attributes.LinkedDocument.Tag.IsEquals(currentProperties[0].PropertyTag))
                        {
                            letter = currentProperties[0].Value.GetoidVal();

                            // Each hidden value starts from a default (empty string, Unspecified
                            // OID, DateTime.MinValue) and gets an Exist flag. The flag decides
                            // deletion later, and the default is what the source is compared with.
                            // As a result, a source value equal to the default, such as empty
                            // content, is not written when no hidden value exists.
                            string content = string.Empty;
                            bool contentExist = false;
                            if (Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_HiddenDocumentInformation.HiddenDocumentContent.IsEquals(currentProperties[1].PropertyTag))
                            {
                                content = currentProperties[1].Value.GetstrVal();
                                contentExist = true;
                            }

                            string index = string.Empty;
                            bool indexExist = false;
                            if (Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_HiddenDocumentInformation.HiddenDocumentIndex.IsEquals(currentProperties[2].PropertyTag))
                            {
                                index = currentProperties[2].Value.GetstrVal();
                                indexExist = true;
                            }

                            OID korrespondent = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                            bool korrespondentExist = false;
                            if (Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_HiddenDocumentInformation.HiddenKorrespondent.IsEquals(currentProperties[3].PropertyTag))
                            {
                                korrespondent = currentProperties[3].Value.GetoidVal();
                                korrespondentExist = true;
                            }

                            DateTime registrationDate = DateTime.MinValue;
                            bool registrationDateExist = false;
                            if (Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_HiddenDocumentInformation.HiddenRegistrationDate.IsEquals(currentProperties[4].PropertyTag))
                            {
                                // The stored time is read as a FILETIME and converted to local
                                // time, the same way as the linked document's date below, so the
                                // two compare in the same form.
                                registrationDate = DateTime.FromFileTime(currentProperties[4].Value.GettVal()).ToLocalTime();
                                registrationDateExist = true;
                            }

                            string registrationNumber = string.Empty;
                            bool registrationNumberExist = false;
                            if (Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_HiddenDocumentInformation.HiddenRegistrationNumber.IsEquals(currentProperties[5].PropertyTag))
                            {
                                registrationNumber = currentProperties[5].Value.GetstrVal();
                                registrationNumberExist = true;
                            }

                            // The five source fields are read from the linked document in an order
                            // that matches hidden slots 1 to 5 above, and they are read by
                            // position.
                            ObjectProperty[] newProperties = objectDataManager.GetProperties(letter, new TPropertyTag[]
                            {
                            Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Content.Tag,
                            Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter.PR_REGNUMBER_SOURCE,                               
                            Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT,                               
                            Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DATE_CREATION,                               
                            Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter.PR_REGNUMBER
                            });

                            // The exact count is required again; otherwise this object is left
                            // unchanged.
                            if (newProperties != null && newProperties.Length == 5)
                            {
                                // Changes are collected first, so all writes for the object happen
                                // together inside one lock-ignoring scope.
                                List<ObjectProperty> newValues = new List<ObjectProperty>();
                                List<TPropertyTag> propToDelete = new List<TPropertyTag>();
                                if (Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Content.Tag.IsEquals(newProperties[0].PropertyTag))
                                {
                                    string newContent = newProperties[0].Value.GetstrVal();
                                    // CompareTo returns zero only for equal strings, so any
                                    // nonzero result counts as a change and is written.
                                    if (newContent.CompareTo(content) != 0)
                                        newValues.Add(ObjectPropertyBuilder.Create(newContent, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_HiddenDocumentInformation.HiddenDocumentContent));
                                }
                                else if (contentExist)
                                {
                                    propToDelete.Add(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_HiddenDocumentInformation.HiddenDocumentContent);
                                }

                                // Each field has three outcomes: a set, a delete, or nothing. For
                                // example, a hidden index "A-1" with source "A-2" becomes a set to
                                // "A-2". No source index with a hidden "A-1" becomes a delete.
                                // Equal values produce nothing.
                                if (Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter.PR_REGNUMBER_SOURCE.IsEquals(newProperties[1].PropertyTag))
                                {
                                    string newIndex = newProperties[1].Value.GetstrVal();
                                    if (newIndex.CompareTo(index) != 0)
                                        newValues.Add(ObjectPropertyBuilder.Create(newIndex, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_HiddenDocumentInformation.HiddenDocumentIndex));
                                }
                                else if (indexExist)
                                {
                                    propToDelete.Add(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_HiddenDocumentInformation.HiddenDocumentIndex);
                                }

                                if (Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT.IsEquals(newProperties[2].PropertyTag))
                                {
                                    OID newOID = newProperties[2].Value.GetoidVal();
                                    // OIDs are compared with IsEquals; an unchanged correspondent
                                    // adds nothing.
                                    if (!newOID.IsEquals(korrespondent))
                                        newValues.Add(ObjectPropertyBuilder.Create(newOID, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_HiddenDocumentInformation.HiddenKorrespondent));
                                }
                                else if (korrespondentExist)
                                {
                                    propToDelete.Add(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_HiddenDocumentInformation.HiddenKorrespondent);
                                }

                                if(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DATE_CREATION.IsEquals(newProperties[3].PropertyTag))
                                {
                                    DateTime newRegDate = DateTime.FromFileTime(newProperties[3].Value.GettVal()).ToLocalTime();
                                    // DateTime.Equals compares ticks, so a date that differs by
                                    // even a fraction of a second is written.
                                    if (!newRegDate.Equals(registrationDate))
                                        newValues.Add(ObjectPropertyBuilder.Create(newRegDate, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_HiddenDocumentInformation.HiddenRegistrationDate));
                                }
                                else if (registrationDateExist)
                                {
                                    propToDelete.Add(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_HiddenDocumentInformation.HiddenRegistrationDate);
                                }

                                if (Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter.PR_REGNUMBER.IsEquals(newProperties[4].PropertyTag))
                                {
                                    string newRegNumber = newProperties[4].Value.GetstrVal();
                                    if (newRegNumber.CompareTo(registrationNumber) != 0)
                                        newValues.Add(ObjectPropertyBuilder.Create(newRegNumber, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_HiddenDocumentInformation.HiddenRegistrationNumber));
                                }
                                else if (registrationNumberExist)
                                {
                                    propToDelete.Add(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_HiddenDocumentInformation.HiddenRegistrationNumber);
                                }

                                // The writes happen inside the scope returned by
                                // BeginIgnoreObjectLocks, which ends when the using block disposes
                                // it.
                                using (objectDataManager.BeginIgnoreObjectLocks())
                                {
                                    // Sets are applied before deletes. No tag can appear in both
                                    // lists, because each field adds to at most one of them.
                                    if (newValues.Count > 0)
                                        objectDataManager.SetProperties(routePoint, newValues.ToArray());
                                    if (propToDelete.Count > 0)
                                    {
                                        List<OID> oidsToDel = new List<OID>();
                                        oidsToDel.Add(routePoint);
                                        List<TPropertyTag[]> propTagsToDel = new List<TPropertyTag[]>();
                                        propTagsToDel.Add(propToDelete.ToArray());
                                        // DeleteProperties takes parallel arrays: an object list
                                        // and, at the same index, the tags to remove from that
                                        // object. Here each array holds one entry.
                                        objectDataManager.DeleteProperties(oidsToDel.ToArray(), propTagsToDel.ToArray());
                                    }
                                }
                            }
                        }
                    }

                }

            }

        }
    }
}
