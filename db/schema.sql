-- The log of workstation state changes that LogItemsCatalog writes and reads.
CREATE TABLE IF NOT EXISTS LOG_ITEMS (
    ROOT_ID BIGINT NOT NULL,
    PC_ID BIGINT NOT NULL,
    LOG_TIME TIMESTAMP NOT NULL,
    STATE INTEGER NOT NULL
);
