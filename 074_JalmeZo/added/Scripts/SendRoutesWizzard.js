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

/* A point's "return for revision" (Views/RoutePoint/_RoutePointToolBar): the revision route that Routes/GetRevisionWebRouteInfo made
   for the point's document (one point of the point's category and executor, the revision's text as its content) shown in a dialog,
   its point's form; OK sends the document on it, started (Routes/LinkRouteAndStart); done is called after. */
function ShowDialogSendDocumentToRevisionRoute(info, done) {
	var $dialog = $('<div class="SendToRevisionDialog"/>');
	$dialog.dialog({
		modal: true,
		width: is_mobile_device() ? $(window).width() : 900,
		title: info.Title,
		close: function () { $dialog.remove(); },
		buttons: [
			{ 'class': 'btn btn-primary SendToRevisionButton', text: RoutesLocalizationText.Send, click: function () {
				sendSimplePostRequest(getBaseURL() + 'Routes/LinkRouteAndStart',
					{ DocumentOID: info.DocumentOID, RouteOID: info.RouteOID, PointsOIDs: info.PointsOIDs, StartRoute: true }, info.Title, function (answer) {
						if (answer.result === false) {
							ShowException(info.Title, answer.message, answer.internalError);
							return;
						}
						$dialog.dialog('close');
						if (typeof done == 'function')
							done();
					});
			} },
			{ 'class': 'btn btn-default', text: DictionariesLocalizationText.Close, click: function () { $dialog.dialog('close'); } }
		]
	});
	$.get(getBaseURL() + 'ObjectForm/ShowPartial/' + info.PointsOIDs[0], { is_mobile: is_mobile_device() }, function (html) {
		$dialog.html(html);
	});
}
