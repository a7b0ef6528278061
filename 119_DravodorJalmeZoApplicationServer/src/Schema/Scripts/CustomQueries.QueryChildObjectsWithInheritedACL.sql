-- Every object below @objectId that points at its parent with @parentTag and inherits the ACL
-- (its @inheritTag value in table {0} is not 0), level by level; UNION ends at cycles.
-- Columns: OID of the parent, OID of the child.
WITH RECURSIVE TREE (PARENT_ID, CHILD_ID) AS
(
    SELECT R.VALUE, R.OBJECTS_ID
    FROM RELATION_DATA R
    WHERE R.VALUE = @objectId AND R.TAGID = @parentTag
      AND EXISTS (SELECT 1 FROM {0} I WHERE I.OBJECTS_ID = R.OBJECTS_ID AND I.TAGID = @inheritTag AND I.OBJECTS_USER_ID = @userId AND I.VALUE <> 0)
    UNION
    SELECT R.VALUE, R.OBJECTS_ID
    FROM TREE T INNER JOIN RELATION_DATA R ON R.VALUE = T.CHILD_ID
    WHERE R.TAGID = @parentTag
      AND EXISTS (SELECT 1 FROM {0} I WHERE I.OBJECTS_ID = R.OBJECTS_ID AND I.TAGID = @inheritTag AND I.OBJECTS_USER_ID = @userId AND I.VALUE <> 0)
)
SELECT (SELECT OID FROM OBJECTS WHERE ID = TREE.PARENT_ID) PARENT_OID, (SELECT OID FROM OBJECTS WHERE ID = TREE.CHILD_ID) CHILD_OID
FROM TREE
