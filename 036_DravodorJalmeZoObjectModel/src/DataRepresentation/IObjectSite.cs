using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
  /// <summary>
  /// Host that saves or deletes an object for a form.
  /// </summary>
  public interface IObjectSite
  {
    ActionStatus SaveObject();
    ActionStatus DeleteObject();
  }

  /// <summary>
  /// Adds save lifecycle events.
  /// </summary>
  public interface IObjectSite2 : IObjectSite
  {
    /// <summary>
    /// Event raised before save started
    /// </summary>
    event EventHandler BeforeSave;

    /// <summary>
    /// Event raised after save success
    /// </summary>
    event EventHandler AfterSave;

    /// <summary>
    /// Event raised after save success and persist after save finished
    /// </summary>
    event EventHandler AfterSaveCompleted;
  }

  /// <summary>
  /// Adds delete lifecycle events.
  /// </summary>
  public interface IObjectSite3 : IObjectSite2, IObjectSite
  {
    /// <summary>
    /// Event raised before delete started
    /// </summary>
    event EventHandler BeforeDelete;

    /// <summary>
    /// Event raised after delete success
    /// </summary>
    event EventHandler AfterDelete;

    /// <summary>
    /// Event raised after delete success and persist after save finished
    /// First BeforeDelete raised, than delete object, then AfterDelete and AfterDeleteCompleted raised
    /// </summary>
    event EventHandler AfterDeleteCompleted;
  }

  /// <summary>
  /// Tells whether the save is part of a save-and-close.
  /// </summary>
  public interface IObjectSite4 : IObjectSite3, IObjectSite2, IObjectSite
  {
    bool IsSaveAndCloseContext { get; }
  }
}
