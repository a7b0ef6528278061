/* The routes module's routes container of a document's card (074, Scripts.RoutesContainer.js; Views/Route/_RoutesContainerControl,
   _RoutesControl, _RoutesHiddenControl): the document's routes, each row a route (class Route) followed by its points' rows (class
   RoutePoint, the same data-routeOID); a route's points shown or hidden (the route row's data-pointsShow); a row's object shown in the
   control's frame; the hidden (old) routes loaded on demand (Routes/ShowOldRoutes). */

// Shows or hides the points of the route (its route row keeps data-pointsShow, which the grid's reload reads back).
function changeRouteVisibleStateByOID(routeOID, show) {
	$('tr.Route').filter(function () { return $(this).data('routeoid') == routeOID; }).attr('data-pointsShow', show ? 'true' : 'false');
	$('tr.RoutePoint').filter(function () { return $(this).data('routeoid') == routeOID; }).toggle(show);
}

// Shows the object (a route point, a route) in the routes control's frame; nothing when no object is given.
function loadObjectInFrame($iframe, oid) {
	if (oid)
		$iframe.attr('src', getBaseURL() + 'ObjectForm/Show/' + oid);
}

function showPoint($iframe, oid) {
	loadObjectInFrame($iframe, oid);
}

// The document's routes again with the given number of its hidden (old) routes, into the container's routes.
function reloadRouteGridInternal2(documentOID, mainDivID, routesID, showNumberHiddenRoutes) {
	$.get(getBaseURL() + 'Routes/ShowOldRoutes', { id: documentOID, showNumberHiddenRoutes: showNumberHiddenRoutes }, function (answer) {
		if (answer && answer.result === false) {
			ShowException(RoutesLocalizationText.Routes, answer.message, answer.internalError);
			return;
		}
		$('#' + routesID).html(answer);
	});
}

$.routesContainer = function (options) {
	var container = {
		visibleRoutes: function (routesOIDs) {
			$.each(routesOIDs, function (i, oid) { changeRouteVisibleStateByOID(oid, true); });
		},
		hideRoutes: function (routesOIDs) {
			$.each(routesOIDs, function (i, oid) { changeRouteVisibleStateByOID(oid, false); });
		},
		// A route row's click shows or hides its points (a guest sees them as they are).
		subcribeEvents: function (isGuest) {
			if (isGuest)
				return;
			options.elementInRoutsControl.on('click', 'tr.Route', function () {
				changeRouteVisibleStateByOID($(this).data('routeoid'), $(this).attr('data-pointsShow') != 'true');
			});
		},
		// The route rows' menu: stop or delete the route where its row allows it (data-canStop, data-canRemove).
		createMenu: function (disableCreateRoute) {
			options.elementInRoutsControl.on('contextmenu', 'tr.ContextMenuRoutes', function (event) {
				var $row = $(this), routeOID = $row.data('routeoid');
				event.preventDefault();
				var $menu = $('<ul class="dropdown-menu RoutesContainerMenu"/>').css({ display: 'block', position: 'fixed', left: event.clientX, top: event.clientY });
				var item = function (text, action, enabled) {
					$('<li/>').toggleClass('disabled', !enabled).append($('<a href="#"/>').text(text).click(function (e) {
						e.preventDefault();
						$menu.remove();
						if (enabled)
							$.post(getBaseURL() + 'Routes/' + action, { routeOID: routeOID }, function (answer) {
								if (answer.result === false)
									ShowException(text, answer.message, answer.internalError);
								else
									reloadRouteGrid();
							}, 'json');
					})).appendTo($menu);
				};
				item(RoutesLocalizationText.StopRoute, 'StopRoute', $row.data('canstop') === true);
				item(RoutesLocalizationText.DeleteRoute, 'DeleteRoute', $row.data('canremove') === true);
				$('.RoutesContainerMenu').remove();
				$menu.appendTo('body');
				$(document).one('click', function () { $menu.remove(); });
			});
		}
	};
	return container;
};
