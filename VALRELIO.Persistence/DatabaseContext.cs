/*
 * Entity Framework context over teachers, backup infos, school classes, students and offerings,
 * each exposed as an IDbSet.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using VALRELIO.Entities;

namespace VALRELIO.Persistence {
    public class DatabaseContext : DbContext {
        public IDbSet<Teacher> Teachers { get; set; }
        public IDbSet<BackupInfo> BackupInfos { get; set; }
        public IDbSet<SchoolClass> SchoolClasses { get; set; }
        public IDbSet<Student> Students { get; set; }
        public IDbSet<Offering> Offerings { get; set; }

        public DatabaseContext() : base("name=SQLiteConnection") { }

        /// <summary>
        /// Only the presence of the argument matters: true and false both select the user
        /// connection string instead of the default one.
        /// </summary>
        public DatabaseContext(bool local) : base("name=SQLiteUserConnection") { }
    }
}
