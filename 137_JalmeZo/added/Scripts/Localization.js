/* The mail module's texts (137, Scripts.Localization.js) that its script shows. */
var MailLocalizationText = {
	CreateMessageFailed: 'The message could not be created'
};
