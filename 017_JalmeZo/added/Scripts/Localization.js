/* The EDI module's texts (017, Scripts.Localization.js) that its sign dialog shows. */
var EDILocalizationText = {
	SignTitle: 'Digital signature',
	Sign: 'Sign',
	Password: 'Key password',
	ReadingKeyMedia: 'Looking for key media...',
	NoKeyMedia: 'No key media found: connect the key medium with your private key to sign the document.',
	EnterPassword: 'Choose the key medium and enter the key\'s password.',
	SignFailed: 'The document was not signed',
	Signed: 'The document is signed.'
};
