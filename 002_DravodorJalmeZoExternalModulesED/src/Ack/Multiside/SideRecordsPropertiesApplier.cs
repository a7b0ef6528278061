/*
 * Copies a result file name from a main record to the other records that refer to it as their
 * multiside main record. The message is taken from the main record's ParentObjectOID. Its Records
 * children are filtered to those whose MultisideMainRecordID equals the main record ID's string
 * form. Every matching row then receives the same ResultUniqueFileName in one batch write.
 */
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Ack.Multiside
{
    class SideRecordsPropertiesApplier : ISideRecordsPropertiesApplier
    {
        public SideRecordsPropertiesApplier()
        {
        }

        /// <summary>
        /// Takes the object data manager as a parameter instead of holding one, so the caller
        /// decides which manager and transaction context the write uses.
        /// </summary>
        public void ApplyUniqueFileNameToSideRecords(IObjectDataManager obj, DS.OID mainRecordID, string fileNameUniqueKey)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj));
            }
            if (mainRecordID.IsEmptyOrUnspecified())
            {
                throw new ArgumentException(nameof(mainRecordID), nameof(mainRecordID));
            }
            if (string.IsNullOrEmpty(fileNameUniqueKey))
            {
                throw new ArgumentNullException(nameof(fileNameUniqueKey));
            }
            DS.ObjectProperty[] props = obj.GetProperties(mainRecordID, new []
            {
                PropertyTags.ParentObjectOID
            });
            if (props == null)
            {
                throw new ApplicationServer.ObjectDataManagment.ObjectNotExists("mainRecordID:" + mainRecordID.ToStringRepresentation());
            }
            if (!props[0].PropertyTag.IsEquals(ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID))
            {
                throw new ApplicationException("mainRecordID:" + mainRecordID.ToStringRepresentation() + " has no parent");
            }
            // The parent of the main record is the object whose Records table is searched.
            var messageID = props[0].Value.GetoidVal();
            var mainRecordIdStr = mainRecordID.ToStringRepresentation(); //на будущее. Почти всегда один multiside документ посылается только одному абоненту. значит это лишние расходы.

            // The filter compares against the string form of the ID, so side records must store
            // MultisideMainRecordID as that same representation.
            var restrictions = new IRestrictionHelper[] {
                new PropertyRestrictionHelper(BaseRecord.Attributes.MultisideMainRecordID.Tag, mainRecordIdStr, relopEQ.ConstVal)
            };
            var restrictionHelper = new TableRestrictionHelper(resAND.ConstVal, restrictions);
            var rowsWithEqualMainRecordID = obj.GetChildren(new[] { messageID }, new[] { DocumentOutgoing.Attributes.Records.Tag }, restrictionHelper);
            // With no matching rows the method returns without writing anything.
            if (rowsWithEqualMainRecordID == null || rowsWithEqualMainRecordID.Length == 0)
            {
                return;
            }
            var prop = ObjectPropertyBuilder.Create(fileNameUniqueKey, BaseRecord.Attributes.ResultUniqueFileName.Tag);
            var propsForSameFileName = new[] { prop };
            // Each row gets a reference to the same one-element array. For 3 matching rows,
            // propsArray holds 3 entries pointing at that array, and SetProperties pairs row i
            // with entry i.
            var propsArray = new DS.ObjectProperty[rowsWithEqualMainRecordID.Length][] ;
            for (int i = 0; i< rowsWithEqualMainRecordID.Length; i++)
            {
                //а это система которая позволяет сохранять разное состояние одного и того же свойства для лноги/таблицы.
                //Она не работает во времени и будет испортена позднее(а возможно и раньше) самими же пользователями
                propsArray[i] = propsForSameFileName;
            }
            obj.SetProperties(rowsWithEqualMainRecordID, propsArray);
        }
    }
}
