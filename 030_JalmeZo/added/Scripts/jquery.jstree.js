/* jsTree 1.0's calls that the tree (Views/Tree/_TreeControl) makes, in their plainest working form: no registry here serves
   jsTree 1.0 (NuGet has none; Debian's libjs-jquery-jstree is 3.x, which takes other settings).
   $tree.jstree({ json_data: { data: nodes, ajax: { url, data: function ($li) } }, core: { initially_open }, ui: { initially_select } })
   lists the nodes ({ data: { title }, attr, icon, state }) as <li> items with an <a> each, opens the nodes initially_open
   names (by id) and marks those initially_select names; clicking a closed node's <ins> (or $tree.jstree("toggle_node", $li))
   loads its children by the ajax settings and opens it, an open one closes. Events on the tree: load_node.jstree
   (data.rslt.obj: the <li>, -1 for the roots), open_node.jstree and close_node.jstree (data.args[0]: the <li>). */
(function ($) {
	function render($tree, $ul, nodes) {
		var settings = $tree.data('jstree');
		$.each(nodes, function (i, node) {
			var $li = $('<li />').attr(node.attr || {}).addClass(node.state ? 'jstree-' + node.state : 'jstree-leaf');
			var $a = $('<a href="#" />').text(node.data.title);
			if (node.icon)
				$('<ins class="jstree-icon" />').css('background-image', 'url(' + node.icon + ')').prependTo($a);
			if ($.inArray($li.attr('id'), settings.ui.initially_select) != -1)
				$a.addClass('jstree-clicked');
			$li.append('<ins class="jstree-ocl">&nbsp;</ins>').append($a).appendTo($ul);
			if ($li.hasClass('jstree-closed') && $.inArray($li.attr('id'), settings.core.initially_open) != -1)
				open($tree, $li);
		});
	}

	function open($tree, $li) {
		var ajax = $tree.data('jstree').json_data.ajax;
		function opened() {
			$li.removeClass('jstree-closed').addClass('jstree-open');
			$tree.trigger('open_node.jstree', [{ args: [$li[0]] }]);
		}
		if ($li.children('ul').length)
			return opened();
		$.getJSON(ajax.url, ajax.data($li), function (nodes) {
			render($tree, $('<ul />').appendTo($li), nodes);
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

	$.fn.jstree = function (settings, node) {
		return this.each(function () {
			var $tree = $(this);
			if (settings == 'toggle_node')
				return toggle($tree, $(node));
			$tree.addClass('jstree').data('jstree', $.extend(true, { core: { initially_open: [] }, ui: { initially_select: [] } }, settings)).empty();
			render($tree, $('<ul />').appendTo($tree), settings.json_data.data);
			$tree.delegate('ins.jstree-ocl', 'click', function () { toggle($tree, $(this).parent()); });
			$tree.trigger('load_node.jstree', [{ rslt: { obj: -1 } }]);
		});
	};
})(jQuery);
