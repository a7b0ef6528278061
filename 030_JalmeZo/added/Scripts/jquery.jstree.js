/* jsTree 1.0's calls that the tree (Views/Tree/_TreeControl) makes, in their plainest working form: no registry here serves
   jsTree 1.0 (NuGet has none; Debian's libjs-jquery-jstree is 3.x, which takes other settings).
   $tree.jstree({ json_data: { data: nodes, ajax: { url, data: function ($li) } }, core: { initially_open }, ui: { initially_select } })
   lists the nodes ({ data: { title }, attr, icon, state }) as <li> items with an <a> each, opens the nodes initially_open
   names (by id) and marks those initially_select names; clicking a closed node's <ins> (or $tree.jstree("toggle_node", $li))
   loads its children by the ajax settings and opens it, an open one closes. Events on the tree: load_node.jstree
   (data.rslt.obj: the <li>, -1 for the roots), open_node.jstree and close_node.jstree (data.args[0]: the <li>).
   The tree's menu and the attributes tree of 140's view editor (Views/SimpleCheckedTree) also call: the contextmenu plug-in
   (contextmenu.items(li): a function answering { name: { label, icon, action(li) } } or null; a right click on a node's <a>
   shows them, an item's click runs its action with the tree's instance as this), $.jstree._reference(selector) (the tree's
   instance: refresh(li) loads a node's children again, open_node(li, callback), create(li, 'first', node) adds a node and
   renames it, rename(li): a text box in the node's place whose new name is told by rename_node.jstree, data.rslt { obj, name }),
   and the checkbox plug-in: a check box before each node, checked where its rel is jstree-checked (two_state: on its own). */
(function ($) {
	function render($tree, $ul, nodes) {
		var settings = $tree.data('jstree');
		$.each(nodes, function (i, node) {
			var $li = $('<li />').attr(node.attr || {}).addClass(node.state ? 'jstree-' + node.state : 'jstree-leaf');
			var $a = $('<a href="#" />').text(node.data.title);
			var icon = node.icon || node.data.icon;
			if (icon)
				$('<ins class="jstree-icon" />').css('background-image', 'url(' + icon + ')').prependTo($a);
			if ($.inArray('checkbox', settings.plugins || []) != -1)
				$('<input type="checkbox" class="jstree-checkbox" />').prop('checked', $li.attr('rel') == 'jstree-checked').prependTo($a);
			if ($.inArray($li.attr('id'), settings.ui.initially_select) != -1)
				$a.addClass('jstree-clicked');
			$li.append('<ins class="jstree-ocl">&nbsp;</ins>').append($a).appendTo($ul);
			if ($li.hasClass('jstree-closed') && $.inArray($li.attr('id'), settings.core.initially_open) != -1)
				open($tree, $li);
		});
	}

	function open($tree, $li, callback) {
		var ajax = $tree.data('jstree').json_data.ajax;
		function opened() {
			$li.removeClass('jstree-closed jstree-leaf').addClass('jstree-open');
			$tree.trigger('open_node.jstree', [{ args: [$li[0]] }]);
			if (callback)
				callback();
		}
		if ($li.children('ul').length)
			return opened();
		$.getJSON(ajax.url, ajax.data($li), function (nodes) {
			render($tree, $('<ul />').appendTo($li), nodes || []);
			$tree.trigger('load_node.jstree', [{ rslt: { obj: $li } }]);
			opened();
		});
	}

	function toggle($tree, $li) {
		if ($li.hasClass('jstree-closed'))
			open($tree, $li);
		else if ($li.hasClass('jstree-open')) {
			$li.removeClass('jstree-open').addClass('jstree-closed').children('ul').remove();
			$tree.trigger('close_node.jstree', [{ args: [$li[0]] }]);
		}
	}

	function rename($tree, $li) {
		var $a = $li.children('a'), name = $a.text();
		var $box = $('<input type="text" class="jstree-rename-input" />').val(name).insertAfter($a.hide()).focus();
		var done = function () {
			var newName = $box.val();
			$box.remove();
			$a.contents().filter(function () { return this.nodeType == 3; }).remove();
			$a.append(document.createTextNode(newName)).show();
			$tree.trigger('rename_node.jstree', [{ rslt: { obj: $li, name: newName } }]);
		};
		$box.blur(done).keydown(function (event) {
			if (event.which == 13)
				$box.blur();
		});
	}

	// The tree's instance, as the menu's actions reach it.
	function instance($tree) {
		return {
			refresh: function (li) {
				var $li = $(li);
				if (!$li.is('li'))
					return;
				$li.children('ul').remove();
				$li.removeClass('jstree-open jstree-leaf').addClass('jstree-closed');
				open($tree, $li);
			},
			open_node: function (li, callback) { open($tree, $(li), callback); },
			create: function (li, position, node) {
				var $li = $(li), $ul = $li.children('ul');
				if ($ul.length == 0)
					$ul = $('<ul />').appendTo($li.removeClass('jstree-leaf jstree-closed').addClass('jstree-open'));
				var $temp = $('<ul />');
				render($tree, $temp, [node]);
				var $new = $temp.children('li').prependTo($ul);
				rename($tree, $new);
				return $new;
			},
			rename: function (li) { rename($tree, $(li)); }
		};
	}

	$.jstree = { _reference: function (selector) { return instance($(selector).first()); } };

	function showMenu($tree, $li, event) {
		var items = $tree.data('jstree').contextmenu.items;
		items = $.isFunction(items) ? items($li) : items;
		$('#vakata-contextmenu').remove();
		if (!items)
			return;
		event.preventDefault();
		var $menu = $('<ul id="vakata-contextmenu" class="dropdown-menu" style="display:block;position:absolute;" />')
			.css({ left: event.pageX, top: event.pageY });
		$.each(items, function (name, item) {
			var $a = $('<a href="#" />').attr('rel', name).text(item.label);
			if (item.icon)
				$('<img style="margin-right:4px;" />').attr('src', item.icon).prependTo($a);
			$a.click(function (click) {
				click.preventDefault();
				$menu.remove();
				item.action.call(instance($tree), $li);
			});
			$('<li />').append($a).appendTo($menu);
		});
		$menu.appendTo('body');
		$(document).one('click', function () { $menu.remove(); });
	}

	$.fn.jstree = function (settings, node) {
		return this.each(function () {
			var $tree = $(this);
			if (settings == 'toggle_node')
				return toggle($tree, $(node));
			$tree.addClass('jstree').data('jstree', $.extend(true, { core: { initially_open: [] }, ui: { initially_select: [] } }, settings)).empty();
			render($tree, $('<ul />').appendTo($tree), settings.json_data.data);
			$tree.delegate('ins.jstree-ocl', 'click', function () { toggle($tree, $(this).parent()); });
			if ($.inArray('contextmenu', settings.plugins || []) != -1)
				$tree.delegate('a', 'contextmenu', function (event) { showMenu($tree, $(this).parent(), event); });
			$tree.delegate('input.jstree-checkbox', 'click', function (event) {
				event.stopPropagation();
				$(this).closest('li').attr('rel', this.checked ? 'jstree-checked' : 'jstree-unchecked');
			});
			$tree.trigger('load_node.jstree', [{ rslt: { obj: -1 } }]);
		});
	};
})(jQuery);
