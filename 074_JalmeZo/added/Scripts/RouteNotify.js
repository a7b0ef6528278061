/* The routes module's notification button of a route point (074, Scripts.RouteNotify.js; Views/RoutePoint/_Show): whether the user
   is notified when the point closes, on any result (the button), on a positive or a negative one (its menu). The choice goes into the
   form's hidden fields, saved with the point; the button's image and title tell it. */
$.routeNotifyManager = function (options) {
	var $button = $('#' + options.NotifyOnCloseButtonID),
		$agree = $('#' + options.NotifyOnAgreeHiddenControlID),
		$notAgree = $('#' + options.NotifyOnNotAgreeHiddenControlID);
	var show = function () {
		var agree = $agree.val() == 'true', notAgree = $notAgree.val() == 'true';
		$button.attr('title', agree && notAgree ? options.NotifyOnAnyResultMessage : agree ? options.NotifyOnPositiveResultMessage
			: notAgree ? options.NotifyOnNegativeResultMessage : options.DoNotNotifyMessage);
		$button.find('img').attr('src', agree || notAgree ? options.GreenClockImageUrl : options.RedClockImageUrl);
	};
	var set = function (agree, notAgree) {
		$agree.val(agree.toString());
		$notAgree.val(notAgree.toString());
		$('#' + options.NeedNotifyStateSaveNameHiddenControlID).val('true');
		show();
	};
	$button.click(function (event) {
		event.preventDefault();
		var notified = $agree.val() == 'true' || $notAgree.val() == 'true';
		set(!notified, !notified);
	});
	$('#' + options.NotifyOnCloseButtonIDAgree).click(function (event) {
		event.preventDefault();
		set(true, false);
	});
	$('#' + options.NotifyOnCloseButtonIDNotAgree).click(function (event) {
		event.preventDefault();
		set(false, true);
	});
	show();
};
