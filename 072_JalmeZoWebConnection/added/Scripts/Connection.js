/* The connection module's script (ConnectionModule.RegisterScript), which no file held: whether this page's session still acts
   as a user (Connection/Status); a lost one is told (ConnectionLocalizationText) and leads to the sign-in page. */
var connectionStatus = {
	check: function (userOID, done) {
		$.ajax({ url: getBaseURL() + 'Connection/Status', data: $.postify({ userOID: [userOID] }), cache: false, dataType: 'json' })
			.done(function (answer) { done(answer.result === true); });
	},
	signInAgainIfLost: function (userOID) {
		connectionStatus.check(userOID, function (connected) {
			if (!connected)
				$.simpleAcceptDialog({ Title: ConnectionLocalizationText.Title,
					ShowPage: function ($dialog) { $dialog.setPageData($('<p/>').text(ConnectionLocalizationText.ConnectionLost)); },
					Accept: function () { window.location = getBaseURL(); } });
		});
	}
};
