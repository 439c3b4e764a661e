-- Schema of backups.valrelio, run by SQLiteDatabaseInitializer at every start.
CREATE TABLE IF NOT EXISTS [BackupInfoes] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar(4000) NULL,
    [FullPath] nvarchar(4000) NULL,
    [CreateDate] datetime NOT NULL,
    [Checksum] int NOT NULL
);
