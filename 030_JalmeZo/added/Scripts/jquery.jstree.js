/* jsTree 1.0's calls that the tree (Scripts/Tree.js, Views/ObjectBrowser/Show) makes, in their plainest working form: no
   registry here serves jsTree 1.0 (NuGet has none; Debian's libjs-jquery-jstree is 3.x, which takes other settings).
   $tree.jstree({ json_data: { data: nodes, ajax: { url, data: function ($li) } } }) lists the nodes
   ({ data: { title }, attr, icon, state }) as <li> items with an <a> each; clicking a closed node's <ins> loads its
   children by the ajax settings and opens it, an open one closes; open_node.jstree and close_node.jstree fire on the tree
   with data.args[0] the <li>. */
(function ($) {
	function render($tree, $ul, nodes) {
		$.each(nodes, function (i, node) {
			var $li = $('<li />').attr(node.attr || {}).addClass(node.state ? 'jstree-' + node.state : 'jstree-leaf');
			var $a = $('<a href="#" />').text(node.data.title);
			if (node.icon)
				$('<ins class="jstree-icon" />').css('background-image', 'url(' + node.icon + ')').prependTo($a);
			$li.append('<ins class="jstree-ocl">&nbsp;</ins>').append($a).appendTo($ul);
		});
	}

	function open($tree, $li, done) {
		var settings = $tree.data('jstree').json_data.ajax;
		function opened() {
			$li.removeClass('jstree-closed').addClass('jstree-open');
			$tree.trigger('open_node.jstree', [{ args: [$li[0]] }]);
			if (done)
				done();
		}
		if ($li.children('ul').length)
			return opened();
		$.getJSON(settings.url, settings.data($li), function (nodes) {
			render($tree, $('<ul />').appendTo($li), nodes);
			opened();
		});
	}

	$.fn.jstree = function (settings) {
		return this.each(function () {
			var $tree = $(this).addClass('jstree').data('jstree', settings).empty();
			render($tree, $('<ul />').appendTo($tree), settings.json_data.data);
			$tree.delegate('ins.jstree-ocl', 'click', function () {
				var $li = $(this).parent();
				if ($li.hasClass('jstree-closed'))
					open($tree, $li);
				else if ($li.hasClass('jstree-open')) {
					$li.removeClass('jstree-open').addClass('jstree-closed').children('ul').remove();
					$tree.trigger('close_node.jstree', [{ args: [$li[0]] }]);
				}
			});
			$tree.data('jstree_open', function ($li, done) { open($tree, $li, done); });
		});
	};
})(jQuery);
