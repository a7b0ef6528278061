/* The dictionaries module's texts (196, Scripts.Localization.js), which its views and the mail controls' dialogs show. */
var DictionariesLocalizationText = {
	Close: 'Close',
	Favorites: 'Favorites',
	RemoveUser: 'Remove user',
	RemoveUserFromPrivateList: 'Remove the user from your favorites?'
};
