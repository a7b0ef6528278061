/* The document discussion's texts (121, Scripts.Localization.js) that its chat shows. */
var DocumentDiscussionLocalizationText = {
	SendFailed: 'The message was not sent'
};
