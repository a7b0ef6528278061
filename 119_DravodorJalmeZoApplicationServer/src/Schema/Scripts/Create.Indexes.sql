-- Lookups of the objects that hold a given object (parents); the other value indexes are made by Management.CreateOrUpdateIndexes.
CREATE INDEX IF NOT EXISTS IDX_RELATION_DATA_VALUE ON RELATION_DATA (VALUE, TAGID)
