/* The object form's functions (ObjectFormModule.RegisterScript), which no file held: the form (Views/ObjectForm/_Show) names
   the object in the page's title, lists its parts (their titles) in its navigation menu, validates its fields before it is
   posted and shows the save's error (_Error). */
function changeTitle(title) {
	document.title = title;
}

// formId: the form's ClientId, which it takes as its id (its save's update target and its validation name it so); the menu links
// to each part of the form that has a title.
function initializeNavigation(formId) {
	var $form = $('form[ClientId="' + formId + '"]').attr('id', formId);
	var $menu = $form.find('.sidemenucontainer ul').empty();
	$form.find('.anchor-header-navigation').each(function () {
		var $part = $(this);
		var title = $.trim($part.find('.form-part-title').first().text());
		if (title)
			$('<li><a href="#"></a></li>').appendTo($menu).children('a').text(title).click(function (e) {
				e.preventDefault();
				$part[0].scrollIntoView();
			});
	});
}

function subscribeFormValidation(selector) {
	$(selector).validate();
}

function showAlertErrorMessage($element, message) {
	$element.empty().append($('<div class="alert alert-danger"/>').text(message)).show();
}

// An editor's handler of its form's event (endEdit: the form ends editing, before its fields are posted).
function subscribeFormEvent($element, eventName, handler) {
	$element.closest('form').on(eventName, handler);
}

// Opens an object of a list (140's container row): its form in the page's container (options.containerID, kept in the browser's
// history), in a dialog where the list stands in none, or in a new window; a row's openfunction is called in their place.
(function ($) {
	$.objectFormViewerHelper = function (options) {
		return {
			showObject: function () {
				var url = getBaseURL() + 'ObjectForm/ShowPartial/' + options.objectOID;
				if (options.openFunction)
					window[options.openFunction](options.objectOID);
				else if (options.showInDialog)
					$.get(url, { is_mobile: is_mobile_device() }, function (html) {
						$('<div/>').html(html).dialog({ modal: true, width: 900, close: function () { $(this).remove(); } });
					});
				else if (options.showDocumentInNewWindow)
					window.open(getBaseURL() + 'ObjectBrowser/Show/' + options.objectOID);
				else {
					showReloader(options.itemID, false);
					showPartialByOID(options.objectOID, false);
					if (options.savePushState)
						webClientPushState(options.objectOID);
				}
			}
		};
	};
})(jQuery);

// The form's edit buttons (Views/Buttons/_EditButton): Edit locks the object (ObjectForm/TryLockObject) and tells the form's
// editors (beginEdit), Apply and Save tell them the editing ends (endEdit: a handler may refuse it) and post the form. A saved
// object's form with Save and no Edit button (edited without a lock) is edited at once, once its parts' scripts have run.
(function ($) {
	$.subscribeObjectFormEditManager = function (options) {
		var $form = options.Form;
		var save = function (event) {
			event.preventDefault();
			var endEdit = $.Event('endEdit');
			$form.trigger(endEdit, [{}]);
			if (!endEdit.isDefaultPrevented())
				$form.submit();
		};
		$(options.SaveButtonID).click(save);
		if (!options.IsNew && $(options.BeginEditButtonID).length == 0)
			setTimeout(function () { $form.trigger('beginEdit', [{}]); }, 0);
		$(options.EndEditButtonID).click(save);
		$(options.BeginEditButtonID).click(function (event) {
			event.preventDefault();
			var begin = function () {
				$(options.BeginEditButtonID).hide();
				$(options.EndEditButtonID).show();
				$form.trigger('beginEdit', [{}]);
			};
			if (options.WithoutLockObject)
				begin();
			else
				sendSimplePostRequest(getBaseURL() + 'ObjectForm/TryLockObject', { id: options.ObjectOID }, options.DocumentEditingText, function (answer) {
					if (answer.result)
						begin();
					else
						ShowError(options.DocumentEditingText, answer.errorMessage);
				});
		});
	};
})(jQuery);

// A container's Create button (140's _CreateButton): the new object of the category chosen, made under the parent's tag, has its
// form (ObjectForm/CreatePartial) shown in the object browser's container, or in a window of its own (ObjectForm/Create).
function createNewObjectForm(inNewWindow, parentObjectOID, tag, categoryOID, $button) {
	var data = { parentObjectOID: parentObjectOID, tag: tag, categoryOID: categoryOID };
	if (inNewWindow)
		window.open(getBaseURL() + 'ObjectForm/Create?' + $.param(data));
	else
		$.get(getBaseURL() + 'ObjectForm/CreatePartial', data, function (html) {
			$('#objectContainer').html(html);
		}).fail(function (xhr) { ShowError(xhr.statusText, xhr.responseText); });
}

// A form's required editors (options.ControlsIDs: 074's route points, 152's registration and signature): the form ends editing
// (endEdit) only when each has a value and options.CustomValidateFunction, where given, agrees.
(function ($) {
	$.objectFormValueRequiredManager = function (options) {
		var ids = options.ControlsIDs || [];
		if (ids.length == 0)
			return;
		subscribeFormEvent($('#' + ids[0]), 'endEdit', function (e) {
			var empty = $.grep(ids, function (id) {
				var value = $('#' + id).val();
				return value == null || value.length == 0;
			});
			$.each(ids, function (i, id) {
				$('#' + id).parent().toggleClass('has-error', $.inArray(id, empty) >= 0);
			});
			if (empty.length != 0) {
				ShowError('', ObjectFormLocalizationText.NeedFillRequiredFields);
				e.preventDefault();
			}
			else if (options.CustomValidateFunction && !options.CustomValidateFunction())
				e.preventDefault();
		});
	};
})(jQuery);
