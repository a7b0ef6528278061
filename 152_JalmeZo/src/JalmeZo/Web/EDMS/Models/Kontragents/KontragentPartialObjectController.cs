/*
 * Stops a counterparty card from being saved when another object under the same parent already
 * holds the same value in either of two code fields. BeforeSave first reads a boolean flag from a
 * fixed object through the session's ObjectDataManager. Only when that flag is set does it read
 * both field values from the form model and pass each non-blank one to _FindInDictionaryValue.
 * That helper finds the parent, searches its children for a matching value and ignores the card
 * itself. A match throws, so the base save logic runs only when no duplicate is found.
 */
using System.Collections.Generic;


using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.DocumentCard.Models.DocumentCard;

using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Extenders;
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

namespace JalmeZo.Web.EDMS.Models.Kontragents
{
    class KontragentPartialObjectController : DocumentCardPartialViewObjectController
    {
        /// <summary>
        /// Tag of the boolean property that turns the duplicate check on; it is read from the
        /// object at _LibraryOID.
        /// </summary>
        private TPropertyTag _CheckForDuplicationTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x8700000B");
        private OID _LibraryOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000001A4278A8C31E43D8800E80BB7D0559E8");


        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="formInfo">Информация об управляемой форме</param>
        /// <param name="ApplicationController">Контролллер управляющий частичным представлением</param>
        /// <param name="partialFormModel">Модель частичного представления</param>
        public KontragentPartialObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel) : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        /// <summary>
        /// Вызывается перед сохранением объекта
        /// </summary>
        public override void BeforeSave()
        {            
            // The check runs only if the result is non-empty, its first entry carries this same
            // tag and its value is true; a missing or false value lets the save go ahead
            // unchecked.
            var params_array = _PartialFormModel.JalmeZoSession.ObjectDataManager.GetProperties(_LibraryOID, new TPropertyTag[] { _CheckForDuplicationTag });

            // Запрет повторного добавления контрагентов.
            if (params_array != null && params_array.Length > 0 && params_array[0].PropertyTag.IsEquals(_CheckForDuplicationTag) && params_array[0].Value.GetbVal())
            {

                var TaxesCodeCompany = _PartialFormModel.GetPropertyStringValue("EDMS_FIELD_TAXES_CODE_COMPANY");
                var PersonalIDCode = _PartialFormModel.GetPropertyStringValue("EDMS_FIELD_PERSONAL_ID_CODE");

                OID outOid;

                // The company code is checked before the personal code, so when both are
                // duplicated only the first error is raised; the message shows the display name of
                // the object found.
                if (!string.IsNullOrWhiteSpace(TaxesCodeCompany) && _FindInDictionaryValue(TaxesCodeCompany, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_TAXES_CODE_COMPANY, out outOid))
                {
                    throw new JalmeZoException(string.Format(Resources.CorrespondentHasExactlyIINErrorText, _PartialFormModel.JalmeZoSession.GetObjectDisplayName(outOid)));
                }

                if (!string.IsNullOrWhiteSpace(PersonalIDCode) && _FindInDictionaryValue(PersonalIDCode, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE, out outOid))
                {
                    throw new JalmeZoException(string.Format(Resources.CorrespondentHasExactlyEDRPOUErrorText, _PartialFormModel.JalmeZoSession.GetObjectDisplayName(outOid)));
                }

            }
            // Reached only when no exception was thrown above, so a rejected card never gets the
            // base save handling.
            base.BeforeSave();
        }

        /// <summary>
        /// Returns true with the first matching child that is not this card; otherwise it returns
        /// false and duplicationOID stays Unspecified.
        /// </summary>
        private bool _FindInDictionaryValue(string value, TPropertyTag valueTag, out OID duplicationOID)
        {
            duplicationOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

            OID parent;

            // A new object has no stored parent yet, so the parent comes from the object holder;
            // for an existing object the access control manager looks the parent up by the
            // object's id.
            if (_PartialFormModel.IsNew)
            {
                parent = _PartialFormModel.ObjectHolder.Parent.Id;
            }
            else
            {
                parent = _PartialFormModel.JalmeZoSession.ObjectDataManager.AccessControlManager.GetParent(_PartialFormModel.ObjectHolder.Id);
            }


            ObjectProperty prop = ObjectPropertyBuilder.Create(value, valueTag);

            ContentRestriction contentRestriction = new ContentRestriction((int)flFullString.ConstVal, valueTag, prop);

            // The single content condition on valueTag is wrapped in an OR table restriction,
            // which is then applied to the parent's children.
            TableRestriction tableRestriction3 = new TableRestriction((int)resOR.ConstVal, new object[] { contentRestriction });

            OID[] duplicationArrayOid = _PartialFormModel.JalmeZoSession.ObjectDataManager.GetChildren(
                new OID[] { parent },
                new TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Dictionary.Attributes.Documents.Tag },
                tableRestriction3, true);


            int cout = 0;

            if (duplicationArrayOid != null)
            {
                cout = duplicationArrayOid.Length;
            }

            if (cout > 0)
            {
                for (int i = 0; i < cout; i++)
                {
                    // Skipping the card's own id keeps an existing object that is saved again from
                    // matching itself.
                    if (!duplicationArrayOid[i].IsEquals(_PartialFormModel.ObjectHolder.Id))
                    {
                        duplicationOID = duplicationArrayOid[i];

                        return true;
                    }
                }                
            }

            return false;



        }





        #region IPartialViewObjectController Members
        public override string UniqueName
        {
            get 
            {
                return KontragentPartialFormInfo.FormUniqueName;
            }
        }

        #endregion
    }
}
