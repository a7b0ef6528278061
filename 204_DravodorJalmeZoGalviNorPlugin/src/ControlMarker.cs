/*
 * Shows an info icon with a message to the right of chosen controls, and narrows each marked
 * control by the icon's width so that the icon fits beside it. Unmarking a control widens it back
 * by the same amount. The tracked set makes sure a control is narrowed only once while it stays
 * marked.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.InfoErrorProvider;


namespace Dravodor.JalmeZo.GalviNor.Plugin
{
  internal class ControlMarker : IDisposable
  {
    InfoProvider _InfoProvider = new InfoProvider();
    Set<Control> _Controls = new Set<Control>();

    public void AddControl(Control control, string text)
    {
      // Taking the control out and adding it back lets a repeat call change the message without
      // shrinking the control a second time.
      bool alreadyMarked = _Controls.Remove(control);
      if(!alreadyMarked)
        control.Width -= _InfoProvider.Icon.Width;
      _InfoProvider.SetIconAlignment(control, ErrorIconAlignment.MiddleRight);
      _InfoProvider.SetError(control, text);

      _Controls.Add(control);
    }

    public void RemoveControl(Control control)
    {
      if(!_Controls.Remove(control))
        return;

      InternalRemove(control);
    }

    public void InternalRemove(Control control)
    {
      control.Width += _InfoProvider.Icon.Width;
      _InfoProvider.SetError(control, null);
    }

    public void RemoveAll()
    {
      foreach(var kvp in _Controls)
        InternalRemove(kvp.Key);

      _Controls.Clear();
    }

    public void Dispose()
    {
      RemoveAll();
      _InfoProvider.Dispose();
    }
  }
}
