/*
 * Drives the editing form for one correspondent record inside a document's multiside sending list.
 * BeforeLoad reads the sibling records under the same parent to prefill the order number and to
 * decide whether the parallel flag may be changed, and hands both to the view as partial form
 * properties. BeforeSave reads those properties back, checks the chosen correspondent against the
 * sibling records and against the correspondent's own card, then writes the display name and order
 * onto the record before the base save runs. AfterLoad and BeforeSave both force edit-only mode.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Models;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.DocumentCard;
using DS;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

using static Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Kontragent;
using ISessionHolder = Dravodor.JalmeZo.ObjectModel.Data.ISessionHolder;
using JalmeZoException = Dravodor.JalmeZo.ApplicationServer.JalmeZoException;

namespace JalmeZo.Web.Vchasno.Models
{
    public class MultisideRecordPartialObjectController : BasePartialViewObjectController
    {
        public MultisideRecordPartialObjectController(IFormInfo formInfo, ApplicationController ApplicationController,
            PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        public override void AfterLoad()
        { 
            base.AfterLoad();
            // Set after base.AfterLoad, so whatever mode the base chose is replaced and the record
            // form always opens as edit-only.
            _PartialFormModel.EditMode = EditMode.EditOnly;
        }

        public override void BeforeLoad()
        {
            base.BeforeLoad();
            // Siblings are requested sorted on creation time, so children[0] and
            // children[children.Length - 1] below are the first and last records in that ordering.
            var sortOrderSet = new DS.SortOrderSet();
            sortOrderSet.SortOrders = new DS.SortOrder[1];
            sortOrderSet.SortOrders[0].Order = 0;
            sortOrderSet.SortOrders[0].SortProperty.SetPropertyTag(PropertyTags.ObjectCreationTime);
            // Reads every record attached under the parent document's Records attribute; the
            // result may be null or empty, and each branch below checks for that before indexing.
            var children = ((ISessionHolder)_PartialFormModel.ObjectHolder).Session.ObjectDataManager.GetChildren(
            new[] { _PartialFormModel.ObjectHolder.Parent.Id },
            new[] { Document.Attributes.Records.Tag },
            new DS.TableRestriction(), 
            sortOrderSet);

            // Default is "false", meaning the parallel flag stays editable; the branches below
            // only ever switch it to "true", so a new first record and a lone existing record keep
            // it editable.
            _PartialFormModel.SetPartialPropertyValue(MultisideRecordPartialFormInfo.FormUniqueName, MultisideRecordPartialFormInfo.IsParallelDisabledProperyName, "false");

            if (_PartialFormModel.IsNew)
            {
                // создание новой записи рассылки

                if (children == null || children.Length == 0) // если рассылка создается первый раз
                {
                    // The first record of the list starts the sequence at order 1.
                    _PartialFormModel.SetPartialPropertyValue(MultisideRecordPartialFormInfo.FormUniqueName, MultisideRecordPartialFormInfo.OrderProperyName, "1");
                }
                else // если рассылка не первый раз
                {
                    _PartialFormModel.SetPartialPropertyValue(MultisideRecordPartialFormInfo.FormUniqueName, MultisideRecordPartialFormInfo.IsParallelDisabledProperyName, "true");

                    // проверка, есть ли уже в рассылке параллельная
                    var orderPropTemp = ((ISessionHolder)_PartialFormModel.ObjectHolder).Session.ObjectDataManager.GetProperties(children[0], new DS.TPropertyTag[] { CorrespondentRecord.Attributes.IsParallel.Tag });

                    bool isParallel = false;
                    // Only an entry that carries the requested IsParallel tag is read as a value;
                    // any other result leaves isParallel false and the order branch is taken.
                    if (orderPropTemp != null && orderPropTemp.Length > 0 && orderPropTemp[0].PropertyTag.IsEquals(CorrespondentRecord.Attributes.IsParallel.Tag))
                    {
                        isParallel = orderPropTemp[0].Value.GetbVal();
                    }

                    if (isParallel) // если есть
                    {
                        // Only the first sibling decides: if it is parallel, the new record is
                        // marked parallel too and no order number is prefilled.
                        _PartialFormModel.ObjectHolder[CorrespondentRecord.Attributes.IsParallel.Tag].BoolValue = true;
                    }
                    else // нету параллельной - считаем следующий порядковый номер относительно уже существующих записей
                    {
                        // The last sibling in creation-time order supplies the base for the next
                        // number.
                        var orderProp = ((ISessionHolder)_PartialFormModel.ObjectHolder).Session.ObjectDataManager.GetProperties(children[children.Length - 1], new DS.TPropertyTag[] { CorrespondentRecord.Attributes.Order.Tag });
                        if (orderProp != null && orderProp.Length > 0 && orderProp[0].PropertyTag.IsEquals(CorrespondentRecord.Attributes.Order.Tag))
                        {
                            int tmpOrderVal = orderProp[0].Value.GetlVal();
                            // Example: the last sibling has order 3, so the form is prefilled with
                            // "4". If that sibling has no order value, nothing is prefilled and
                            // the order field stays empty.
                            tmpOrderVal++;
                            _PartialFormModel.SetPartialPropertyValue(MultisideRecordPartialFormInfo.FormUniqueName, MultisideRecordPartialFormInfo.OrderProperyName, tmpOrderVal.ToString());
                        }
                    }
                }
            }
            else
            {
                // With more than one record in the list the parallel flag of an existing record is
                // locked; when the record is alone it can still be toggled.
                if (children != null && children.Length > 1)
                {
                    _PartialFormModel.SetPartialPropertyValue(MultisideRecordPartialFormInfo.FormUniqueName, MultisideRecordPartialFormInfo.IsParallelDisabledProperyName, "true");
                }
                // редактирование существующей записи
                if (_PartialFormModel.ObjectHolder[CorrespondentRecord.Attributes.Order.Tag].Exists)
                {
                    // The stored integer order is copied into the form as a string; with no stored
                    // value the field stays empty, which BeforeSave turns into deleting the Order
                    // attribute.
                    _PartialFormModel.SetPartialPropertyValue(MultisideRecordPartialFormInfo.FormUniqueName, MultisideRecordPartialFormInfo.OrderProperyName, _PartialFormModel.ObjectHolder[CorrespondentRecord.Attributes.Order.Tag].IntValue.ToString());
                }
            }

           

            
        }

        /// <summary>
        /// Every validation failure here throws a JalmeZoException before base.BeforeSave is
        /// reached, so none of the later writes or base logic run for a rejected record.
        /// </summary>
        public override void BeforeSave()
        {
            // установка режима 
            _PartialFormModel.EditMode = EditMode.EditOnly;

            string selectedCorrespondent = string.Empty;
            object corrValue = null;
            // The Correspondent form value is expected as a string array whose first element is
            // the selected identifier; a value of any other type fails the cast, the exception is
            // swallowed and the empty selection is rejected below.
            if (_PartialFormModel.Properties.TryGetValue("Correspondent", out corrValue))
            {
                try
                {
                    var corrValueArray = (string[])corrValue;
                    if (corrValueArray != null && corrValueArray.Length > 0)
                    {
                        selectedCorrespondent = corrValueArray[0];
                    }
                }
                catch
                {
                }
            }

            if (string.IsNullOrEmpty(selectedCorrespondent))
            {
                throw new JalmeZoException(Resources.YouMustSpecifyTheCorrespondentErrorText);
            }

            // An identifier that converts to an empty or unspecified OID is rejected with the same
            // message as a missing selection.
            var contragentOID = selectedCorrespondent.ToOID();
            if (contragentOID.IsEmptyOrUnspecified())
            {
                throw new JalmeZoException(Resources.YouMustSpecifyTheCorrespondentErrorText);
            }

            // проверяем, выбранный корреспондент не являлся ранее адресатом в какой-либо другой записи с тем же набором параметров рассылки
            _CheckSelectedCorrespondent(contragentOID);

            // The record's display name is built from the SendingToText resource format, filled
            // with the correspondent's display name from the session.
            _PartialFormModel.ObjectHolder[PropertyTags.DisplayName].StringValue = 
                                                                string.Format(Resources.SendingToText, ((ISessionHolder)_PartialFormModel.ObjectHolder).Session.GetObjectDisplayName(contragentOID));

            var order = _PartialFormModel.GetPartialPropertyStringValue(MultisideRecordPartialFormInfo.FormUniqueName, MultisideRecordPartialFormInfo.OrderProperyName);
            if (!string.IsNullOrEmpty(order)) // если порядковый номер задан
            {
                try
                {
                    int numOrder = 0;
                    // A non-numeric order string makes TryParse fail, which leaves the stored
                    // Order attribute unchanged instead of failing the save.
                    if (Int32.TryParse(order, out numOrder))
                    {
                        _PartialFormModel.ObjectHolder[CorrespondentRecord.Attributes.Order.Tag].IntValue = numOrder;
                    }
                }
                catch
                {
                }
            }
            else // иначе - атрибут нужно удалить
            {
                _PartialFormModel.ObjectHolder[CorrespondentRecord.Attributes.Order.Tag].DeleteValue();
            }

            // Runs last so the base logic sees the display name and order already written onto the
            // record.
            base.BeforeSave();
        }

        // проверяем, был ли уже выбранный корреспондент ранее выбран как адресат в какой-либо записи этой рассылки с тем же набором параметров рассылки
        void _CheckSelectedCorrespondent(DS.OID selectedCorrOID)
        {
            // Siblings are read again here without sorting, since only their correspondents matter
            // for the duplicate check.
            var children = ((ISessionHolder)_PartialFormModel.ObjectHolder).Session.ObjectDataManager.GetChildren(
            new[] { _PartialFormModel.ObjectHolder.Parent.Id },
            new[] { Document.Attributes.Records.Tag },
            new DS.TableRestriction(), 
            new DS.SortOrderSet());

            // The selected OID lands in this list only when some record other than the one being
            // edited holds it, which is exactly the case the Contains check below rejects; other
            // correspondents added here never match.
            List<DS.OID> usedCorrs = new List<DS.OID>();

            if (children != null && children.Length > 0)
            {
                var corrs = ((ISessionHolder)_PartialFormModel.ObjectHolder).Session.ObjectDataManager.GetProperties(children, new DS.TPropertyTag[] { CorrespondentRecord.Attributes.Correspondent.Tag });

                // Results are used only when there is one entry per child, so corrs[i] lines up
                // with children[i]; with any other count the duplicate check finds nothing.
                if (corrs != null && corrs.Length == children.Length)
                {
                    for(int i=0;i<children.Length;i++)
                    {
                        if (corrs[i] !=null && corrs[i].Length > 0 && corrs[i][0].PropertyTag.IsEquals(CorrespondentRecord.Attributes.Correspondent.Tag))
                        {
                            var corrOID = corrs[i][0].Value.GetoidVal();
                            if (!corrOID.IsEquals(selectedCorrOID))
                            {
                                usedCorrs.Add(corrOID);
                                continue;
                            }
                            // The same correspondent on this very record is allowed, so re-saving
                            // a record without changing its correspondent passes.
                            if (!children[i].IsEquals(_PartialFormModel.ObjectHolder.Id))
                            {
                                usedCorrs.Add(corrOID);
                                continue;
                            }
                        }
                    }
                }
            }

            if (usedCorrs.Contains(selectedCorrOID))
            {
                throw new JalmeZoException(Resources.CannotSelectCorrText);
            }

            // делаем проверку по корреспонденту
            // * должен быть заполнен код ЕДРПОУ-ИНН
            // ** должна быть заполнена почта для сервиса Вчасно
            // *** если почта для сервиса Вчасно не заполнена, почта должна быть заполнена в справочнике
            var corrProps = ((ISessionHolder)_PartialFormModel.ObjectHolder).Session.ObjectDataManager.GetProperties(
                selectedCorrOID, 
                new DS.TPropertyTag[] { 
                    Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE, 
                    Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Kontragent.Attributes.MailboxForVchasno.Tag, 
                    Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Kontragent.PR_EMAIL_ADDRESS 
                });

            // Exactly three entries are expected, one per requested tag in request order:
            // identification code, Vchasno mailbox, general e-mail address.
            if (corrProps == null || corrProps.Length != 3)
            {
                throw new JalmeZoException(string.Format(Resources.FailedGetPropsCorrError, ((ISessionHolder)_PartialFormModel.ObjectHolder).Session.GetObjectDisplayName(selectedCorrOID)));
            }

            // An entry whose tag differs from the requested one is treated as a value that is not
            // filled, which makes the identification code mandatory.
            if (!corrProps[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE))
            {
                throw new JalmeZoException(Resources.NotFilledCodeInCorrError);
            }

            // This fails only when neither the Vchasno mailbox nor the general e-mail address came
            // back with its own tag, so either one is enough to pass.
            if (!corrProps[1].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Kontragent.Attributes.MailboxForVchasno.Tag) && !corrProps[2].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Kontragent.PR_EMAIL_ADDRESS))
            {
                throw new JalmeZoException(Resources.MailboxNotFilledError);
            }
        }
    }
}
