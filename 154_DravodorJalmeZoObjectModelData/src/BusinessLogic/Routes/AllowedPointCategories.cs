/*
 * Works out which route point categories may not be used on a document of a given category. Five
 * document categories each unlock one paired point category, and a sixth unlocks two approval
 * point categories. Six point categories are forbidden for every document. Each check accepts the
 * category itself or anything that inherits from it, so a subcategory unlocks the same points as
 * its parent.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes
{
    public class AllowedPointCategories
    {
        #region Categories
        /// <summary>
        /// These fixed identifiers are compared only as OIDs; the grouping below decides which are
        /// paired, which are gated, and which are always forbidden.
        /// </summary>
        private static readonly OID _DOCUMENT_SIGN_CATEGORY_ID = OIDConverter.FromString("000000043D5A5A7C6B694021931F3C96ECB50B98");
        private static readonly OID _SIGN_POINT_CATEGORY_ID = OIDConverter.FromString("0000000410C5F39BCF8C4D44B403E1029D7646E4");
        private static readonly OID _REG_POINT_CATEGORY_ID = OIDConverter.FromString("000000049D98E14A420F47B39A6765A70512AE86");

        private static readonly OID _PUBLICATION_OF_DOCUMENT_FOLDER_POINT_ID = OIDConverter.FromString("00000004C4AF5637F0634D5C90BFD52F72B52299");
        private static readonly OID _COPY_REFERENCE_POINT_ID = OIDConverter.FromString("00000004FED24EDC1D9945A0AA50A33429B63FAD");
        private static readonly OID _APPROVAL_WITH_DEPARTMENTS_HEADS_ID = OIDConverter.FromString("00000004EB8BC95BFF224A519AB3A07F93EE611A");
        private static readonly OID _RESOLUTION_ID = OIDConverter.FromString("00000004779AB636B76A45C481635B3F4111891E");
        private static readonly OID _VISE_OF_EXECUTION_ID = OIDConverter.FromString("00000004D6C54D76072F40B79C96DF442643D23A");

        private static readonly OID _EXECUTION_HAND_CLOSING_CATEGORY_ID = OIDConverter.FromString("00000004E1B6834140F74E07805DAEBF363924FE");
        private static readonly OID _EXECUTION_HAND_CLOSING_POINT_CATEGORY_ID = OIDConverter.FromString("00000004A4CF4A93228A47D29D23C465DBF3F023");
        private static readonly OID _EXAMINATION_CATEGORY_ID = OIDConverter.FromString("00000004C6A339A37052427E8B669B504D8DE07A");
        private static readonly OID _EXAMINATION_POINT_CATEGORY_ID = OIDConverter.FromString("00000004A072E60AE1D147A084A3FF55AD5EF599");
        private static readonly OID _EXECUTION_AUTO_CLOSE_CATEGORY_ID = OIDConverter.FromString("00000004F40394D46B704BD698E5643E954762E0");
        private static readonly OID _EXECUTION_AUTO_CLOSE_POINT_CATEGORY_ID = OIDConverter.FromString("00000004D854F9E627424BACB08AA434B17F7885");

        private static readonly OID _DOCUMENT_WHICH_CAN_BE_SEND_FOR_APPROVAL_CATEGORY_ID =
            OIDConverter.FromString("00000004C1A105EA65724179AD0A58442CD9BBD1");
        private static readonly OID _DOCUMENT_WHICH_CAN_BE_SEND_FOR_APPROVAL_POINT_CATEGORY_ID =
            OIDConverter.FromString("0000000467DC336C6EBA4C2CA117D1DDDE55EE61");
        private static readonly OID _DOCUMENT_WHICH_CAN_BE_SEND_FOR_APPROVAL_POINT_ADD_USERS_CATEGORY_ID =
            OIDConverter.FromString("0000000426B2FECE05B249B99E6709CAEFA5F88D");
        #endregion

        /// <summary>
        /// Each key is a document category, and its value is the point category that stays
        /// forbidden unless the document is, or inherits from, that key. Keys must stay distinct,
        /// because a duplicate key makes this initializer throw when the type is first used.
        /// </summary>
        private static readonly Dictionary<OID, OID> _DocumentCategoryToForbiddenPointCategory =
            new Dictionary<OID, OID>(OIDConverter.EqualityComparer.Instance)
            {
                {_DOCUMENT_SIGN_CATEGORY_ID, _SIGN_POINT_CATEGORY_ID},
                {Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Category.OID, _REG_POINT_CATEGORY_ID},
                {_EXECUTION_HAND_CLOSING_CATEGORY_ID, _EXECUTION_HAND_CLOSING_POINT_CATEGORY_ID},
                {_EXAMINATION_CATEGORY_ID, _EXAMINATION_POINT_CATEGORY_ID},
                {_EXECUTION_AUTO_CLOSE_CATEGORY_ID, _EXECUTION_AUTO_CLOSE_POINT_CATEGORY_ID}
            };

        public AllowedPointCategories()
        {
        }

        public OIDSet GetForbiddenPointsCategories(ICategoryDescriptionHolder documentCategory)
        {
            if (documentCategory == null)
                throw new ArgumentNullException("documentCategory");

            OIDSet result = new OIDSet();
            // For example, a document whose category inherits only from the sign category skips
            // the first pair, and the other four paired point categories are added.
            foreach (KeyValuePair<OID, OID> pair in _DocumentCategoryToForbiddenPointCategory)
            {
                if (documentCategory.IsOrInheritedFrom(pair.Key))
                    continue;

                result.Add(pair.Value);
            }

            // This check is separate because one document category gates two point categories,
            // which a one-to-one dictionary cannot hold.
            if (!documentCategory.IsOrInheritedFrom(_DOCUMENT_WHICH_CAN_BE_SEND_FOR_APPROVAL_CATEGORY_ID))
            {
                result.Add(_DOCUMENT_WHICH_CAN_BE_SEND_FOR_APPROVAL_POINT_CATEGORY_ID);
                result.Add(_DOCUMENT_WHICH_CAN_BE_SEND_FOR_APPROVAL_POINT_ADD_USERS_CATEGORY_ID);
            }

            // These six are added whatever the category, so no document category can unlock them.
            result.Add(ScriptRoutePoint.Category.OID);
            result.Add(_PUBLICATION_OF_DOCUMENT_FOLDER_POINT_ID);
            result.Add(_COPY_REFERENCE_POINT_ID);
            result.Add(_APPROVAL_WITH_DEPARTMENTS_HEADS_ID);
            result.Add(_RESOLUTION_ID);
            result.Add(_VISE_OF_EXECUTION_ID);

            // A new set is built on every call, so the caller may change it freely.
            return result;
        }
    }
}
