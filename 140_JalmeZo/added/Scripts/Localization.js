/* The object container's texts for the scripts of the lists built on it (ObjectContainerModule.RegisterScript), which no file
   held. */
var ObjectContainerLocalizationText = {
	Cancel: 'Cancel',
	ChooseObject: 'Choose',
	Delete: 'Delete',
	RemoveSelectedItemsQuestion: 'Remove the selected items?'
};
