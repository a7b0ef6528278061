/*
 * Declares three contracts around route templates, using the namespace aliases c, f, si and sio.
 * The first is a templates container control with its object container view, parent object holder
 * and action manager. The other two are a template selection form returning selected route OIDs
 * and a save form exposing that container control and a name TextBox. Both forms are disposable
 * and expose their WinForms Form.
 */
using System;
using c = DS;
using f = System.Windows.Forms;
using si = Dravodor.JalmeZo.ObjectModel.Data;
using sio = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ThreadManagement;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.SelectForm
{
    public interface IRouteTemplatesContainerControl
    {
        f.Control Control { get;}
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.IObjectContainerView ObjectContainerView { get; }
        si.IObjectHolder ParentObjectHolder { get; }
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionManager ActionManager { get;}
    }

    public interface ISelectRouteTemplateForm : IDisposable
    {
        f.Form Form { get;}
        /// <summary>
        /// This property is set-only, so callers can set CloseAfterExecutionVisible but cannot read
        /// it back through this interface.
        /// </summary>
        bool CloseAfterExecutionVisible { set;}
        bool CloseParentForm { get;}
        bool DontStartRoute { get;}
        c.OID[] SelectedRouteOIDs { get;}
        sio.IFormManager FormManager { get; set; }
    }
    
    public interface ITemplateSaveForm : IDisposable
    {
        f.Form Form { get;}
        IRouteTemplatesContainerControl RouteTemplatesContainerControl { get;}
        f.TextBox NameTextBox { get;}
        f.DialogResult FormDialogResult { get;}
    }
}
