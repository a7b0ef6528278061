/*
 * Presents one object as a selection of exactly one item, which is the context itself, for the
 * inplace forms that ObjectModelSettingsControlHolder builds. Its reload and select methods do
 * nothing.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using System.ComponentModel;

namespace Dravodor.AdministratorWizard.UI.SettingsControls
{
  public class SelectionContext : ISelectionContext, ISelectedItem
  {
    public SelectionContext(IObjectHolder objectHolder, IAttributeDescriptionHolder containerAttribute)
    {
      ContainerAttribute = containerAttribute;
      Object = objectHolder;
    }

    /// <summary>
    /// Any index returns this object, which matches the Count of 1.
    /// </summary>
    public ISelectedItem this[int index]
    {
      get
      {
        return this;
      }
    }

    public IAttributeDescriptionHolder ContainerAttribute { get; protected set; }

    public int Count
    {
      get
      {
        return 1;
      }
    }

    public bool IsContextActive
    {
      get
      {
        return true;
      }
    }

    public IObjectHolder Object { get; protected set; }

    public event EventHandler AfterSelect;

    public event CancelEventHandler BeforeSelect;

    public event ContextEventHandler ContextChanged;

    public void Reload()
    {
    }

    public void SelectAll()
    {
    }

    public void SelectItems(params ISelectedItem[] items)
    {
    }

    /// <summary>
    /// Raises BeforeSelect, skips AfterSelect if any handler set Cancel, and returns that Cancel
    /// flag. With no BeforeSelect handlers the result is false.
    /// </summary>
    internal bool DoSelect()
    {
      var eventArgs = new CancelEventArgs();
      if (BeforeSelect != null)
        BeforeSelect(this, eventArgs);
      if (AfterSelect != null && !eventArgs.Cancel)
        AfterSelect(this, new EventArgs());
      return eventArgs.Cancel;
    }
  }
}
