/*
 * Combines the public, object-data and internal access-control manager contracts into one
 * disposable type. It also exposes a settable categories manager, the events manager and an event
 * sender.
 */
using System;

using AR = Dravodor.JalmeZo.ApplicationServer.AccessControl;
using EV = Dravodor.JalmeZo.ApplicationServer.Events;
using CAT = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
    internal interface IAccessControlManagerComplex : AR.IManager, IManager, IAccessControlManagerInternal, IDisposable
    {
        CAT.CategoriesManager CategoriesManager { get; set; }
        EV.Manager EventsManager { get; }
        EV.ISender EventsQueueManager { get; }
    }
}
