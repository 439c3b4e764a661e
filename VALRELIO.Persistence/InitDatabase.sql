-- Schema of db.valrelio, run by SQLiteDatabaseInitializer at every start: it creates only what is
-- missing. Students.AddInfo, Offerings.Room and FullDay and SchoolClasses.Absent are added by the
-- initializer's own ALTER statements.
CREATE TABLE IF NOT EXISTS [Teachers] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar(4000) NULL,
    [AdditionalInformation] nvarchar(4000) NULL
);
CREATE TABLE IF NOT EXISTS [SchoolClasses] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar(4000) NULL,
    [TeacherId] int NULL,
    [AdditionalInformation] nvarchar(4000) NULL
);
CREATE TABLE IF NOT EXISTS [Students] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [FirstName] nvarchar(4000) NULL,
    [LastName] nvarchar(4000) NULL,
    [SchoolClassId] int NOT NULL,
    [NeedsSpecialEducation] bit NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS [Offerings] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Acronym] nvarchar(4000) NULL,
    [Day] int NOT NULL,
    [Name] nvarchar(4000) NULL,
    [OfferingType] int NOT NULL,
    [TeacherId] int NULL,
    [AdditionalInformation] nvarchar(4000) NULL
);
CREATE TABLE IF NOT EXISTS [Participations] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OfferingId] int NOT NULL,
    [Student_Id] int NULL
);
CREATE TABLE IF NOT EXISTS [BackupInfoes] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar(4000) NULL,
    [FullPath] nvarchar(4000) NULL,
    [CreateDate] datetime NOT NULL,
    [Checksum] int NOT NULL
);
CREATE TABLE IF NOT EXISTS [Backups] (
    [Name] nvarchar(4000) NULL,
    [FullPath] nvarchar(4000) NULL
);
