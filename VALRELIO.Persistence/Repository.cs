/*
 * Gives the whole program one shared database context, built on the first GetInstance call.
 * Construction first initializes SQLite, retrying Init with true if Init with false throws. It
 * then opens the context, falling back to the per-user connection, and merges duplicate offerings,
 * classes and teachers before dropping orphaned participations. Callers then use the generic
 * InsertOrUpdate, GetAll and Delete on that context, plus raw SQL for the Backups table. Reconnect
 * replaces the context while keeping the connection kind chosen here.
 */
using System;
using System.Linq;
using System.Data.Entity;
using System.Data.SQLite;

using VALRELIO.Entities;
using VALRELIO.Common;
using System.Collections.Generic;

namespace VALRELIO.Persistence
{
    /// <summary>
    /// Šablonas singleton
    /// Realizuotas Lazy inicializavimas (instance = null)
    /// Konstruktorius privatus, norint sukurti galima naudotis per GetInstance(). 
    /// </summary>
    public class Repository
    {
        private static Repository instance;
        
        private DatabaseContext Db { get; set; }     
        // Set when the constructor fell back to the per-user connection, which Reconnect keeps.
        private bool local;
        public static Repository GetInstance()
        {
            // Every later call returns the same object, so all callers share one context and its
            // change tracker.
            if(instance == null) { instance = new Repository(); }
            return instance;
        }
        private Repository() 
        {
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
                Db = new DatabaseContext();
            }
            catch (Exception)
            {
                local = true;
                Db = new DatabaseContext(true);
            }
            // Migravimo problemų sprendimas
            List<OfferingFixer> migratedDuplicateOfferings = Db.Database.SqlQuery<OfferingFixer>("select id as OfferingId, Acronym ,Day from Offerings order by acronym,day,id").ToList<OfferingFixer>();
            // Rows arrive sorted by group key and then id, so the first row of each group has the
            // lowest id and becomes the one kept. For example, offerings 3 and 7 with equal
            // acronym and day: 3 is kept, participations of 7 move to 3, and 7 is deleted.
            string currentGroup = "";
            int originalId = 0;
            foreach (OfferingFixer offer in migratedDuplicateOfferings) 
            {

                string key = offer.Acronym+offer.Day.ToString() ;
                if (key != currentGroup) 
                {
                    originalId = offer.OfferingId;
                }
                // The update also runs for the kept row, where it points participations to the id
                // they already have.
                Db.Database.ExecuteSqlCommand("UPDATE Participations SET OfferingID = " + originalId.ToString() + " WHERE OfferingId = " + offer.OfferingId.ToString() + ";");
                if (originalId != offer.OfferingId) 
                {
                    Db.Database.ExecuteSqlCommand("DELETE FROM Offerings WHERE Id = " + offer.OfferingId.ToString() + ";");
                }

                currentGroup = key;
            }
            // Classes are grouped by name alone. Students are repointed before each duplicate
            // class is deleted, so none are left pointing at a removed id.
            List<ClassFixer> migratedDuplicateClasses = Db.Database.SqlQuery<ClassFixer>("select id as Id, Name from SchoolClasses order by Name, id").ToList<ClassFixer>();
            currentGroup = "";
            originalId = 0;
            foreach (ClassFixer cls in migratedDuplicateClasses)
            {

                string key = cls.Name;
                if (key != currentGroup)
                {
                    originalId = cls.Id;
                }
                Db.Database.ExecuteSqlCommand("UPDATE Students SET SchoolClassID = " + originalId.ToString() + " WHERE SchoolClassId = " + cls.Id.ToString() + ";");
                if (originalId != cls.Id)
                {
                    Db.Database.ExecuteSqlCommand("DELETE FROM SchoolClasses WHERE Id = " + cls.Id.ToString() + ";");
                }

                currentGroup = key;
            }
            // Teachers are merged after classes, so only the classes that survived the previous
            // loop get their TeacherId repointed.
            List<TeacherFixer> migratedDuplicateTeachers = Db.Database.SqlQuery<TeacherFixer>("select id as Id, Name from Teachers order by Name, id").ToList<TeacherFixer>();
            currentGroup = "";
            originalId = 0;
            foreach (TeacherFixer tch in migratedDuplicateTeachers)
            {

                string key = tch.Name;
                if (key != currentGroup)
                {
                    originalId = tch.Id;
                }
                Db.Database.ExecuteSqlCommand("UPDATE SchoolClasses SET TeacherId = " + originalId.ToString() + " WHERE TeacherId = " + tch.Id.ToString() + ";");
                if (originalId != tch.Id)
                {
                    Db.Database.ExecuteSqlCommand("DELETE FROM Teachers WHERE Id = " + tch.Id.ToString() + ";");
                }

                currentGroup = key;
            }
            // Runs after the offering merge, so participations whose offering was deleted above,
            // or never existed, are removed along with those that have no student.
            Db.Database.ExecuteSqlCommand("DELETE FROM Participations WHERE Student_Id IS NULL;");
            Db.Database.ExecuteSqlCommand("DELETE FROM Participations WHERE OfferingId NOT IN (SELECT ID FROM Offerings);");

            
        }
        public void AddBackup(string name, string path) 
        {
            // Values go in as parameters; a null name or path is stored as an empty string.
            Db.Database.ExecuteSqlCommand("INSERT INTO [Backups] (Name,FullPath) VALUES (@name,@path);",
                new SQLiteParameter("@name", name ?? ""), new SQLiteParameter("@path", path ?? ""));
        }
        public void RemoveBackup(string name, string path)
        {
            // Only rows matching both values are removed. Null is turned into an empty string as
            // in AddBackup, so it matches rows added with null.
            Db.Database.ExecuteSqlCommand("DELETE FROM [Backups] WHERE Name = @name AND FullPath = @path;",
                new SQLiteParameter("@name", name ?? ""), new SQLiteParameter("@path", path ?? ""));
        }
        public bool InsertOrUpdate<T>(T entity) where T : BaseEntity
        {
            try
            {
                // Id 0 marks a new entity. Any other id is attached as Modified, so every column
                // of that row is written back.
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
            // Returns an unexecuted query on the shared context; it runs only when enumerated,
            // against whatever context is current then.
            return Db.Set<T>().AsQueryable<T>();
        }
        public void Delete<T>(int id) where T : BaseEntity
        {
            // Find looks in the tracked entities before querying. An unknown id leaves the
            // database untouched and raises nothing.
            T toRemove = Db.Set<T>().Find(id);
            if (toRemove != null) 
            {
                Db.Set<T>().Remove(toRemove);
                Db.SaveChanges();
            }
        }
        public void Reconnect()
        {
            // Entities and queries obtained before this call stay tied to the disposed context.
            Db.Dispose();
            Db = local ? new DatabaseContext(true) : new DatabaseContext();
        }
    }
}
