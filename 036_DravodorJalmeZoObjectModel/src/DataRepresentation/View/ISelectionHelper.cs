using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View
{
    /// <summary>
    /// Process selection from the user. It can operate with the JalmeZo's
    /// CategoryDescription (rowsets of object descriptions), which are showed if the BrowserControl,
    /// faster than BrowserControl, because list of ObjectDescription is stored inside the control.
    /// </summary>
    public interface ISelectionHelper : IDisposable
    {
        /// <summary>
        /// Gets or sets the visible attributes in forms.
        /// </summary>
        /// <value>The visible attributes in forms.</value>
        string[] VisibleAttributesInForms { get; set; }
        /// <summary>
        /// Gets the browser form owned by this instance of selection helper.
        /// </summary>
        IBrowserForm BrowserForm { get; }
        /// <summary>
        /// Sets the restriction category. Only member of this category will
        /// be visible in selection dialog.
        /// </summary>
        /// <param name="categoryDescriptionHolder">Category description for
        /// members selection.</param>
        /// <param name="includeSuperCategories">This parameter says to the JalmeZo,
        /// if members of the super categories will be visible.At the first, the JalmeZo
        /// will show members of the categoryDescriptionHolder category and after that, 
        /// the JalmeZo also show members of the super category of categoryDescriptionHolder,
        /// but the members of the super category must be very different.</param>
        void SetSelectionRestrictCategory(
            ICategoryDescriptionHolder categoryDescriptionHolder,
            bool includeSuperCategories);
        /// <summary>
        /// Gets or sets value indicated, if the user can select more
        /// objects in the BrowserControl or not.
        /// <para>True - the user can select more than one object. If the form will
        /// returned as the DialogResult.OK, the set of the selected objects
        /// can be obtained from the property SelectedOIDs.</para>
        /// <para>False - the user can select only one object at the time.</para>
        /// </summary>
        /// <value><c>true</c> if [multi select]; otherwise, <c>false</c>.</value>
        bool MultiSelect { get; set; }
        /// <summary>
        /// If the SelectRestrictCategory's members are visible in the 
        /// Browser Control, this value is true (if the user didn't chenged
        /// the settings in the Browser Control). 
        /// </summary>
        bool IncludeSuperCategories { get; }
        /// <summary>
        /// Return <c>true</c> when was selected at least one row from control.
        /// Filling of this property can be disalbed per control basis (CheckBoxes
        /// and RadioButtons).
        /// </summary>
        bool SelectionOccured { get; }
        /// <summary>
        /// The restriction category reference.
        /// </summary>
        ICategoryDescriptionHolder SelectionRestrictCategory { get; }
        /// <summary>
        /// Gets the selected objects OIDs, if the user can selecte
        /// more than one row from the BrowserControl at the time,
        /// the returned value is null.
        /// </summary>
        OID[] SelectedOIDs { get; set; }
    }
}
