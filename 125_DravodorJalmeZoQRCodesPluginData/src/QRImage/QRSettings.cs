/*
 * Supplies QR image settings read lazily from two server objects. The server library gives the QR
 * size and whether to generate PDFs with QR codes; the EDMS global settings give the bar-code
 * format flag for registration info. Every property getter calls _Load, which fetches both objects
 * on first use and caches the values for the instance's lifetime.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.ServerLibraries;
using Dravodor.JalmeZo.ExternalModules.EDMS.QRCodes.Schema;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.EncodedImage;
using System;
using DocumentsLibraryObjects = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary.Objects;
using ServerLibrariesAttributes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.ServerLibraries.Attributes;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.QRImage
{
    public class QRSettings : IDataImageGenerationSettings
    {
        bool _UseBarCodeFormatForRegistationCode;
        bool _GeneratePDFAndAddQRCodes;

        /// <summary>
        /// Default size, used until loading and whenever the stored size is outside 2 to 4.
        /// </summary>
        DataImageSize _Size = DataImageSize.Size2;

        bool _Loaded;

        IObjectDataManager _Obj;

        public QRSettings(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
        }

        /// <summary>
        /// Throws ObjectNotExists if either settings object comes back null. A property whose tag
        /// comes back different keeps its previous value, which is false for the flags. _Loaded is
        /// set only at the end, so a failed load is retried on the next getter call.
        /// </summary>
        void _Load()
        {
            if ( _Loaded ) { return; }

            var list1 = _Obj.GetProperties(DocumentsLibraryObjects.LibraryOfTheServerOID, new[] { ServerLibrariesAttributes.QRCodeSize.Tag, ServerLibrariesAttributes.GeneratePDFAndAddQRCodes.Tag });
            if ( list1 == null ) { throw new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists($"LibraryOfTheServerOID: {DocumentsLibraryObjects.LibraryOfTheServerOID.ToStringRepresentation()}"); }

            // The returned list is read by position, in the order of the requested tags; each
            // value is applied only if the tag at that position matches.
            _Size = DataImageSize.Size2;
            if ( list1[0].PropertyTag.IsEquals(ServerLibrariesAttributes.QRCodeSize.Tag) )
            {
                short s = list1[0].Value.GetiVal();
                // Values such as 1 or 5 are ignored, and the default stays.
                if ( s >= 2 && s <= 4 ) { _Size = (DataImageSize)s; }
            }

            if ( list1[1].PropertyTag.IsEquals(ServerLibrariesAttributes.GeneratePDFAndAddQRCodes.Tag) )
            {
                _GeneratePDFAndAddQRCodes = list1[1].Value.GetbVal();
            }


            var list2 = _Obj.GetProperties(GlobalSettings.ObjectID, new[] { GlobalSettings.Attributes.UseBarCodeFormatForRegistrationInformation.Tag });
            if ( list2 == null ) { throw new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists($"Library EDMS: {GlobalSettings.ObjectID.ToStringRepresentation()}"); }

            if ( list2[0].PropertyTag.IsEquals(GlobalSettings.Attributes.UseBarCodeFormatForRegistrationInformation.Tag) )
            {
                _UseBarCodeFormatForRegistationCode = list2[0].Value.GetbVal();
            }


            _Loaded = true;
        }

        public DataImageSize ImageSize
        {
            get
            {
                _Load();
                return _Size;
            }
        }

        public bool GeneratePDFAndAddQRCodes
        {
            get
            {
                _Load();
                return _GeneratePDFAndAddQRCodes;
            }
        }

        public bool UseBarCodeFormatForRegistationCode
        {
            get
            {
                _Load();
                return _UseBarCodeFormatForRegistationCode;
            }
        }
    }
}
