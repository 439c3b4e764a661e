using System;
using System.Linq;
using System.Data.Entity;
using System.Data.SQLite;

using VALRELIO.Entities;
using VALRELIO.Common;

namespace VALRELIO.Persistence
{
    /// <summary>
    /// Šablonas singleton
    /// Realizuotas Lazy inicializavimas (instance = null)
    /// Konstruktorius privatus, norint sukurti galima naudotis per GetInstance(). 
    /// </summary>
    public class BackupRepository
    {
        /// <summary>
        /// Created on the first GetInstance call; every caller then shares this one context.
        /// </summary>
        private static BackupRepository instance;
        
        private BackupDatabaseContext Db { get; set; }     
        // Set when the constructor fell back to the per-user connection, which Reconnect keeps.
        private bool local;
        public static BackupRepository GetInstance()
        {
            if(instance == null) { instance = new BackupRepository(); }
            return instance;
        }
        private BackupRepository() 
        {
            // If Init(false) throws, it is retried once with true; a second failure leaves the
            // constructor.
            try
            {
                SQLiteDatabaseInitializer.Init(false);
            }
            catch (Exception) 
            {
                SQLiteDatabaseInitializer.Init(true);
            }
            try 
            {                
                Db = new BackupDatabaseContext();
            }
            catch (Exception)
            {
                local = true;
                Db = new BackupDatabaseContext(true);
            }
        }
        public bool InsertOrUpdate<T>(T entity) where T : BaseEntity
        {
            try
            {
                // Id 0 marks a new entity; any other Id is attached as Modified, so all its
                // columns are written. Any failure is reported only as false.
                if (entity.Id == 0) 
                {
                    Db.Set<T>().Add(entity);
                }
                else 
                {
                    Db.Entry(entity).State = EntityState.Modified;
                }
                Db.SaveChanges();
                return true;
            }
            catch (Exception)
            {
                // What the failed save would have added leaves the context again, or every later
                // save would try it anew and fail as well.
                foreach (var entry in Db.ChangeTracker.Entries().Where(e => e.State == EntityState.Added).ToList())
                {
                    entry.State = EntityState.Detached;
                }
                return false;
            }
        }
        public IQueryable<T> GetAll<T>() where T : BaseEntity
        {
            return Db.Set<T>().AsQueryable<T>();
        }
        public void Delete<T>(int id) where T : BaseEntity
        {
            T toRemove = Db.Set<T>().Find(id);
            if (toRemove != null) 
            {
                Db.Set<T>().Remove(toRemove);
                Db.SaveChanges();
            }
        }
        /// <summary>
        /// Queries taken from GetAll before this call stay bound to the disposed context.
        /// </summary>
        public void Reconnect()
        {
            Db.Dispose();
            Db = local ? new BackupDatabaseContext(true) : new BackupDatabaseContext();
        }
    }
}
