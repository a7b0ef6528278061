/* The notifications module's subscriptions (157, Scripts.notify-item-manager.js): the page's panels ask for their object's
   events; the subscriptions gathered go to Notify/SubscribeEvents in one request, under the page's hub connection. */
var notifyItemManager = (function () {
	var pending = [];

	function subscribe(connectionId) {
		var items = $.map(pending, function (item) { return $.extend({}, item, { ConnectionId: connectionId }); });
		pending = [];
		if (items.length > 0)
			$.ajax({ type: 'POST', url: getBaseURL() + 'Notify/SubscribeEvents', contentType: 'application/json',
				data: JSON.stringify({ notifyObjectInfo: items }) });
	}

	return {
		// Subscribes once the page's hub connection is made: a page without one goes on without events.
		delaySubscribeNotifyEvents: function (notifyObjectSettings) {
			pending.push(notifyObjectSettings);
			if (pending.length == 1)
				signalRConnection.onConnected(function (connectionId) { setTimeout(function () { subscribe(connectionId); }, 0); });
		}
	};
})();
