/* The routes module's send dialog (074, Scripts.SendRoutesWizzard.js), which a document's Send on a route button opens
   (Views/Route/_RoutesButtons): it lists the route templates for the document's category (Routes/ShowTemplateRoutesContainerControl,
   140's container, one row checked at a time) and sends the document on the chosen one, its route started
   (Routes/SendDocumentByRoute); done is called after. */
function showSendToRouteDialog(showInNewWindow, info, done) {
	var $dialog = $('<div class="SendToRouteDialog"/>');
	var send = function () {
		var selected = window[$dialog.find('.SelectesOIDsInfo').attr('data-selectesOIDs')] || [];
		if (selected.length != 1) {
			ShowError(RoutesLocalizationText.SendToRoute, RoutesLocalizationText.SelectRouteTemplate);
			return;
		}
		$.ajax({
			type: 'POST',
			url: getBaseURL() + 'Routes/SendDocumentByRoute',
			data: { documentOID: info.DocumentOID, routeOID: selected[0], startRoute: true },
			dataType: 'json',
			success: function (answer) {
				if (answer.result === false)
					ShowException(RoutesLocalizationText.SendToRoute, answer.message, answer.internalError);
				else {
					$dialog.dialog('close');
					if (typeof done == 'function')
						done();
				}
			}
		});
	};
	$dialog.dialog({
		modal: true,
		width: is_mobile_device() ? $(window).width() : 700,
		title: RoutesLocalizationText.SendToRoute,
		close: function () { $dialog.remove(); },
		buttons: [
			{ 'class': 'btn btn-primary SendToRouteButton', text: RoutesLocalizationText.Send, click: send },
			{ 'class': 'btn btn-default', text: DictionariesLocalizationText.Close, click: function () { $dialog.dialog('close'); } }
		]
	});
	$.get(getBaseURL() + 'Routes/ShowTemplateRoutesContainerControl', { documentCategoryOID: info.DocumentCategoryOID }, function (html) {
		$dialog.html(html);
	});
}
