/* Stand-in of the signature vendor's browser library euscp.js (017 registers it as Content.lib.eu.euscp.js; its sign dialog loads it
   when it signs): the vendor's library, its key media support and the key carriers cannot be had here, so this one answers as the
   library does on a machine with no key media attached: it finds none, and signing without a key fails. Written from its one
   caller, 017's Scripts.EDIDigitalSignButton.js. */
var EUSignCP = {
	// Calls back with the key media found (none).
	getKeyMedias: function (callback) {
		setTimeout(function () { callback([]); }, 0);
	},
	// Signs data with the private key read from a key medium: there is none to read it from.
	signData: function (keyMedia, password, data, callback, failed) {
		setTimeout(function () { failed(EUSignCP.ERROR_NO_KEY_MEDIA); }, 0);
	},
	ERROR_NO_KEY_MEDIA: 'no key media'
};
