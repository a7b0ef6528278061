using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoriesSelectionControl
{
    /// <summary>
    /// A category added to or removed from a CategoriesDataGridView.
    /// </summary>
    public class CategoryDataGridViewEvent : EventArgs
    {
        public CategoryDataGridViewEvent(DS.OID categoryOID)
        {
            CategoryOID = categoryOID;
        }

        public DS.OID CategoryOID { get; private set; }
    }
}
