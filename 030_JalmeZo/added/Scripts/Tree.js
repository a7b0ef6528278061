/* The tree's manager (TreeModule.RegisterScript), which no file held: Views/Tree/_TreeControl makes it with
   $.treeConstructorManager(settings) and initializes it; the object browser reads a node's object and hierarchy tag from it.
   It builds the jsTree from settings.root_json_data, loads children by settings.get_children_url, opens the nodes
   settings.opened_nodes names and marks the selected one. */
(function ($) {
	$.treeConstructorManager = function (settings) {
		var $tree = $('#' + settings.treeID);
		var manager = {
			getOIDFromNode: function ($node) { return $node.attr('oid'); },
			getTagFromNode: function ($node) { return $node.attr('tag'); },
			initialize: function () {
				$tree.jstree({
					json_data: {
						data: settings.root_json_data,
						ajax: {
							url: settings.get_children_url,
							data: function ($li) {
								return { objectOID: manager.getOIDFromNode($li), hierarchyTag: manager.getTagFromNode($li) || settings.hierarchy_tag, size: 16 };
							}
						}
					}
				});
				manager._openAndSelect($tree);
			},
			// Opens, within $parent, each node that settings.opened_nodes names (then its children the same way) and marks the selected one.
			_openAndSelect: function ($parent) {
				$parent.find('> ul > li').each(function () {
					var $li = $(this);
					if ($.inArray(manager.getOIDFromNode($li), settings.selected_objectOID) != -1)
						$li.children('a').addClass('jstree-clicked');
					if ($li.hasClass('jstree-closed') && $.inArray(manager.getOIDFromNode($li), settings.opened_nodes) != -1)
						$tree.data('jstree_open')($li, function () { manager._openAndSelect($li); });
				});
			}
		};
		return manager;
	};
})(jQuery);
