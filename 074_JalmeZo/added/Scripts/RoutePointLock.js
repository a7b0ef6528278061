/* The routes module's lock button of a route point (074, Scripts.RoutePointLock.js; Views/RoutePoint/_Show): its dialog lists what
   may not be changed in the point (Data: name, displayName), the checked ones into the form's hidden field (the names joined by commas,
   as the point's controller reads them), saved with the point; read-only for a user who may not change them. */
$.routePointLock = function (options) {
	var $hidden = $('#' + options.LockHiddenID);
	$('#' + options.LockButtonID).toggle(options.ButtonVisible).click(function (event) {
		event.preventDefault();
		var locked = $hidden.val() ? $hidden.val().split(',') : [];
		var $dialog = $('<div class="RoutePointLockDialog"/>');
		$.each(options.Data, function (i, item) {
			var $check = $('<input type="checkbox"/>').val(item.name).prop('checked', $.inArray(item.name, locked) >= 0).prop('disabled', options.ReadOnly);
			$('<div class="checkbox"/>').append($('<label/>').text(' ' + item.displayName).prepend($check)).appendTo($dialog);
		});
		$dialog.dialog({
			modal: true,
			title: options.DialogTitle,
			close: function () { $dialog.remove(); },
			buttons: [
				{ 'class': 'btn btn-primary', text: 'OK', click: function () {
					if (!options.ReadOnly)
						$hidden.val($dialog.find('input:checked').map(function () { return this.value; }).get().join(','));
					$dialog.dialog('close');
				} },
				{ 'class': 'btn btn-default', text: DictionariesLocalizationText.Close, click: function () { $dialog.dialog('close'); } }
			]
		});
	});
};
