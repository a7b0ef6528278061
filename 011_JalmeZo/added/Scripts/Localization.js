/* The mail controls' texts (011, Scripts.Localization.js) that their script shows. */
var MailControlsLocalizationText = {
	SelectAddresses: 'Select addresses',
	Address: 'Address'
};
