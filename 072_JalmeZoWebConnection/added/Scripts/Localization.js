/* The connection module's texts for its script (ConnectionModule.RegisterScript), which no file held. */
var ConnectionLocalizationText = {
	Title: 'Connection',
	ConnectionLost: 'You are no longer signed in: sign in again.'
};
