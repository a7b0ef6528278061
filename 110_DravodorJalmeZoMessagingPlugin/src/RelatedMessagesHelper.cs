/*
 * Finds or creates a folder that gathers related messages, and builds the table restrictions used
 * to find messages related to a given one, either by reference tag or by conversation subject.
 * GetOrCreateRelatedMessagesFolder searches the sent-messages folder for a child with the
 * related-messages name; if there is none, _CreateVirtualFolder creates one and attaches a filter
 * that draws on both the sent and the inbox folders. Both restriction builders AND a key match
 * with MessageCategoryRestrict, and return an empty restriction when given empty input.
 * GetLastVerbInformation turns a message's last reply or forward and its time into a hint string.
 * Only the instance methods use the session passed to the constructor.
 */
namespace Dravodor.JalmeZo.Messaging.Plugin
{
    using System;
    using System.Globalization;

    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using Dravodor.JalmeZo.ApplicationServer.Messaging;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;


    /// <summary>
    /// RelatedMessagesHelper
    /// </summary>
    public class RelatedMessagesHelper
    {
        /// <summary>
        /// Session behind the folder lookup and creation; the constructor stores it without a null
        /// check.
        /// </summary>
        private readonly IJalmeZoSession _Session;

        /// <summary>
        /// Initializes a new instance of the <see cref="RelatedMessagesHelper"/> class.
        /// </summary>
        /// <param name="session">The session.</param>
        public RelatedMessagesHelper(IJalmeZoSession session)
        {
            _Session = session;
        }

        /// <summary>
        /// Gets the or create related messages folder.
        /// </summary>
        /// <returns></returns>
        public DS.OID GetOrCreateRelatedMessagesFolder()
        {
            // The folder is found only by an exact match on the localized related-messages folder
            // name, not by any other marker.
            PropertyRestrictionHelper restr1 = new PropertyRestrictionHelper(PropertyTags.DisplayName, Resources.RelatedMessagesFolderName, DS.relopEQ.ConstVal);
            TableRestrictionHelper tableRestr1 = new TableRestrictionHelper(DS.resAND.ConstVal, new PropertyRestrictionHelper[] { restr1 });

            // The order of the arguments fixes the indexes: 0 is sent messages and 1 is inbox. The
            // whole array is later passed as the filter sources.
            var specialFolders = _Session.GetSpecialMessagingFolders(SpecialMessagingFolder.SentMessages, SpecialMessagingFolder.Inbox);
            var sentFolderOid = specialFolders[0];
            var inFolderOid = specialFolders[1];

                // Only the sent folder's folder-associated-contents container is searched, so that
                // is where the folder must live to be found again.
                var children = _Session.ObjectDataManager.GetChildren(new DS.OID[] { sentFolderOid }, new DS.TPropertyTag[] { MessagesFolder.Attributes.PR_FOLDER_ASSOCIATED_CONTENTS.Tag }, tableRestr1.GetTableRestriction());

            // A null or empty result creates the folder under the sent folder. If several children
            // match the name, the first one returned is used.
            return children == null || children.Length == 0 ? this._CreateVirtualFolder(sentFolderOid, specialFolders) : children[0];

        }

