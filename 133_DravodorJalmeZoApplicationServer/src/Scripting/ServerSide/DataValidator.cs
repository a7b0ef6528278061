/*
 * Checks the script dictionary data through the session's object data manager. Validate builds a
 * private instance, which captures the session's object data manager, and calls _Validate at once.
 * _Validate registers one entry under the system dictionaries in the object hierarchy, with the
 * script dictionary object, its category and a display name taken from resources. It then runs the
 * validator and disposes it.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide
{
    internal class DataValidator
    {
        #region Constructors

        private DataValidator(ISession session)
        {
            _Session = session;
            _ObjectDataManager = _Session.ObjectDataManager;
        }

        #endregion

        #region Methods

        private void _Validate()
        {
            // The using block disposes the validator even when Validate throws.
            using (var validator = _ObjectDataManager.CreateDataValidator())
            {
                validator.AddValidatableObjects(new[] {

                    new ObjectDataManagment.DataValidation.ObjectData(
                        ObjectDataManagment.Schema.Objects.SystemDictionariesOID,
                        ObjectDataManagment.Schema.PropertyTags.ObjectHierarchy,
                        Schema.Dictionary.Object.OID,
                        Schema.Dictionary.Category.OID,

                        new[] {
                        Converters.Properties.ObjectPropertyBuilder.Create(
                            Resource.ScriptDictionaryDisplayName,
                            ObjectDataManagment.Schema.PropertyTags.DisplayName) }
                        ) });

                validator.Validate();
            }
        }

        #endregion

        #region Other Stuff

        public static void Validate(ISession session)
        {
            new DataValidator(session)._Validate();
        }

        private ISession _Session;

        private Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager _ObjectDataManager;

        #endregion
    }
}
