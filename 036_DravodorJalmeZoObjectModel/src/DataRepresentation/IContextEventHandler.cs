/*
 * Delegate type for handlers that take a sender and ContextEventArgs.
 */
using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
  public delegate void ContextEventHandler(object sender, ContextEventArgs e);
}
