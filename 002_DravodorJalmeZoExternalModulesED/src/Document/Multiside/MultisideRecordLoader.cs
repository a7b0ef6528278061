/*
 * Turns a set of correspondent record IDs into MultisideRecord values sorted by their Order
 * attribute. All records are read in one batch property request whose results line up with the
 * input IDs by index. Each record must exist and carry both the correspondent reference and the
 * order, or the load fails. After sorting, neighbouring records are compared, and two records
 * sharing an order value abort the load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema.Multiside;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.Multiside
{
    /// <summary>Loads <see cref="MultisideRecord"/>s corresponding to specified <see cref="CorrespondentRecord" />s.</summary>
    internal class MultisideRecordLoader
    {
        /// <summary>Initialize instance a new instance of the <see cref="MultisideRecordLoader" />.</summary>
        /// <param name="obj">Object data manager.</param>
        public MultisideRecordLoader(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
        }


        /// <summary>Loads <see cref="Dravodor.JalmeZo.ExternalModules.EDI.Document.Multiside.MultisideRecord" />s corresponding to specified <see cref="Dravodor.JalmeZo.ExternalModules.EDI.Schema.Multiside.CorrespondentRecord" />s.</summary>
        /// <param name="recordIDs">ID of <see cref="Dravodor.JalmeZo.ExternalModules.EDI.Schema.Multiside.CorrespondentRecord" />s.</param>
        /// <returns><see cref="MultisideRecord"/> copies for current multiside document, ordered by order.</returns>
        public MultisideRecord[] Load(DS.OID[] recordIDs)
        {
            var values = _Obj.GetProperties(recordIDs, new[] { CorrespondentRecord.Attributes.Correspondent.Tag, CorrespondentRecord.Attributes.Order.Tag });
            var records = new List<MultisideRecord>();
            for (int i = 0; i < recordIDs.Length; i++)
            {
                // values[i] belongs to recordIDs[i], and a null entry means that record does not
                // exist.
                var props = values[i];
                var id = recordIDs[i];
                if (props == null)
                    throw new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists(
                        "Multiside.CorrespondentRecord " + id.ToStringRepresentation());
                // Index 0 is the correspondent and index 1 the order, matching the tag array
                // above. A mismatch means that attribute is missing.
                if (!props[0].PropertyTag.IsEquals(CorrespondentRecord.Attributes.Correspondent.Tag))
                    throw new KeyNotFoundException("Multiside.CorrespondentRecord " + id.ToStringRepresentation() + " - " + CorrespondentRecord.Attributes.Correspondent.Tag.ToStringRepresentation());
                if (!props[1].PropertyTag.IsEquals(CorrespondentRecord.Attributes.Order.Tag))
                    throw new KeyNotFoundException("Multiside.CorrespondentRecord " + id.ToStringRepresentation() + " - " + CorrespondentRecord.Attributes.Order.Tag.ToStringRepresentation());

                var correspondent = props[0].Value.GetoidVal();
                var order = props[1].Value.GetlVal();
                var record = new MultisideRecord { Correspondent = correspondent, Order = order };
                records.Add(record);
            }

            // OrderBy keeps equal orders in input order, but equal orders are rejected below
            // anyway.
            var recordsArray = records.OrderBy(x => x.Order).ToArray();
            for (int i = 0; i < recordsArray.Length; i++)
            {
                // Sorting puts equal orders next to each other, so one comparison with the
                // previous item finds every duplicate. For orders 3, 1, 3 the sorted 1, 3, 3 fails
                // at index 2 with order 3.
                if (i > 0 && recordsArray[i].Order == recordsArray[i - 1].Order)
                {
                    throw new System.ApplicationException(string.Format(Resource.MultisideRecordsContainsSameOrder, recordsArray[i].Order));
                }
            }
            return recordsArray;
        }

        private IObjectDataManager _Obj;
    }
}
