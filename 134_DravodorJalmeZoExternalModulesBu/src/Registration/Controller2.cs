using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events;
using DS;
using DS.Events;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Helpers;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using ReservedNumber = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.ReservedNumber;
using PriorityNumber = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Helpers.PriorityNumber;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    class Controller2 : EventControllerBase
    {
        #region Constructor
        public Controller2(ApplicationServer.ISession serverSession, IDepartmentCache departmentCache, INumeratorsCache numeratorsCache) :
            base(serverSession, "Registration.Controller2", TraceSources.Registration.Instance)
        {
            _DepartmentCache = departmentCache;
            _NumeratorsCache = numeratorsCache;

            _CheckRegNumber = new CheckRegNumber(_Session);
        }
        #endregion
        #region Things to override in a derived class
        protected override bool _AutoSubscribeByBusinessLogic
        {
            get { return false; }
        }
        #endregion
        //-----------------------------------------------------------------------------------------------

        #region Variables
        IDepartmentCache _DepartmentCache;
        INumeratorsCache _NumeratorsCache;
        CheckRegNumber _CheckRegNumber;

        TagSet _MonitoredProperties = new TagSet(Schema.RegistrationRecord.Attributes.RegDate.Tag, Schema.RegistrationRecord.Attributes.RegNumber.Tag);
        #endregion

        #region Protected Methods Called By JalmeZo Server
        protected override void _OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, _Event[] events)
        {
        }
        // ----------------------------------------------------------------------
        protected override void _OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, _Event[] events)
        {
            // The arrays are parallel: index i in containerTags, parentCategoryOIDs, objectOIDs
            // and events describes the same removal, so they must all have the same length.
            for (int i = 0; i < containerTags.Length; i++)
            {
                TPropertyTag tag = containerTags[i];
                _Event ev = events[i];

                // триггер на удаление резервного номера из удаленного документа
                // обрабатываем для случаев удалени¤ объекта и удалени¤ операции ассоциации
                if (ev.Info.Discriminator == EventTypeEnum.eChildRemoved 
                    || ev.Info.Discriminator == EventTypeEnum.eChildRefDeleted)
                { 
                    // берем все события удалени¤ всех объектов в иерархию которых входит объект резервного номера
                    // (то есть события по которым может быть сотоворен резервный номер)
                    if (tag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Numerator.Attributes.ReservedNumbers.Tag) &&
                        parentCategoryOIDs[i].IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Numerator.Category.OID))
                    {
                        // удал¤ем резервный номер
                        TraceSources.Main.Instance.TraceInformation("Removed number before del " + objectOIDs[i] .ToStringRepresentation());
                        _Session.ObjectDataManager.DeleteObjects(new OID[] { objectOIDs[i] }); // удал¤ем резервный номер если он есть
                    }
                }
                
                // This branch is separate from the one above, so an event is tested against both
                // and only the discriminator decides which applies.
                if (ev.Info.Discriminator == EventTypeEnum.eChildRemoved)
                {
                    // handle Remove child to delete last number and reservations
                    // триггер на удаление регистрационной записи при удалении версии документа
                    ChildRemoved remEvent = ev.Info.GetaChildRemoved();
                    var rValue = remEvent.ObjectProperties;

                    // Only a valid category union with at least one captured property is
                    // processed; without the captured values there is nothing to read the
                    // registration data from.
                    if (remEvent.ObjectCategory.Discriminator && rValue != null && rValue.Length > 0)
                    {

                        OID removedObjectCategory = remEvent.ObjectCategory.GetValueCategory();

                        // Both checks accept subcategories, so derived document types and derived
                        // reserved number types take these branches too.
                        bool isDocument = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(removedObjectCategory, Schema.Document.Category.OID);
                        bool isResNumber = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(removedObjectCategory, ReservedNumber.Category.OID);

                        if (isDocument)
                        {
                            // получим из коллекции изменений регистрационую запись и дату ее регистрации

                            var regDateValue = rValue.SingleOrDefault(x => x.PropertyTag.IsEquals(Schema.RegistrationRecord.Attributes.RegDate.Tag));

                            // SingleOrDefault returns a default value when the tag is absent, so
                            // the tag is compared again to tell a real value from that default. It
                            // throws if the tag occurs more than once.
                            if (regDateValue.PropertyTag.IsEquals(Schema.RegistrationRecord.Attributes.RegDate.Tag))
                            {
                                // A period of zero, or a missing setting, still lets a
                                // registration made at or after this moment count as recent.
                                int period = 0;
                                var periodValue = _Session.ObjectDataManager.GetProperties(Settings.OID, Settings.Attributes.PeriodOfReturningNumbersWhenDeletingRegistration.Tag);

                                // This assumes GetProperties returns at least one element; the tag
                                // check only guards against a returned value for a different
                                // property.
                                var p= periodValue[0];
                                if (PropertyTag.Equals(p.PropertyTag, Settings.Attributes.PeriodOfReturningNumbersWhenDeletingRegistration.Tag))
                                    period = periodValue[0].Value.GetlVal();

                                // The date is stored as a Windows file time, so it is converted
                                // back and compared in local time, the same as DateTime.Now.
                                DateTime regDate = DateTime.FromFileTime(regDateValue.Value.GettVal()).ToLocalTime();

                                // текущую дату минус количество дней то получим дату регистрации старее чем указано 
                                // значить удаление документа ранее разрешенного подходить не будет, и резервный номер не создадим 
                                if (DateTime.Now.AddDays(-period) <= regDate)
                                {
                                    // The number goes back to the numerator of the department the
                                    // document was registered in, found from the department and
                                    // the document category.
                                    var depValue= rValue.SingleOrDefault(x => x.PropertyTag.IsEquals(Schema.Document.Attributes.RegDepartment.Tag));

                                    if (depValue.PropertyTag.IsEquals(Schema.Document.Attributes.RegDepartment.Tag))
                                    {
                                        // найдем по отделу и категории документа нумератор для резервирования номера
                                        OID numeratorOID = _NumeratorsCache.GetNumeratorOID(depValue.Value.GetoidVal(), removedObjectCategory);
                                        // When no numerator matches this department and category,
                                        // nothing is returned to the pool.
                                        if (!numeratorOID.IsEmptyOrUnspecified())
                                        {
                                            PriorityNumber reservation = new PriorityNumber(_Session);
                                            reservation.CreatePriorityNumber(rValue, numeratorOID);
                                        }
                                    }
                                }
                            }

                            // Necessary to clean up registration info at the document(some logic in Implementation),
                            // but the RegistrationRecord version object is exists

                            var regRecordValue = rValue.SingleOrDefault(x => x.PropertyTag.IsEquals(Schema.Document.Attributes.RegistrationRecords.Tag));
                            // and EntryStorages are presented in a single value property
                            if (regRecordValue.PropertyTag.IsEquals(Schema.Document.Attributes.RegistrationRecords.Tag))
                            {
                                // The registration records of the removed version are taken out of
                                // the entry storage as well, so they do not stay listed there.
                                OID[] objectRemovedFromStorages = regRecordValue.Value.GetMVoidVal();
                                _Session.ObjectDataManager.RemoveChildren(EntryStorage.OID, EntryStorage.Attributes.Entries.Tag, objectRemovedFromStorages);
                            }
                        }
                        // This is not an else branch: a category that inherits from both types
                        // would run both blocks for the same event.
                        if (isResNumber)
                        {
                            // далее ветка создает резервный номер при удалении действующего(или резервного?) номера из категории Зарезервированные номера (ReservedNumbers)   
                            // для этого контроллера она должа отрабьотать только в первом случае с документом!
                            // но этот контроллер отрабатывает и в втором случае с резервным номером и повторно создаст его это плохо
                            // и в его задачу входит заполнить резервный номер документа и заполнить ссылку у документа на этот номер и номер
                            // примечательно то что глобально этот контроллер не понимает штатный он создаст номера или из sql скрипта

                            var numberValue = rValue.SingleOrDefault(x => x.PropertyTag.IsEquals(ReservedNumber.Attributes.Number.Tag));
                            // The four values are read independently; each one is used only if its
                            // tag check below finds it in the captured properties.
                            var numeratorValue = rValue.SingleOrDefault(x => x.PropertyTag.IsEquals(ReservedNumber.Attributes.Numerator.Tag));
                            var docValue = rValue.SingleOrDefault(x => x.PropertyTag.IsEquals(ReservedNumber.Attributes.Document.Tag));
                            var isUsedValue = rValue.SingleOrDefault(x => x.PropertyTag.IsEquals(ReservedNumber.Attributes.Used.Tag));

                            // если резервный номер не был использован (а это определяет триггер!) то его можно возвращать обратно в нумератор!
                            if (!isUsedValue.PropertyTag.IsEquals(ReservedNumber.Attributes.Used.Tag) // резервный номер не иструзован
                                && numberValue.PropertyTag.IsEquals(ReservedNumber.Attributes.Number.Tag)
                                && numeratorValue.PropertyTag.IsEquals(ReservedNumber.Attributes.Numerator.Tag))
                            {
                                // The freed number is returned to its own numerator as a priority
                                // number, so it can be issued again before new numbers are.
                                PriorityNumber reservation = new PriorityNumber(_Session);
                                reservation.CreatePriorityNumber(numberValue.Value.GetlVal(), numeratorValue.Value.GetoidVal());
                            }

                            // далее ветка может отработать только в первом случае когда номер страого действующего
                            // в другом случае (когда удаляется резервный номер) она подавится в '.ExecuteNonQuery()'
                            // в котором для нумераторов если их фильтро настроен неправильно и кол-во максимальных номеров равно 1
                            // и действующий номер останется в одном экземпляре то при вставке второго резевртного он отвалит ошибку по уникальному индексу
                            if (!isUsedValue.PropertyTag.IsEquals(ReservedNumber.Attributes.Used.Tag) // резервный номер не иструзован
                                && docValue.PropertyTag.IsEquals(ReservedNumber.Attributes.Document.Tag))
                            {
                                // resetting registred document's reserved number
                                OID documentOID = docValue.Value.GetoidVal();
                                // The document is changed through a cloned session that ignores
                                // object locks, so another user holding the document does not
                                // block the reset.
                                using (var writeSession = _Session.Clone())
                                {
                                    using (writeSession.ObjectDataManager.BeginIgnoreObjectLocks())
                                    {
                                        TPropertyTag[] requiredProps = new TPropertyTag[]{
                                            Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema.Document.Attributes.ReservedNumber.Tag, 
                                            Schema.RegistrationRecord.Attributes.RegNumberInt.Tag, 
                                            Schema.RegistrationRecord.Attributes.RegNumber.Tag
                                        };
                                        // The reserved number link, the integer number and the
                                        // formatted number are removed together, so the document
                                        // does not keep only part of its registration.
                                        writeSession.ObjectDataManager.DeleteProperties(new OID[] { documentOID }, new TPropertyTag[][] { requiredProps });
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This is a registration record handler: when its date or number changes, the first record
        /// of a document passes those values on to the document itself.
        /// </summary>
        protected override void _OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
        {
            // objectOIDs, objectCategoryOIDs and modifiedTags are parallel arrays indexed by i;
            // modifiedTags[i] lists every tag changed on that object.
            for (int i = 0; i < modifiedTags.Length; i++)
            {
                for (int j = 0; j < modifiedTags[i].Length; j++)
                {
                    if(_MonitoredProperties.Contains(modifiedTags[i][j]))
                        // Event at modify of Document property "Registration info"
                    {
                        if (objectCategoryOIDs[i].IsEquals(Schema.RegistrationRecord.Category.OID))
                        {
                            // The values are read back by position: index 0 is the number, 1 the
                            // date, 2 the linked document, in the order of the tag array.
                            ObjectProperty[] propValues = _Session.ObjectDataManager.GetProperties(objectOIDs[i],
                                new TPropertyTag[] { Schema.RegistrationRecord.Attributes.RegNumber.Tag, Schema.RegistrationRecord.Attributes.RegDate.Tag, Schema.RegistrationRecord.Attributes.LinkedDocument.Tag });
                            
                            if (propValues != null && propValues.Length > 0)
                            {
                                OID linkedDocument = ApplicationServer.Converters.OID.Unspecified;
                                List<ObjectProperty> watchedValues = new List<ObjectProperty>();

                                // Each position is checked against its tag because a missing
                                // property may come back as a different entry.
                                if (propValues[2].PropertyTag.IsEquals(Schema.RegistrationRecord.Attributes.LinkedDocument.Tag))
                                {
                                    linkedDocument = propValues[2].Value.GetoidVal();
                                }
                                if (propValues[1].PropertyTag.IsEquals(Schema.RegistrationRecord.Attributes.RegDate.Tag))
                                {
                                    watchedValues.Add(propValues[1]);
                                }
                                if (propValues[0].PropertyTag.IsEquals(Schema.RegistrationRecord.Attributes.RegNumber.Tag))
                                {
                                    watchedValues.Add(propValues[0]);
                                }

                                // Only the first registration record of the document updates it,
                                // so a later record cannot overwrite the number and date shown on
                                // the document.
                                if (_CheckRegNumber.IsFirstRecord(linkedDocument, objectOIDs[i]))
                                {
                                    using (var writeSession = _Session.Clone())
                                    {
                                        using (writeSession.ObjectDataManager.BeginIgnoreObjectLocks())
                                        {
                                            writeSession.ObjectDataManager.SetProperties(linkedDocument, watchedValues.ToArray());
                                        }
                                    }
                                    // The document is written once per object, even when both the
                                    // number and the date changed.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
