/* The containers' notices (ContainerInfoNotifyObject, type "Container": Added, Deleted, Modify, Reload), which no file held: a
   notice that the page's notify hub hands on as the document's notifyEvent (notifyObjectInfo, notifyObjectEventData) makes the
   containers of its folder (.notify-container-item by data-notify-oid and data-notify-tag) load their rows again
   (notifyItemChanged, subscribeContainerEvent). */
$(document).on('notifyEvent', function (event, notifyObjectInfo, notifyObjectEventData) {
	if (notifyObjectInfo.Type != 'Container' || notifyObjectEventData.Name == 'Initialized')
		return;
	$('.notify-container-item').filter(function () {
		return $(this).attr('data-notify-oid') == notifyObjectInfo.OID && $(this).attr('data-notify-tag') == notifyObjectInfo.Tag;
	}).trigger('notifyItemChanged', [notifyObjectEventData]);
});
