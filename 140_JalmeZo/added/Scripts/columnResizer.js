/* The columnResizer plug-in (074's routes container calls it on an easy container's table), which no file held: a header cell's
   right edge dragged sets the cell's width, and options.resizing(event, { column: cell, width }) is told of each move. */
(function ($) {
	$.fn.columnResizer = function (options) {
		return this.each(function () {
			$(this).find('th').each(function () {
				var $column = $(this);
				var $grip = $('<div class="columnResizer-grip"/>').appendTo($column.css('position', 'relative'));
				$grip.mousedown(function (down) {
					var startX = down.pageX, startWidth = $column.width();
					down.preventDefault();
					$(document).on('mousemove.columnResizer', function (move) {
						var width = Math.max(8, startWidth + move.pageX - startX);
						$column.width(width);
						if (options && options.resizing)
							options.resizing(move, { column: $column[0], width: width });
					}).one('mouseup', function () {
						$(document).off('mousemove.columnResizer');
					});
				});
			});
		});
	};
})(jQuery);
