/*
 * Checks that a document whose category demands registration on acceptance carries registration
 * records. It also provides a disk file used as a cache, with one write stream and separate read
 * streams. The validator reads two document properties in one call, follows the category reference
 * to read the category's flag, and returns early when the flag is absent or false.
 * DataCachedOnDisk creates its write stream lazily and keeps it until disposal, while each read
 * opens a new handle on the same file.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.Acceptance.SignOnClient
{
    internal class RegistrationValidator : IRegistrationValidator
    {
        private IObjectDataManager _Obj;


        /// <summary>
        /// These tags are requested together and the result is read by position, so the category
        /// reference must stay at index 0 and the registration records at index 1.
        /// </summary>
        private static readonly DS.TPropertyTag[] _TAGS_DOC = new[]
        {
            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
            Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegistrationRecords.Tag,
        };

        private static readonly DS.TPropertyTag[] _TAGS_CATEGORY = new[]
        {
            DocumentTypeExtender.Attributes.AcceptanceRequiresRegistration.Tag,
        };


        public RegistrationValidator(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
        }


        public void ValidateRequirementsPassed(DS.OID documentID)
        {
            if (documentID.IsEmptyOrUnspecified())
                throw new ArgumentException(documentID.ToStringRepresentation() + " IsEmptyOrUnspecified", "documentID");

            // A null result is treated as a missing document. A tag mismatch at a position means
            // that property is absent.
            var docProps = _Obj.GetProperties(documentID, _TAGS_DOC);
            if (docProps == null)
                throw new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists("documentID: " + documentID.ToStringRepresentation());
            if (!docProps[0].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
                throw new ApplicationException(documentID.ToStringRepresentation() + " has not category");

            var catID = docProps[0].Value.GetoidVal();
            var catProps = _Obj.GetProperties(catID, _TAGS_CATEGORY);
            if (catProps == null)
                throw new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists("catID: " + catID.ToStringRepresentation());
            // An absent flag counts as false, so documents in such categories need no
            // registration.
            var requiresRegistration = false;
            if (catProps[0].PropertyTag.IsEquals(DocumentTypeExtender.Attributes.AcceptanceRequiresRegistration.Tag))
                requiresRegistration = catProps[0].Value.GetbVal();
            if (!requiresRegistration)
                return;


            // Only the presence of registration records is checked, not their content.
            if (!docProps[1].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegistrationRecords.Tag))
                throw new ApplicationException(Resource.DocumentNotRegistered);
        }


    }


    internal class DataCachedOnDisk : Dravodor.TemplateLibrary.Disposable
    {
        private System.IO.Stream _Stream;


        public DataCachedOnDisk(string fileName)
        {
            FullFileName = fileName;
        }



        /// <summary>
        /// Повне ім'я файлу
        /// </summary>
        public string FullFileName { get; private set; }


        public System.IO.Stream Create()
        {
            if (_Stream != null)
                return _Stream;

            // FileMode.Create truncates any existing file, and FileShare.Read lets OpenForRead
            // open the file while this stream is still open.
            _Stream = new System.IO.FileStream(this.FullFileName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read);
            return _Stream;
        }


        public Dravodor.JalmeZo.ApplicationServer.IO.StreamEx OpenForRead()
        {
            // FileShare.ReadWrite is needed because the write stream from Create may still hold
            // write access. Each call returns a new stream owned by the caller.
            return new ApplicationServer.IO.StreamExWrapper(System.IO.File.Open(this.FullFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite));
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                    // Failures while releasing the stream are swallowed, so base.Dispose still
                    // runs.
                    try { if (_Stream != null) TryDisposeAndClear(ref _Stream); }
                catch(Exception) { }
            }

            base.Dispose(disposing);
        }
    }
}
