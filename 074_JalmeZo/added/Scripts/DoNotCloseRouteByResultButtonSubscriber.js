/* The routes module's button of a route point that keeps the route going whatever the point's result (074,
   Scripts.DoNotCloseRouteByResultButtonSubscriber.js; Views/RoutePoint/_Show): it turns the form's hidden field over, saved with the
   point; its image and title tell whether the route closes on the point's result. */
$.doNotCloseRouteByResultButtonSubscriber = function (options) {
	var $button = $('#' + options.DoNotCloseRouteByResultButtonID), $hidden = $('#' + options.DoNotCloseRouteByResultHiddenID);
	var show = function () {
		var notClosed = $hidden.val() == 'true';
		$button.attr('title', notClosed ? options.RouteNotCloseDescription : options.RouteCloseByResultApprovalDesciption);
		$button.find('img').attr('src', notClosed ? options.ImageRouteNotCloseUrl : options.ImageRouteCloseByResultApprovalUrl);
	};
	$button.toggle(options.ButtonVisible).prop('disabled', !options.ButtonEnabled).click(function (event) {
		event.preventDefault();
		$hidden.val(($hidden.val() != 'true').toString());
		show();
	});
	show();
};
