/*
 * Entity Framework context exposing only BackupInfos; the constructor called picks which named
 * connection string is used.
 */
using VALRELIO.Entities;
using System.Data.Entity;

namespace VALRELIO.Persistence
{
    public class BackupDatabaseContext : DbContext
    {
        public IDbSet<BackupInfo> BackupInfos { get; set; }

        public BackupDatabaseContext() : base("name=SQLiteBackupInfosConnection") { }

        /// <summary>
        /// Only the presence of the argument matters: true and false both select the user
        /// connection string.
        /// </summary>
        public BackupDatabaseContext(bool local) : base("name=SQLiteBackupInfosUserConnection") { }
    }
}
