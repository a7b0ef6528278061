-- The schema hash the provider compares with its scripts (Management.CurrentSchemaHash); %SchemaHash% is filled in when the script runs.
DROP FUNCTION IF EXISTS GetSchemaVersion
#GO
CREATE FUNCTION GetSchemaVersion() RETURNS VARCHAR(32) DETERMINISTIC NO SQL RETURN '%SchemaHash%'
