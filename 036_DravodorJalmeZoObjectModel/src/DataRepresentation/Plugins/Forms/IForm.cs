using System;
using System.ComponentModel;
using System.Drawing;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
  /// <summary>
  /// Plug-in form that the host owns and shuts down.
  /// </summary>
  public interface IForm : IDisposable
  {
    string Text { get;set;}
    Icon FormIcon { get; set;}

    /// <summary>
    /// Set FormSite. Call this function after form has been created and will be shown
    /// </summary>
    void SetSite(IViewSite formSite);

    /// <summary>
    /// Asks whether the form can shut down in the given mode.
    /// </summary>
    ShutdownStatus QueryShutdown(ShutdownMode shutdownMode);

    void Shutdown();

    /// <summary>
    /// OnBeforeShutdown can cancel the shutdown.
    /// </summary>
    event CancelEventHandler OnBeforeShutdown;
    event EventHandler OnAfterShutdown;
  }

  /// <summary>
  /// Adds the parent form.
  /// </summary>
  public interface IForm2 : IForm
  {
    IForm ParentForm { get;set;}
  }
}
