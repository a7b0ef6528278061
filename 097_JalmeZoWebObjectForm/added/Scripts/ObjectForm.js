/* The object form's functions (ObjectFormModule.RegisterScript), which no file held: the form (Views/ObjectForm/_Show) names
   the object in the page's title, lists its parts (their titles) in its navigation menu, validates its fields before it is
   posted and shows the save's error (_Error). */
function changeTitle(title) {
	document.title = title;
}

// formId: the form's ClientId; the menu links to each part of the form that has a title.
function initializeNavigation(formId) {
	var $form = $('form[ClientId="' + formId + '"]');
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
