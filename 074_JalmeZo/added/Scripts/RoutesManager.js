/* The routes module's route constructor (074, Scripts.RoutesManager.js; Views/Route/_RouteControl), which no file held, in its
   plainest form. The route's steps, as Routes/GetRouteStructure and the route's form give them ([step][point]: id, name, toolTip,
   icon, style, isWaitAllPoints, isDeleteEnabled), stand in the viewer's row, a cell a step and in it a div.RoutePointCell a point
   (data-id); a click chooses a point (RoutePointSelected, SelectionChanged). Points are added, removed and moved to the step before or
   after; GetRouteStructure gives the steps back as the form's save reads them ([step][point]: id, waitAllPoints). */
$.routeConstructorManager = function (options) {
	var rows = [], selectedID = null;
	var manager = {
		subscribeEvents: function () {
			options.RoutePointsViewer.on('click', 'div.RoutePointCell', function () {
				var $old = manager.getRoutePointSelected(), $new = $(this);
				selectedID = $new.data('id');
				manager.refresh();
				if (options.SelectionChanged)
					options.SelectionChanged($old, manager.getRoutePointSelected(), function () { });
			});
		},
		reloadRouteData: function (data) {
			rows = $.map(data || [], function (points) {
				return [{ waitAllPoints: points.length != 0 && points[0].isWaitAllPoints === true, points: points }];
			});
			manager.refresh();
		},
		refresh: function () {
			var $tr = $('<tr/>');
			$.each(rows, function (i, row) {
				var $td = $('<td/>').appendTo($tr);
				$.each(row.points, function (j, point) {
					$('<div class="RoutePointCell RouteCellTitle"/>').attr({ 'data-id': point.id, title: point.toolTip || '', style: point.style || '' })
						.toggleClass('RoutePointSelected', point.id == selectedID)
						.append($('<img/>').attr('src', point.icon)).append($('<span/>').text(' ' + point.name)).appendTo($td);
				});
			});
			options.RoutePointsViewer.find('tbody').empty().append($tr);
		},
		addRoutePoint: function (point) {
			rows.push({ waitAllPoints: false, points: [point] });
			selectedID = point.id;
			manager.refresh();
		},
		getRoutePointSelected: function () {
			var $cell = options.RoutePointsViewer.find('div.RoutePointCell').filter(function () { return $(this).data('id') == selectedID; });
			return $cell.length ? $cell.first() : null;
		},
		getRowIndexData: function ($cell) {
			var id = $cell.data('id');
			for (var i = 0; i < rows.length; i++)
				for (var j = 0; j < rows[i].points.length; j++)
					if (rows[i].points[j].id == id)
						return i;
			return -1;
		},
		getSelectedRoutePointData: function () {
			var $cell = manager.getRoutePointSelected();
			return $cell == null ? null : rows[manager.getRowIndexData($cell)];
		},
		getRowIndex: function (rowData) {
			return $.inArray(rowData, rows);
		},
		getRoutePointCountInRow: function (index) {
			return index < 0 ? 0 : rows[index].points.length;
		},
		isWaitAllPoints: function ($cell) {
			return rows[manager.getRowIndexData($cell)].waitAllPoints;
		},
		setWaitAllPointsState: function (index, state) {
			rows[index].waitAllPoints = state;
		},
		canRemovePoint: function ($cell) {
			var index = manager.getRowIndexData($cell), id = $cell.data('id');
			return index >= 0 && $.grep(rows[index].points, function (point) { return point.id == id && point.isDeleteEnabled === true; }).length != 0;
		},
		removeSelectedRoutePoint: function () {
			var $cell = manager.getRoutePointSelected();
			if ($cell == null || !manager.canRemovePoint($cell))
				return;
			var index = manager.getRowIndexData($cell);
			rows[index].points = $.grep(rows[index].points, function (point) { return point.id != selectedID; });
			if (rows[index].points.length == 0)
				rows.splice(index, 1);
			selectedID = null;
			manager.refresh();
		},
		moveSelectedRoutePointToLeft: function () {
			_move(-1);
		},
		moveSelectedRoutePointToRight: function () {
			_move(1);
		}
	};
	// Moves the chosen point into the step before (-1) or after (1); past the ends, or alone in its step, it gets a step of its own there.
	var _move = function (direction) {
		var $cell = manager.getRoutePointSelected();
		if ($cell == null)
			return;
		var index = manager.getRowIndexData($cell), row = rows[index];
		var point = $.grep(row.points, function (p) { return p.id == selectedID; })[0];
		var target = index + direction;
		if (target < 0 || target >= rows.length) {
			if (row.points.length == 1)
				return;
			row.points = $.grep(row.points, function (p) { return p !== point; });
			rows.splice(target < 0 ? 0 : rows.length, 0, { waitAllPoints: false, points: [point] });
		}
		else {
			row.points = $.grep(row.points, function (p) { return p !== point; });
			rows[target].points.push(point);
			if (row.points.length == 0)
				rows.splice(index, 1);
		}
		manager.refresh();
	};
	manager.GetRouteStructure = function () {
		return $.map(rows, function (row) {
			return [$.map(row.points, function (point) { return { id: point.id, waitAllPoints: row.waitAllPoints.toString() }; })];
		});
	};
	return manager;
};

// Shows the route point in the constructor's frame (its card); blank when none is chosen.
function loadPointInFrame($iframe, pointOID) {
	$iframe.attr('src', pointOID ? getBaseURL() + 'ObjectForm/Show/' + pointOID : 'about:blank');
}

function changeButtonTooltipText(buttonID, text) {
	$('#' + buttonID).attr('title', text);
}

// A point's tooltip in the constructor (the point's state, as its item gives it).
function createRouteToolTip() {
	return $(this).attr('title');
}

/* The route constructor's tooltips of its point cells ($('.RouteCellTitle').uitooltip({ track, content })): jQuery UI 1.8.20 has no
   tooltip widget (1.9 on), so the call is written here in its plainest form: over an element its content (the content function's
   answer, called on the element, or the text given) shows beside the mouse, following it where track is set, until the mouse leaves. */
$.fn.uitooltip = function (options) {
	options = options || {};
	return this.each(function () {
		var element = this, $tip = null;
		var place = function (event) {
			$tip.css({ left: event.pageX + 12, top: event.pageY + 12 });
		};
		$(element).on('mouseenter.uitooltip', function (event) {
			var content = typeof options.content == 'function' ? options.content.call(element) : options.content;
			if (!content)
				return;
			$tip = $('<div class="ui-tooltip ui-widget ui-corner-all ui-widget-content"/>').css({ position: 'absolute', zIndex: 10000, padding: '4px 8px' })
				.html(content).appendTo('body');
			place(event);
		}).on('mousemove.uitooltip', function (event) {
			if ($tip && options.track)
				place(event);
		}).on('mouseleave.uitooltip', function () {
			if ($tip)
				$tip.remove();
			$tip = null;
		});
	});
};
