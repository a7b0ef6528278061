/*
 * Turns send record OIDs into SendRecordBase queue items. It reads ten fixed properties per record
 * in one batch and checks the category of both the record and its parent document. It then reads
 * the record's signature-and-stamp objects. Records that fail a required check are dropped
 * silently, so the result can be shorter than the input or empty. Reloader.Load calls it with the
 * record IDs found in outgoing documents' SendRecords.
 */
using System;
using DS;
using System.Collections.Generic;
using System.Linq;

using JalmeZoDD = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using OPB = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

using Interfaces = Dravodor.JalmeZo.ExternalModules.Vchasno.Interfaces;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Queue.Reload
{
    internal class SendRecordLoader : ISendRecordLoader
    {
        /// <summary>
        /// Order matters: Load reads props[0] through props[9] by position, so inserting or
        /// reordering a tag means updating every index below. Index 1 is the record's parent
        /// document.
        /// </summary>
        private static readonly DS.TPropertyTag[] _Tags = new DS.TPropertyTag[] {
                 Schema.BaseRecord.Attributes.SenderUser.Tag, // 0
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID, // документ
                Schema.BaseRecord.Attributes.RecipientEdrpou.Tag, // 2
                Schema.BaseRecord.Attributes.RecipientEmail.Tag, // 3
                Schema.BaseRecord.Attributes.FileToSend.Tag, // 4
                Schema.BaseRecord.Attributes.SignaturesAndStamps.Tag, // 5
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, // 6
                Schema.BaseRecord.Attributes.IsMultilateral.Tag, // 7
                Schema.BaseRecord.Attributes.SignatureOfOneParty.Tag, // 8
                 Schema.BaseRecord.Attributes.Category.Tag // 9
            };
        /// <summary>
        /// Only the parent document's category is needed, to confirm it is an outgoing document.
        /// </summary>
        private static readonly DS.TPropertyTag[] _TagsForDoc = new DS.TPropertyTag[] {
                 Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID
            };

        private JalmeZoDD.IObjectDataManager _Obj = null;

        public SendRecordLoader(JalmeZoDD.IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
        }

        /// <summary>
        /// Null or empty input throws; Reloader.Load returns null earlier rather than calling here
        /// with no IDs.
        /// </summary>
        public ISendRecordBase[] Load(DS.OID[] recordIDs)
        {
            if (recordIDs == null || recordIDs.Length == 0)
                throw new ArgumentException(nameof(recordIDs), nameof(recordIDs));

            List<ISendRecordBase> objs = new List<ISendRecordBase>(recordIDs.Length);

            // One batch read for all records; row i is taken as belonging to recordIDs[i].
            DS.ObjectProperty[][] props_table = _Obj.GetProperties(recordIDs, _Tags);

            JalmeZoDD.Categories.IManager man = _Obj.CategoriesManager;

            for (int i = 0; i < recordIDs.Length; i++)
            {
                DS.ObjectProperty[] props = props_table[i];

                // A missing row, or one with a different entry count, is skipped; this also guards
                // the fixed indexes below.
                if (props == null || props.Length != _Tags.Length)
                    continue;

                DS.OID record_id = recordIDs[i];

                // The record's category must equal SendRecordQueue exactly; unlike the document
                // check below, inheritance is not accepted.
                if (!props[6].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID) ||
                    !props[6].Value.GetoidVal().IsEquals(Schema.SendRecordQueue.Category.ID))
                    continue;



                // Sender user, parent document and file to send are required; without any of them
                // the record is skipped.
                if (!props[0].PropertyTag.IsEquals(Schema.BaseRecord.Attributes.SenderUser.Tag))
                    continue;

                DS.OID userID = props[0].Value.GetoidVal();

                if (!props[1].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID))
                    continue;

                DS.OID docOID = props[1].Value.GetoidVal();
                // One extra read per record, for the document category.
                DS.ObjectProperty[] props_doc = _Obj.GetProperties(docOID, _TagsForDoc);

                if (props_doc == null || !props_doc[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID))
                    continue;

                DS.OID doc_cat = props_doc[0].Value.GetoidVal();

                // Any document category that is or derives from DocumentOutgoing passes.
                if (!man.IsOrInheritedFrom(doc_cat, Schema.DocumentOutgoing.Category.ID))
                    continue;


                // Recipient EDRPOU and email are optional and default to empty strings when their
                // entries are absent.
                string rcv_edrpou = string.Empty;

                if (props[2].PropertyTag.IsEquals(Schema.BaseRecord.Attributes.RecipientEdrpou.Tag))
                    rcv_edrpou = props[2].Value.GetstrVal();

                string rcv_mail = string.Empty;

                if (props[3].PropertyTag.IsEquals(Schema.BaseRecord.Attributes.RecipientEmail.Tag))
                    rcv_mail = props[3].Value.GetstrVal();

                if (!props[4].PropertyTag.IsEquals(Schema.BaseRecord.Attributes.FileToSend.Tag))
                    continue;

                DS.OID signed_file = props[4].Value.GetoidVal();

                List<Interfaces.SignatureInfo> list = new List<Interfaces.SignatureInfo>();

                // Signatures are optional: an absent entry leaves the list empty instead of
                // skipping the record.
                if (props[5].PropertyTag.IsEquals(Schema.BaseRecord.Attributes.SignaturesAndStamps.Tag))
                {
                    DS.OID[] mv_sign = props[5].Value.GetMVoidVal();
                    DS.ObjectProperty[][] sig_table = _Obj.GetProperties(mv_sign, new DS.TPropertyTag[] {
                        Schema.SignatureAndStamp.Attributes.Signature.Tag, // 0
                        Schema.SignatureAndStamp.Attributes.Stamp.Tag // 1
                    });
                    // The signature rows are used only when one row came back per signature
                    // object; otherwise the whole set is ignored.
                    if (sig_table != null && sig_table.Length == mv_sign.Length)
                    {
                        for (int t = 0; t < mv_sign.Length; t++)
                        {
                            // Each row needs exactly two entries and a Signature; the stamp is
                            // optional. Example: of three objects, if the second lacks Signature
                            // and the third lacks Stamp, the list gets two SignatureInfo items,
                            // the last with an unspecified stamp.
                            if (sig_table[t] != null && sig_table[t].Length == 2)
                            {
                                DS.OID sig_item = Converters.OID.Unspecified;
                                DS.OID sig_st = Converters.OID.Unspecified;
                                
                                if (sig_table[t][0].PropertyTag.IsEquals(Schema.SignatureAndStamp.Attributes.Signature.Tag) )
                                {
                                    sig_item = sig_table[t][0].Value.GetoidVal();

                                    if (sig_table[t][1].PropertyTag.IsEquals(Schema.SignatureAndStamp.Attributes.Stamp.Tag))
                                    {
                                        sig_st = sig_table[t][1].Value.GetoidVal();
                                    }

                                    Interfaces.SignatureInfo si = new Interfaces.SignatureInfo(sig_item, sig_st);
                                    list.Add(si);
                                }
                                
                            }
                        }
                    }
                }

                // Flags default to false, and the category to Unspecified, when their entries are
                // absent.
                bool mult_lat = false;
                if (props[7].PropertyTag.IsEquals(Schema.BaseRecord.Attributes.IsMultilateral.Tag))
                {
                    mult_lat = props[7].Value.GetbVal();
                }

                bool one = false;
                if (props[8].PropertyTag.IsEquals(Schema.BaseRecord.Attributes.SignatureOfOneParty.Tag))
                {
                    one = props[8].Value.GetbVal();
                }

                DS.OID categoryOID = Converters.OID.Unspecified;
                if (props[9].PropertyTag.IsEquals(Schema.BaseRecord.Attributes.Category.Tag))
                {
                    categoryOID = props[9].Value.GetoidVal();
                }

                // Built only after every required check has passed; the optional values carry the
                // defaults set above.
                SendRecordBase obj = new SendRecordBase(recordIDs[i], userID, docOID, rcv_edrpou, rcv_mail, signed_file, list.ToArray(), mult_lat, one, categoryOID);

                objs.Add(obj);
            }

            // Skipped records are not reported; the array holds only the records that passed.
            return objs.ToArray();
        }

    }
}
