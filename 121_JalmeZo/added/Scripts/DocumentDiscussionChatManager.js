/* The document discussion's chat (121, Scripts.DocumentDiscussionChatManager.js), which the discussion part of a document's card
   makes (Views/DocumentDiscussion/_Show): it lists the discussion's messages in the chat's table (DocumentDiscussion/GetChatData,
   asked again every few seconds for those after the last one listed, while the table stands in the page) and posts the text
   written under it to the employees chosen in its recipient editor, or else to every participant of the discussion (options.Menu)
   (DocumentDiscussion/SendDiscussionMessage). */
(function ($) {
	$.documentDiscussionChatManager = function (options) {
		var $table = $('#' + options.TableID);
		var $send = $('#' + options.SendControlID);
		var lastMessageDateTime = '';
		var timer = null;

		var load = function () {
			clearTimeout(timer);
			$.ajax({
				type: 'POST',
				url: getBaseURL() + 'DocumentDiscussion/GetChatData',
				data: { DocumentOID: options.DocumentOID, LastMessageDateTime: lastMessageDateTime },
				dataType: 'json',
				success: function (answer) {
					if (!answer.result)
						return;
					var $rows = $table.find('tbody');
					$.each(answer.result.Items || [], function (index, item) {
						var $row = $('<tr/>');
						$.each([item.f, item.t, item.d, item.c], function (i, text) { $('<td/>').text(text || '').appendTo($row); });
						$rows.append($row);
					});
					lastMessageDateTime = answer.result.LastMessageDateTime || lastMessageDateTime;
				},
				complete: function () {
					if ($.contains(document.documentElement, $table[0]))
						timer = setTimeout(load, 5000);
				}
			});
		};

		var recipients = function () {
			var chosen = [];
			$send.find('select option:selected').each(function () { chosen.push($(this).val()); });
			if (chosen.length == 0)
				chosen = $.map(options.Menu || [], function (item) { return item.Id; });
			return chosen;
		};

		$send.find('.SendDiscussionMessageButton').click(function (event) {
			event.preventDefault();
			var $text = $send.find('textarea').first();
			var message = $.trim($text.val());
			if (!message)
				return;
			var $button = $(this).prop('disabled', true);
			$.ajax({
				type: 'POST',
				url: getBaseURL() + 'DocumentDiscussion/SendDiscussionMessage',
				data: $.postify({ DocumentOID: options.DocumentOID, Message: message, EmployeeOIDs: recipients() }),
				dataType: 'json',
				success: function (answer) {
					if (answer.result === false)
						ShowException(DocumentDiscussionLocalizationText.SendFailed, answer.message, answer.internalError);
					else {
						$text.val('');
						load();
					}
				},
				complete: function () { $button.prop('disabled', false); }
			});
		});

		load();
	};
})(jQuery);
