/*
 * Subscribes and unsubscribes task deliveries and sends their delivery events, returning a
 * TaskDeliveryInfo; it is IDisposable, so the owner must dispose it.
 */
using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.DeliveryEvents
{
    internal interface ITaskDeliveryEventController: IDisposable
    {
        void AdviseOnDelivery(ITaskDelivery delivery);
        void UnadviseOnDelivery(ITaskDelivery delivery);
        TaskDeliveryInfo SendTaskDeliveryEvents(TaskDeliveryInfo deliveryInfo);
    }
}
