/* The mail module's texts (137, Scripts.Localization.js) that its scripts show. */
var MailLocalizationText = {
	CreateMessageFailed: 'The message could not be created',
	Name: 'Name',
	Email: 'E-mail address',
	Login: 'Login',
	Password: 'Password',
	AccountNotDetected: 'The mail server settings were not found',
	Next: 'Next',
	Cancel: 'Cancel',
	Delete: 'Delete',
	RemoveSelectedItemsQuestion: 'Delete the selected messages?'
};
