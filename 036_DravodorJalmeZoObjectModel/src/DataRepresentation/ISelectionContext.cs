/*
 * Defines a selection context: an indexed list of selected items, each an object with its
 * container attribute, plus calls to select, select all and reload, and events around selection
 * and context changes.
 */
using System;
using System.ComponentModel;
using System.Runtime.Remoting.Messaging;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
  public interface ISelectedItem
  {
    IObjectHolder Object { get; }
    IAttributeDescriptionHolder ContainerAttribute { get; }
  }

  public interface ISelectionContext
  {
    event EventHandler AfterSelect;

    /// <summary>
    /// Force close current context and select item
    /// </summary>
    event CancelEventHandler BeforeSelect;

    event ContextEventHandler ContextChanged;

    bool IsContextActive { get; }
    
    void SelectItems(params ISelectedItem[] items);
    void SelectAll();


    int Count { get; }
    ISelectedItem this[int index] { get; }

    void Reload();
  }

  /// <summary>
  /// Adds access to the currently active nested selection context and its selection provider.
  /// </summary>
  public interface ISelectionContext2 : ISelectionContext
  {
    ISelectionContext ActiveSelectionContext { get; }
    ISelectionProvider ActiveSelectionProvider { get; }
  }
}
