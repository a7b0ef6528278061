/* jquery.layout's call made by the object browser (Views/ObjectBrowser/Show), in its plainest working form (no registry here
   serves the plug-in): $splitter.layout(options) lays the west pane (tree) beside the center pane (container), with a bar
   between them that resizes the west pane by dragging; the west pane's size is kept in the cookie named options.name
   (saveLayoutCookie) and calls options.onresize_end after a resize. */
(function ($) {
	$.fn.layout = function (options) {
		var $west = this.children('.ui-layout-west'), $center = this.children('.ui-layout-center');
		var layout = { options: options, state: { west: { size: parseInt(GetCookie(options.name), 10) || 250 } } };
		var $bar = $('<div class="ui-layout-resizer" />').attr('title', options.tips ? options.tips.Resize : '').insertAfter($west);
		function size(width) {
			layout.state.west.size = width;
			$west.css({ position: 'absolute', left: 0, top: 0, bottom: 0, width: width });
			$bar.css({ position: 'absolute', left: width, top: 0, bottom: 0 });
			$center.css({ position: 'absolute', left: width + $bar.outerWidth(), top: 0, bottom: 0, right: 0 });
		}
		$bar.mousedown(function (event) {
			event.preventDefault();
			$(document).bind('mousemove.layout', function (e) { size(Math.max(e.pageX - $west.offset().left, 50)); })
				.bind('mouseup.layout', function () {
					$(document).unbind('.layout');
					if (options.onresize_end)
						options.onresize_end();
				});
		});
		size(layout.state.west.size);
		return layout;
	};
})(jQuery);
