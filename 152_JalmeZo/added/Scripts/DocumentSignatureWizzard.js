/* The EDMS module's document signature wizard (152, Scripts.DocumentSignatureWizzard.js), which no file held, in its plainest form:
   ShowDialogDocumentSignatureWizzard, which the signatures list's "Add signers" button calls. Its dialog shows the employee picker of
   the signers (EDMS/SignatureEmployeeSelectContianerControl, the employees who signed already hidden); OK makes a signature of the
   document for each employee chosen (EDMS/CreateTempararySignature) and links them to the document (EDMS/LinkSignatures), then
   calls completed (the list is loaded again). */
function ShowDialogDocumentSignatureWizzard(options, completed) {
	var $dialog = $.simpleAcceptDialog({
		Title: options.Title,
		Accept: function ($wizzardDialog) {
			var name = $wizzardDialog.find('.SelectObjectDisplayNames').data('selectesoids');
			var executors = (name && window[name]) || [];
			var signatures = [];
			var next = function (index) {
				if (index == executors.length) {
					sendSimplePostRequest(getBaseURL() + 'EDMS/LinkSignatures', { DocumentOID: options.DocumentOID, SignaturesOIDs: signatures }, function () {
						if (completed)
							completed();
					});
					return;
				}
				sendSimplePostRequest(getBaseURL() + 'EDMS/CreateTempararySignature', { DocumentOID: options.DocumentOID, ExecutorsOIDs: [executors[index]] }, function (answer) {
					if (answer.result) {
						signatures = signatures.concat(answer.result.signaturesOIDs);
						next(index + 1);
					}
					else
						ShowException(options.Title, answer.message, answer.internalError);
				});
			};
			if (executors.length != 0)
				next(0);
		},
		ShowPage: function ($wizzardDialog, compliteCallBack) {
			$.ajax({
				type: 'POST',
				url: getBaseURL() + 'EDMS/SignatureEmployeeSelectContianerControl',
				data: $.postify({ SelectedObjectsOIDs: [], HiddenEmployeesOIDs: options.HiddenEmployeesOIDs || [], IconSize: 16 }),
				success: function (html) {
					$wizzardDialog.setPageData(html);
					compliteCallBack();
				}
			});
		}
	});
	$dialog.dialog('option', 'width', 800);
	return $dialog;
}
