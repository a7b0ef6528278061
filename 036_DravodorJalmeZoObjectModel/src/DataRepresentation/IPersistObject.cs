using System;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
  /// <summary>
  /// Form-side object lifecycle: init or load, then save or delete, then the completed callback.
  /// </summary>
  public interface IPersistObject
  {
    bool IsNewObject { get; }
    bool Dirty { get;}
    /// <summary>
    /// Used for a new object; LoadObject is used for an existing one.
    /// </summary>
    void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute,
                       IObjectSite objectSite);

    void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute,
                    IObjectSite objectSite);

    bool CanSave { get;}
    ActionStatus Save();
    /// <summary>
    /// Called after the site finishes the save.
    /// </summary>
    void SaveCompleted();

    bool DeleteAllowed { get; }
    ActionStatus Delete();
    /// <summary>
    /// Called after the site finishes the delete.
    /// </summary>
    void DeleteCompleted();

    event EventHandler DirtyChanged;
  }

  /// <summary>
  /// Adds save lifecycle events.
  /// </summary>
  public interface IPersistObject2 : IPersistObject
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
  /// Persist object that can be switched to read-only.
  /// </summary>
  public interface IPersistObjectReadonly : IPersistObject
  {
    bool ReadOnly { get; set; }
  }
}
