using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Objects = Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Objects;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.TypicalTexts
{
    /// <summary>
    /// Creates a group of typical texts from a name typed in a group box that matches no group.
    /// </summary>
    internal static class RecordGruopCreateHelper
    {
        /// <summary>
        /// Asks the user whether to create a group named as the typed text; on yes the group is
        /// created in the groups dictionary and chosen in the box.
        /// </summary>
        public static void CreateNewRecordGroup(IJalmeZoSession session, ObjectReferenceValueEditorControl groupBox, string caption)
        {
            string name = (groupBox.FormattedValue ?? string.Empty).Trim();
            if (name.Length == 0)
                return;

            if (MessageBox.Show(string.Format(Resource.CreateNewGroupQuestion, name), caption,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            DS.OID groupOID = session.ObjectDataManager.CreateObject(Objects.TextGroupsDictionary,
                TextDictionary.Attributes.TextRecordsHierarchy.Tag,
                new[]
                {
                    ObjectPropertyBuilder.Create(Group.Category.OID, PropertyTags.ObjectCategoryOID),
                    ObjectPropertyBuilder.Create(name, Group.Attributes.DisplayName.Tag)
                });
            groupBox.Value = groupOID;
        }
    }
}
