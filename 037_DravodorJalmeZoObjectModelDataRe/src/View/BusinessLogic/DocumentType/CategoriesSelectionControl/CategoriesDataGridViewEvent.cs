using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoriesSelectionControl
{
    /// <summary>
    /// Categories chosen or removed in a categories list.
    /// </summary>
    public class CategoriesDataGridViewEvent : EventArgs
    {
        public CategoriesDataGridViewEvent(params DS.OID[] categoriesOIDs)
        {
            CategoriesOIDs = categoriesOIDs;
        }

        public DS.OID[] CategoriesOIDs { get; private set; }
    }
}
