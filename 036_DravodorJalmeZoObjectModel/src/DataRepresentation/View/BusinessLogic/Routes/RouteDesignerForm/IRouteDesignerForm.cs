/*
 * Extends IRouteDesigner into a disposable designer form with a caption, its WinForms master form
 * and a replaceable IRouteDesignerFormSite.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteDesignerForm
{
    public interface IRouteDesignerForm : IRouteDesigner, IDisposable
    {
        string Caption { get; set; }
        System.Windows.Forms.Form MasterForm { get;}
        IRouteDesignerFormSite RouteDesignerFormSite { get; set; }
    }
}
