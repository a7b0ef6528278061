/*
 * Selects system messages for the base removal task. A message qualifies if it is marked
 * ToBeRemoved or was created more than DAYS_OLD days ago, and its category is the inbound or
 * outbound message category or one of their children returned by GetChildCategories.
 * _GetObjectsToRemove first builds the category set, then queries message folder contents with the
 * combined restriction. It then reads each candidate's category in blocks to drop messages outside
 * the set, and returns null when the query finds nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using TraceSource = System.Diagnostics.TraceSource;

namespace Dravodor.JalmeZo.ApplicationServer.Tasks.DeleteObjects
{
    class DeleteSystemEmails : RemoveObjectsBaseTask
    {
        public const int DAYS_OLD = 3;
        public const int MESSAGES_BLOCK_SIZE = 50;

        public DeleteSystemEmails(ISession session, TraceSource traceSource) : base(session, traceSource)
        {
        }

        protected override string _TaskName
        {
            get
            {
                return "DeleteSystemEmails";
            }
        }

        /// <summary>
        /// Puts the category and the children returned by GetChildCategories into the set; the root
        /// is added even when it has no children.
        /// </summary>
        private void _AddCategories(OID categoryID, OIDSet destSet)
        {
            destSet.Add(categoryID);
            OID[] childCats = _Session.ObjectDataManager.CategoriesManager.GetChildCategories(categoryID, false);

            if (childCats == null || childCats.Length == 0)
                return;

            destSet.AddRange(childCats);
        }

        protected override OID[] _GetObjectsToRemove()
        {
            IObjectDataManager odm = _Session.ObjectDataManager;

            OIDSet categoriesSet = new OIDSet();
            _AddCategories(InboundMessage.CategoryOID, categoriesSet);
            _AddCategories(OutboundMessage.CategoryOID, categoriesSet);

            if (categoriesSet.Count == 0)
            {
                _Trace.TraceInformation(_TaskName + " - no message categories found");
                return null;
            }
            OID[] categories = categoriesSet.ToArray();

            // Architecture hardcode: use knowledge about message marking ("ToBeRemoved" hard coded property).
            var removeStatus = new PropertyRestrictionHelper(Message.ToBeRemoved, true, DS.relopEQ.ConstVal);
            var removeStatusRestr = new TableRestrictionHelper(DS.resAND.ConstVal, removeStatus);


            // Remove all the messages created before the specified time.
            DateTime limitOldDate = DateTime.Now.AddDays(-DAYS_OLD);

            // The comparison is strictly less-than against now minus DAYS_OLD days: a task run at
            // noon selects messages created before noon three days earlier.
            var inRemoveOnlyDate = new PropertyRestrictionHelper(PropertyTags.ObjectCreationTime, limitOldDate, DS.relopLT.ConstVal);
            var inRemoveOnlyDateRestr = new TableRestrictionHelper(DS.resAND.ConstVal, inRemoveOnlyDate);

            // The two single-condition restrictions are ORed, so either the removal mark or the
            // age alone is enough to select a message.
            var allRestriction = new TableRestrictionHelper(DS.resOR.ConstVal, removeStatusRestr, inRemoveOnlyDateRestr);

            var resultRestriction = (TableRestriction)allRestriction;

            OID[] unfilteredSessageSlows = odm.
                GetObjectsInContainers(new TPropertyTag[] { MessagesFolder.PR_CONTAINER_CONTENTS }, resultRestriction, new SortOrderSet()); // one attempt

            if (unfilteredSessageSlows == null || unfilteredSessageSlows.Length == 0)
            {
                return null;
            }

            List<OID> resultMsgs = new List<OID>(unfilteredSessageSlows.Length);
            // Category membership is checked here by reading the category of MESSAGES_BLOCK_SIZE
            // messages per GetProperties call; the callback returns true after each block.
            TemplateLibrary.Collections.BlockProcessing.ProcessByBlocks(MESSAGES_BLOCK_SIZE, unfilteredSessageSlows, (messages) =>
            {
                OID[] oids = messages.ToArray();
                ObjectProperty[][] categoryID = odm.GetProperties(oids, new TPropertyTag[] { PropertyTags.ObjectCategoryOID });

                for (int i = 0; i < oids.Length; i++)
                {
                    ObjectProperty[] props = categoryID[i];

                    // A null entry or a different tag is treated as the message having no
                    // category, and the message is skipped rather than removed.
                    if (props == null || !props[0].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
                        continue;

                    OID cat = props[0].Value.GetoidVal();
                    if (categoriesSet.ContainsKey(cat))
                    {
                        resultMsgs.Add(oids[i]);
                    }
                }

                return true;
            });

            return resultMsgs.ToArray();
        }
    }
}
