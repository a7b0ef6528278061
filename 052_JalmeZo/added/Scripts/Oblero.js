// Not in the first commit: ObleroModule registers this script and no file held it.
// The card's reply button (_ReplyButton): an outgoing letter made in the department's outbox folder on the base of this document
// (ObleroController.CreateOnBaseDocument, which copies the document's fields to it and shows it), opened in a new window or in this one
// as the user's settings say.
function CreateOnBaseDocumentCybevik(showDocumentInNewWindow, outboxFolder, documentsTag, outgoingLetterCategory, baseDocumentOID, $button) {
	var url = getBaseURL() + 'Oblero/CreateOnBaseDocument?' + $.param({
		parentObjectOID: outboxFolder,
		tag: documentsTag,
		categoryOID: outgoingLetterCategory,
		baseDocumentOID: baseDocumentOID
	});
	$button.prop('disabled', true);
	if (showDocumentInNewWindow) {
		window.open(url);
		$button.prop('disabled', false);
	}
	else {
		window.location.href = url;
	}
}
