/* The attachments' texts for their scripts (AttachmentModule.RegisterScript), which no file held. */
var AttachmentLocalizationText = {
	UploadFailed: 'The file was not uploaded',
	DownloadFailed: 'The files were not downloaded'
};
