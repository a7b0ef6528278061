/* The notifications module's connection script (157, Scripts.signalR-connection.js): the page's connection to the notify hub
   (Hubs/NotifyHub) through SignalR's jQuery client. The site hosts no hub and loads no client: the connection stays unmade,
   getConnectionId gives null and notifyItemManager keeps its subscriptions until a connection is made. */
var signalRConnection = (function () {
	var connectionId = null;
	var connected = [];

	if ($.hubConnection) {
		var connection = $.hubConnection();
		connection.createHubProxy('notifyHub');
		connection.start().done(function () {
			connectionId = connection.id;
			$.each(connected, function (index, callback) { callback(connectionId); });
		});
	}

	return {
		getConnectionId: function () { return connectionId; },
		// Calls back once the connection is made (at once if it is).
		onConnected: function (callback) {
			if (connectionId)
				callback(connectionId);
			else
				connected.push(callback);
		}
	};
})();
