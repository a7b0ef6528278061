-- Procedures of the schema, and GetFileStreamVersion that the filestream set-up adds.
IF OBJECT_ID(N'dbo.GetSchemaVersion', N'P') IS NOT NULL DROP PROCEDURE dbo.GetSchemaVersion
IF OBJECT_ID(N'dbo.UpdateBinaryProperties', N'P') IS NOT NULL DROP PROCEDURE dbo.UpdateBinaryProperties
IF OBJECT_ID(N'dbo.GetBinaryPropertyLength', N'P') IS NOT NULL DROP PROCEDURE dbo.GetBinaryPropertyLength
IF OBJECT_ID(N'dbo.ReadBinaryProperty', N'P') IS NOT NULL DROP PROCEDURE dbo.ReadBinaryProperty
IF OBJECT_ID(N'dbo.UpdateBinaryProperty', N'P') IS NOT NULL DROP PROCEDURE dbo.UpdateBinaryProperty
IF OBJECT_ID(N'dbo.TruncateBinaryProperty', N'P') IS NOT NULL DROP PROCEDURE dbo.TruncateBinaryProperty
IF OBJECT_ID(N'dbo.GetFileStreamVersion', N'P') IS NOT NULL DROP PROCEDURE dbo.GetFileStreamVersion
