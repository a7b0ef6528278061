/* The tree's unread marks (030, Scripts.notify-item-tree.js), which no file held: the tree (Views/Tree/_TreeControl) takes a
   renamed node's mark off by removeNotReadedState and, once a node is refreshed, asks Tree/GetTreeNodeAditionalInfo for its
   counts (nrc unread, cc content) by reloadTreeNodeAdditionalData. */
function removeNotReadedState($node) {
	$node.removeAttr('nrc');
	updateNotReadedState($node);
}

function reloadTreeNodeAdditionalData($node) {
	$.ajax({
		type: 'POST',
		url: getBaseURL() + 'Tree/GetTreeNodeAditionalInfo',
		traditional: true,
		data: { objectsOIDs: [$node.attr('id')] },
		dataType: 'json',
		success: function (data) {
			var count = data && data.result && data.result[0];
			if (!count)
				return;
			$node.attr('nrc', count.nrc || '');
			$node.attr('cc', count.cc || '');
			updateNotReadedState($node);
		}
	});
}
