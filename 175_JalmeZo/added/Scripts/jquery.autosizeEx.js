/* The multi-line text editors' sizing (Views/_StringEditControl: $.textareaAutosizer), which no file held: the text areas in
   options.DivContainer are at least options.RowCount rows high and grow with their text. */
(function ($) {
	$.textareaAutosizer = function (options) {
		var $areas = options.DivContainer.find('textarea');
		var resize = function () {
			var lineHeight = parseInt($(this).css('line-height'), 10) || 20;
			$(this).css('height', 'auto');
			$(this).css('height', Math.max(this.scrollHeight, lineHeight * (options.RowCount || 1)) + 'px');
		};
		$areas.css({ overflow: 'hidden', resize: 'none' }).on('input keyup change', resize).each(resize);
		return { resize: function () { $areas.each(resize); } };
	};
})(jQuery);
