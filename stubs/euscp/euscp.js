/* Stand-in of the signature vendor's browser library euscp.js (017 and 045 register it as Content.lib.eu.euscp.js; their sign dialogs
   load it when they sign): the vendor's library, its key media support and the key carriers cannot be had here, so this one answers as the
   library does on a machine with no key media attached: it finds none, and signing without a key fails. Written from its
   callers, 017's Scripts.EDIDigitalSignButton.js and 045's signDialogManager. */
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
