/* A sub-document field's editor (Views/_SubDocumentValueEditorControl), which no file held: with no document in the field its
   button makes one of the field's category under the object and tag (ObjectForm/CreateObjectOID) and puts it in the field;
   with one, the button opens the document's form in a dialog. The button's image tells which it does. */
(function ($) {
	$.subDocumentValueEditorManager = function (options) {
		var $button = $('#' + options.modifyButtonID);
		var $value = $('#' + options.hiddenControlID);
		var showState = function () {
			$button.find('img').attr('src', $value.val() ? options.openDocumentImageUrl : options.createDocumentImageUrl);
		};
		$button.click(function (event) {
			event.preventDefault();
			if ($value.val())
				$.objectFormViewerHelper({ objectOID: $value.val(), showInDialog: true }).showObject();
			else
				$.getJSON(getBaseURL() + 'ObjectForm/CreateObjectOID',
					{ parentObjectOID: options.documentOID, tag: options.tag, categoryOID: options.categoryOID }, function (answer) {
						if (answer && answer.errorMessage)
							ShowException('', answer.errorMessage, answer.exception);
						else {
							$value.val(answer.result).change();
							showState();
						}
					});
		});
		showState();
	};
})(jQuery);
