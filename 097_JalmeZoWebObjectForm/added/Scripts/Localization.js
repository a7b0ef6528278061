/* The object form's texts for its scripts and the forms built on it (ObjectFormModule.RegisterScript), which no file held. */
var ObjectFormLocalizationText = {
	NeedFillRequiredFields: 'Fill in the required fields.'
};
