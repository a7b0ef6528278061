/*
 * Describes the view under a document card. It loads an object holder with an attribute list and
 * field settings, exposes its fields, ControlsGrid and ToolTip, and reports CanSave. It saves into
 * an object holder, reloads chosen attribute values, and routes cell work through a replaceable
 * IDocumentCardDataSite.
 */
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.ControlsGrid;
using System.Windows.Forms;
using ODATA = Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using FUIS = Dravodor.FUIS.ControlsGrid;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
    public interface IDocumentCardView
    {
        void ActivateField(IDocumentCardField field); 
        IDocumentCardFieldCollection Fields { get;}
        Dravodor.FUIS.ControlsGrid.ControlsGrid ControlsGrid { get; }
        IObjectHolder ObjectHolder { get;}

        void LoadObject(IObjectHolder objectHolder, IAttributeDescriptionHolder[] fields, IFieldSettingsCollection fieldSettingsCollection);
        bool CanSave { get; }        
        void SaveObject(IObjectHolder objectHolder);
        void SaveComplited();        
        void Shutdown();
        /// <summary>
        /// The default site is exposed separately from the settable one, so a replacement site can
        /// still hand calls back to DefaultDocumentCardDataSite.
        /// </summary>
        IDocumentCardDataSite DocumentCardDataSite { get; set; }
        IDocumentCardDataSite DefaultDocumentCardDataSite { get; }
        bool ReadOnly { get; set; }
        ToolTip ToolTip { get; }
        void ReloadValues(IAttributeDescriptionHolder[] attributes);
    }
}
