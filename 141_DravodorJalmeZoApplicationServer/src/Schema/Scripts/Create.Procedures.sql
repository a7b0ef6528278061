-- Stored procedures the provider calls; each is dropped and made again, so the batches below
-- are separated by the batch separator line.
IF OBJECT_ID(N'dbo.GetSchemaVersion', N'P') IS NOT NULL DROP PROCEDURE dbo.GetSchemaVersion
IF OBJECT_ID(N'dbo.UpdateBinaryProperties', N'P') IS NOT NULL DROP PROCEDURE dbo.UpdateBinaryProperties
IF OBJECT_ID(N'dbo.GetBinaryPropertyLength', N'P') IS NOT NULL DROP PROCEDURE dbo.GetBinaryPropertyLength
IF OBJECT_ID(N'dbo.ReadBinaryProperty', N'P') IS NOT NULL DROP PROCEDURE dbo.ReadBinaryProperty
IF OBJECT_ID(N'dbo.UpdateBinaryProperty', N'P') IS NOT NULL DROP PROCEDURE dbo.UpdateBinaryProperty
IF OBJECT_ID(N'dbo.TruncateBinaryProperty', N'P') IS NOT NULL DROP PROCEDURE dbo.TruncateBinaryProperty
GO

-- The hash of the schema scripts this database was made with.
CREATE PROCEDURE dbo.GetSchemaVersion
    @result nvarchar(128) OUTPUT
AS
    SET @result = N'%SchemaHash%'
GO

-- Opens the binary property @TAGID of @UserTagOID on each object of @strOIDs (40-character
-- OIDs written one after another), adding an empty value where it is missing when
-- @CreatePropertyIfNotExist is set. One row per property found:
-- position in @strOIDs, row ID, object ID, user ID, read denied (NULL when reading is allowed:
-- a value of another user than the connection's is write-only, except for connection user 0),
-- pointer to the value (the row ID as binary), length of the value.
CREATE PROCEDURE dbo.UpdateBinaryProperties
    @strOIDs text,
    @TAGID int,
    @UserTagOID char(40),
    @CreatePropertyIfNotExist bit,
    @CurrentUserOIDID int
AS
    SET NOCOUNT ON

    DECLARE @oids varchar(max)
    SET @oids = CAST(@strOIDs AS varchar(max))

    DECLARE @userId int
    SELECT @userId = ID FROM dbo.OBJECTS WHERE OID = @UserTagOID
    IF @userId IS NULL
        RETURN

    DECLARE @items TABLE (IDX int NOT NULL PRIMARY KEY, OBJECTS_ID int NOT NULL)
    DECLARE @index int
    SET @index = 0
    WHILE @index * 40 < DATALENGTH(@oids)
    BEGIN
        INSERT @items (IDX, OBJECTS_ID)
        SELECT @index, ID FROM dbo.OBJECTS WHERE OID = SUBSTRING(@oids, @index * 40 + 1, 40)
        SET @index = @index + 1
    END

    IF @CreatePropertyIfNotExist = 1
        INSERT dbo.BLOB_DATA (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE)
        SELECT DISTINCT I.OBJECTS_ID, @TAGID, @userId, 0x
        FROM @items I
        WHERE NOT EXISTS (SELECT 1 FROM dbo.BLOB_DATA B WHERE B.OBJECTS_ID = I.OBJECTS_ID AND B.TAGID = @TAGID AND B.OBJECTS_USER_ID = @userId)

    SELECT
        I.IDX,
        B.ID,
        B.OBJECTS_ID,
        B.OBJECTS_USER_ID,
        CASE WHEN @CurrentUserOIDID <> 0 AND B.OBJECTS_USER_ID NOT IN (0, @CurrentUserOIDID) THEN 1 END,
        CAST(B.ID AS binary(4)),
        CAST(ISNULL(DATALENGTH(B.VALUE), 0) AS int)
    FROM @items I
    INNER JOIN dbo.BLOB_DATA B ON B.OBJECTS_ID = I.OBJECTS_ID AND B.TAGID = @TAGID AND B.OBJECTS_USER_ID = @userId
    ORDER BY I.IDX
GO

-- Length in bytes of the value in row @ID of BLOB_DATA.
CREATE PROCEDURE dbo.GetBinaryPropertyLength
    @ID int
AS
    SELECT CAST(ISNULL(DATALENGTH(VALUE), 0) AS int) FROM dbo.BLOB_DATA WHERE ID = @ID
GO

-- Up to @Count bytes of the value from byte @Offset (0-based); an empty value past the end.
CREATE PROCEDURE dbo.ReadBinaryProperty
    @PropertyPointer varbinary(16),
    @Offset int,
    @Count int,
    @ROWID int
AS
    SELECT ISNULL(SUBSTRING(VALUE, @Offset + 1, @Count), 0x) FROM dbo.BLOB_DATA WHERE ID = @ROWID
GO

-- Writes @Value over @Count bytes of the value from byte @Offset, making it longer when the
-- write goes past its end.
CREATE PROCEDURE dbo.UpdateBinaryProperty
    @PropertyPointer varbinary(16),
    @Offset int,
    @Count int,
    @Value varbinary(max),
    @ROWID int
AS
    SET NOCOUNT ON
    UPDATE dbo.BLOB_DATA SET VALUE = 0x WHERE ID = @ROWID AND VALUE IS NULL
    UPDATE dbo.BLOB_DATA SET VALUE.WRITE(@Value, @Offset, @Count) WHERE ID = @ROWID
GO

-- Cuts the value the pointer (the row ID as binary) stands for to its first @offset bytes.
CREATE PROCEDURE dbo.TruncateBinaryProperty
    @pointer varbinary(16),
    @offset int
AS
    SET NOCOUNT ON
    UPDATE dbo.BLOB_DATA SET VALUE.WRITE(NULL, @offset, NULL) WHERE ID = CAST(@pointer AS int)
