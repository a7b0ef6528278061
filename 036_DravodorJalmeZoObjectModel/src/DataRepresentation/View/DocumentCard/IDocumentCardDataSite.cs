/*
 * Defines the callbacks held by IDocumentCardView.DocumentCardDataSite. Through them a document
 * card queries cell values, vets and follows row additions and value changes, and builds the label
 * and edit cells of the controls grid. Each call receives the IDocumentCardField concerned.
 */
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.ControlsGrid;
using Dravodor.FUIS.ControlsGrid.Interface;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.UserSettings;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
    public interface IDocumentCardDataSite
    { 
        object QueryCellValue(IObjectHolder dataObject, IDocumentCardField documentCardField, DataGridViewCellValueEventArgs e);
        /// <summary>
        /// Every implementation must assign cancel before returning, as the out parameter requires.
        /// The same holds for BeforeValueChanged.
        /// </summary>
        void BeforeRowAdd(IObjectHolder dataObject, IDocumentCardField documentCardField, out bool cancel);
        void AfterRowAdd(IObjectHolder dataObject, IDocumentCardField documentCardField, ControlsGridRow row, int rowIndex);
        void BeforeValueChanged(IObjectHolder dataObject, IDocumentCardField documentCardField, out bool cancel);
        void AfterValueChanged(IObjectHolder dataObject, IDocumentCardField documentCardField);
        IControlsGridCellLabel CreateControlsGridCellLabel(IDocumentCardField documentCardField);
        IControlsGridCellEdit CreateControlsGridCellEdit(IDocumentCardField documentCardField, IUserSettingsManager settingsManager);
    }
}
