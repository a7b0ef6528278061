-- Every object below @objectId that points at its parent through @parentTag and inherits the
-- ACL (its @inheritTag value in table {0}, shared or of user @userId, is not 0), level by level;
-- an object already found is not taken again, so cycles end.
-- Columns: OID of the parent, OID of the child.
SET NOCOUNT ON

DECLARE @tree TABLE (PARENT_ID int NOT NULL, CHILD_ID int NOT NULL PRIMARY KEY, LVL int NOT NULL)
DECLARE @level int
SET @level = 0

INSERT @tree (PARENT_ID, CHILD_ID, LVL)
SELECT MIN(R.VALUE), R.OBJECTS_ID, 0
FROM RELATION_DATA R WITH(NOLOCK)
WHERE R.VALUE = @objectId AND R.TAGID = @parentTag AND R.OBJECTS_ID <> @objectId
  AND EXISTS (SELECT 1 FROM {0} I WITH(NOLOCK) WHERE I.OBJECTS_ID = R.OBJECTS_ID AND I.TAGID = @inheritTag AND I.OBJECTS_USER_ID IN (0, @userId) AND I.VALUE <> 0)
GROUP BY R.OBJECTS_ID

WHILE @@ROWCOUNT > 0
BEGIN
    SET @level = @level + 1

    INSERT @tree (PARENT_ID, CHILD_ID, LVL)
    SELECT MIN(R.VALUE), R.OBJECTS_ID, @level
    FROM @tree T
    INNER JOIN RELATION_DATA R WITH(NOLOCK) ON R.VALUE = T.CHILD_ID
    WHERE T.LVL = @level - 1 AND R.TAGID = @parentTag AND R.OBJECTS_ID <> @objectId
      AND NOT EXISTS (SELECT 1 FROM @tree X WHERE X.CHILD_ID = R.OBJECTS_ID)
      AND EXISTS (SELECT 1 FROM {0} I WITH(NOLOCK) WHERE I.OBJECTS_ID = R.OBJECTS_ID AND I.TAGID = @inheritTag AND I.OBJECTS_USER_ID IN (0, @userId) AND I.VALUE <> 0)
    GROUP BY R.OBJECTS_ID
END

SELECT
    (SELECT OID FROM OBJECTS WITH(NOLOCK) WHERE ID = T.PARENT_ID) PARENT_OID,
    (SELECT OID FROM OBJECTS WITH(NOLOCK) WHERE ID = T.CHILD_ID) CHILD_OID
FROM @tree T
