using System;
using System.Diagnostics.CodeAnalysis;
using DS;
using ExCtrl;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Exceptions;
using Dravodor.JalmeZo.ApplicationServer.MetadataTypes;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Security;
using Dravodor.JalmeZo.ApplicationServer.Security.Schema;
using Dravodor.JalmeZo.ApplicationServer.Security.Schema.Identity;
using Dravodor.JalmeZo.ApplicationServer.Support;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.TextExpressions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Classifier;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Documents;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Services;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Services.Domain;
using Dravodor.JalmeZo.Interception.PolicyInjection;
using Dravodor.JalmeZo.Interfaces;
using Dravodor.JalmeZo.QRCodes.Plugin.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.ExtCommunicationServices;
using Barcode = ZXing;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.WordTemplate;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.EncodedImage;
using Microsoft.Office.Interop.Word;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.QRImage;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.Approval
{ 
    /// <summary>
    /// Holds the session, target file and generation settings for building an approval sheet.
    /// </summary>
    internal class ApprovalSheet
    {
		/// <summary>
		/// Fixed tag and category identifiers shared as static fields; reassigning them affects
		/// every instance.
		/// </summary>
		public static TPropertyTag _ExecutionTag = PropertyTag.FromUInt32(2154045184u);

		public static OID _SignatureCategoryOID = OID.FromString("0000000410C5F39BCF8C4D44B403E1029D7646E4");
		public static OID _ApprovalCategoryOID = OID.FromString("0000000467DC336C6EBA4C2CA117D1DDDE55EE61");

        private IObjectDataManager _Obj;
        private ISession _Session;
        private OID _FileID;

        private IDataImageGenerationSettings _Settings;

		public ApprovalSheet(ISession session, OID fileID, IDataImageGenerationSettings settings)
        {
            _Session = session ?? throw new ArgumentNullException("session");
            // Taken from the session once; the session must already be non-null, which the line
            // above ensures.
            _Obj = session.ObjectDataManager;

            _FileID = fileID;
            _Settings = settings ?? throw new ArgumentNullException("settings");
        }
    }
}
