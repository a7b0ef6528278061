/* The tree's functions (TreeModule.RegisterScript), which no file held: the object browser (Views/ObjectBrowser/Show) reads a
   node's object and hierarchy tag through treeConstructorManager; the tree (Views/Tree/_TreeControl) marks a node that holds
   unread objects (its nrc attribute, the count of them) by updateNotReadedState; its menu deletes a folder (deleteObjectDialog). */
var treeConstructorManager = {
	getOIDFromNode: function ($node) { return $node.attr('id'); },
	getTagFromNode: function ($node) { return $node.attr('tag'); }
};

function updateNotReadedState($node) {
	$node.children('a').toggleClass('jstree-not-readed', parseInt($node.attr('nrc'), 10) > 0);
}

// The tree menu's Delete: once the user agrees, the folder leaves its parent's hierarchy for the waste basket (140's
// deleteObjectDialog2 on ObjectContainer/DeleteObjects); the callback reads the answer (result, errorMessage, exception).
function deleteObjectDialog(parentOID, hierarchyTag, objectsOIDs, callback) {
	deleteObjectDialog2(parentOID, hierarchyTag, false, objectsOIDs, callback);
}