        /// <summary>
        /// Creates the virtual folder.
        /// </summary>
        /// <param name="parentFolderOID">The parent folder OID.</param>
        /// <param name="sources">The sources.</param>
        /// <returns></returns>
        private DS.OID _CreateVirtualFolder(DS.OID parentFolderOID, params DS.OID[] sources)
        {
            // create virtual folder for related messages (for sent items)
            var messagesContainerOid = _Session.Session.ObjectDataManager.CreateObject(parentFolderOID, MessagesFolder.Attributes.PR_FOLDER_ASSOCIATED_CONTENTS.Tag, new DS.ObjectProperty[]
                                                                            {
                                                                                ObjectPropertyBuilder.Create(Resources.RelatedMessagesFolderName, PropertyTags.DisplayName),
                                                                                ObjectPropertyBuilder.Create(InboundMessagesFolder.CategoryOID, PropertyTags.ObjectCategoryOID)
                                                                            });
            // The filter takes its name from the same resource as the folder, and reads the
            // PR_CONTAINER_CONTENTS container of each source.
            var filterInfo = new FilterInfo
                                 {
                                     ContainerTag = MessagesFolder.PR_CONTAINER_CONTENTS,
                                     EnableCreation = false,
                                     Name = Resources.RelatedMessagesFolderName
                                 };

            // There is one FilterSource per source OID, in the same order. With {sent, inbox} the
            // filter gets two entries.
            var filterSources = new FilterSource[sources.Length];

            for (int i = 0; i < filterSources.Length; i++)
            {
                filterSources[i] = new FilterSource(sources[i], false);
            }

            filterInfo.Sources = filterSources;

#pragma warning disable S2259 // Null pointers should not be dereferenced
            // The filter is attached only after the object exists, because it is keyed by the new
            // folder's OID.
            _Session.Session.ObjectDataManager.VirtualContainersManager.CreateFilter(messagesContainerOid, filterInfo);
#pragma warning restore S2259 // Null pointers should not be dereferenced

            // Returns the new folder's OID, the same kind of value the lookup path returns for a
            // found child.
            return messagesContainerOid;
        }

