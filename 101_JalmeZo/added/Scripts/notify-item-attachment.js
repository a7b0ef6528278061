/* The attachments' notices (AttachmentInfoNotifyObject, type "Attachment": Added, Deleted, Modify, Reload), which no file held: a
   notice that the page's notify hub hands on as the document's notifyEvent (notifyObjectInfo, notifyObjectEventData) loads the
   object's attachment lists again (140's containers of its form, by data-notify-oid, and its attachment list). */
$(document).on('notifyEvent', function (event, notifyObjectInfo, notifyObjectEventData) {
	if (notifyObjectInfo.Type != 'Attachment' || notifyObjectEventData.Name == 'Initialized')
		return;
	$('.notify-container-item').filter(function () {
		return $(this).attr('data-notify-oid') == notifyObjectInfo.OID;
	}).trigger('notifyItemChanged', [notifyObjectEventData]);
	if (window.reloadAttachmentsList)
		reloadAttachmentsList();
});
