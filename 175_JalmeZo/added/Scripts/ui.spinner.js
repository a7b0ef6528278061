/* The number editors' spinner (SimpleControlsModule.RegisterScript: ui.spinner.js and ui.spinner.css; jQuery UI 1.8, which the
   site loads, has none), which no file held: $(input).spinner({ step, min, max }) puts up and down buttons beside the input that
   add or take the step from its number within min and max. */
(function ($) {
	$.fn.spinner = function (options) {
		var settings = $.extend({ step: 1 }, options);
		return this.each(function () {
			var $input = $(this);
			var change = function (sign) {
				var value = (parseFloat($input.val()) || 0) + sign * settings.step;
				if (settings.min !== undefined)
					value = Math.max(settings.min, value);
				if (settings.max !== undefined)
					value = Math.min(settings.max, value);
				$input.val(value).change();
			};
			var $buttons = $('<span class="ui-spinner-buttons"/>').insertAfter($input);
			$('<button type="button" class="ui-spinner-up">&#9650;</button>').appendTo($buttons).click(function () { change(1); });
			$('<button type="button" class="ui-spinner-down">&#9660;</button>').appendTo($buttons).click(function () { change(-1); });
		});
	};
})(jQuery);