        /// <summary>
        /// Messages the category restrict.
        /// </summary>
        /// <returns></returns>
        private static TableRestrictionHelper MessageCategoryRestrict
        {
            // A new restriction is built on every access. It ORs six category equalities: inbound
            // and outbound messages, each in plain, digitally signed and encrypted form.
            get
            {
                PropertyRestrictionHelper restr1 = new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, InboundMessage.CategoryOID, DS.relopEQ.ConstVal);
                PropertyRestrictionHelper restr2 = new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, InboundMessageDigitallySigned.Category.OID, DS.relopEQ.ConstVal);
                PropertyRestrictionHelper restr3 = new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, InboundMessageEncrypted.Category.OID, DS.relopEQ.ConstVal);
                PropertyRestrictionHelper restr4 = new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, OutboundMessage.CategoryOID, DS.relopEQ.ConstVal);
                PropertyRestrictionHelper restr5 = new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, OutboundMessageDigitallySigned.Category.OID, DS.relopEQ.ConstVal);
                PropertyRestrictionHelper restr6 = new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, OutboundMessageEncrypted.Category.OID, DS.relopEQ.ConstVal);

                return new TableRestrictionHelper(DS.resOR.ConstVal, new PropertyRestrictionHelper[] { restr1, restr2, restr3, restr4, restr5, restr6 });
            }
        }


        /// <summary>
        /// Gets the table restriction by reference.
        /// </summary>
        /// <param name="reportTag">The reference.</param>
        /// <returns></returns>
        public static DS.TableRestriction GetTableRestrictionByReportTag(byte[] reportTag)
        {
            // A null or zero-length tag returns an empty restriction at once, without building any
            // condition.
            if (reportTag == null || reportTag.Length == 0)
            {
                return new DS.TableRestriction();
            }

            DS.PropertyValue val = new DS.PropertyValue();
            // The tag is wrapped as a one-element multi-valued binary so that it compares against
            // the multi-valued References property.
            val.SetMVbinVal(new byte[][] { reportTag });
            DS.ObjectProperty prop = new DS.ObjectProperty(Message.References, val);

            // Restriction condition : object references are the same and the objects are messages.
            PropertyRestrictionHelper restr1 = new PropertyRestrictionHelper(Message.References, prop, DS.relopEQ.ConstVal);

            // The result requires both conditions: one of the six message categories, and
            // References equal to the wrapped tag.
            return (DS.TableRestriction)new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] { MessageCategoryRestrict, restr1 });
        }

        /// <summary>
        /// Gets the table restriction.
        /// </summary>
        /// <param name="subject">The original subject.</param>
        /// <returns></returns>
        public static DS.TableRestriction GetTableRestrictionBySubject(string subject)
        {
            // Return empty restriction to find all not empty subject messages.
            if (string.IsNullOrWhiteSpace(subject))
            {
                return new DS.TableRestriction();
            }

            // Remove "RE:" and "FW:" from original subject
            string strCleanedSubject = subject.Replace(Resources.SubjectPrefixReply, string.Empty);
            // string.Replace is ordinal and case-sensitive, and it removes every occurrence, not
            // just a leading one. Surrounding spaces are kept because nothing trims them. For
            // example, "RE: FW: Budget" becomes "  Budget", while "Re: Budget" is left unchanged.
            strCleanedSubject = strCleanedSubject.Replace(Resources.SubjectPrefixForward, string.Empty);

            // Restriction condition : subjects are the same and the objects are messages.
            ContentRestrictionHelper restr1 = new ContentRestrictionHelper(
                Message.PR_CONVERSATION_TOPIC,
                strCleanedSubject,
                DS.flPrefix.ConstVal | DS.flIgnoreCase.ConstVal);

            // A message matches when its conversation topic starts with the cleaned subject,
            // ignoring case, and its category is one of the six message categories.
            IRestrictionHelper[] restrictions = new IRestrictionHelper[]
                                                     {
                                                         MessageCategoryRestrict, restr1
                                                     };

            return new TableRestrictionHelper(DS.resAND.ConstVal, restrictions).GetTableRestriction();
        }

        /// <summary>
        /// Gets the last verb information.
        /// </summary>
        /// <param name="messageHolder">The message holder.</param>
        /// <returns></returns>
        public static string GetLastVerbInformation(IObjectHolder messageHolder)
        {
            // Get verb type
            IObjectPropertyHolder propHolderValue = messageHolder[Message.PR_LAST_VERB_EXECUTED];
            // If the property is missing or holds an integer that MessageVerb does not define, the
            // value falls back to default(MessageVerb) and then goes through the switch like any
            // other value.
            MessageVerb value =
                propHolderValue.Exists && Enum.IsDefined(typeof(MessageVerb), propHolderValue.IntValue)
                    ? (MessageVerb)propHolderValue.IntValue
                    : default(MessageVerb);

            // Get date of execution, if no date specified - get modification time
            string strDateTime = string.Empty;
            // The execution time is used first and the modification time second. If neither
            // exists, strDateTime stays empty and the hint is formatted with an empty date.
            IObjectPropertyHolder propHolderTime = messageHolder[Message.PR_LAST_VERB_EXECUTION_TIME];
            if (propHolderTime.Exists)
            {
                // "g" is the current culture's short date plus short time pattern. In en-US, for
                // example, this gives "6/15/2009 1:45 PM".
                DateTime dateTime = propHolderTime.DateValue.ToLocalTime();
                strDateTime = dateTime.ToString("g", CultureInfo.CurrentCulture.DateTimeFormat);
            }
            else
            {
                propHolderTime = messageHolder[PropertyTags.ObjectModificationTime];
                if (propHolderTime.Exists)
                {
                    // The modification-time fallback is also converted to local time before formatting.
                    strDateTime = propHolderTime.DateValue.ToLocalTime().ToString("g", CultureInfo.CurrentCulture.DateTimeFormat);
                }
            }

            // Set description for reply/forward verb type
            switch (value)
            {
                // Reply-to-sender and reply-to-all share one hint text, and the date goes in as
                // format argument 0.
                case MessageVerb.NOTEIVERB_REPLYTOSENDER:
                case MessageVerb.NOTEIVERB_REPLYTOALL:
                    return string.Format(Resources.ReplyHintText, strDateTime);
                case MessageVerb.NOTEIVERB_FORWARD:
                    return string.Format(Resources.ForwardHintText, strDateTime);
                // Every other verb, including the fallback value, returns an empty string, even
                // when a date was found.
                default:
                    return string.Empty;
            }
        }
    }
}
