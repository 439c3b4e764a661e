/*
 * Creates or upgrades two SQLite files at startup. It runs InitDatabase.sql against the main
 * database, adds columns that older schemas lack and backfills FullDay, then runs
 * InitBackupDatabase.sql against backups.valrelio. With local set, both paths get the
 * |DataDirectory| prefix; otherwise they resolve relative to the working directory. Any exception
 * inside the try ends the process with exit code -1.
 */
using System;
using System.Data.SQLite;
using System.IO;

using VALRELIO.Common;
using VALRELIO.Entities;

namespace VALRELIO.Persistence
{
    public static class SQLiteDatabaseInitializer
    {
        public static void Init(bool local)
        {
            // Both scripts are read before the try, so a missing script file throws to the caller
            // instead of exiting.
            string initDatabase = File.ReadAllText("InitDatabase.sql");
            string initBackupDatabase = File.ReadAllText("InitBackupDatabase.sql");

            SQLiteConnection con = new SQLiteConnection(
                string.Format("Data Source={0};", (local ? "|DataDirectory|\\" : "") + Consts.DATABASE_FILENAME)
            );

            con.Open();

            try
            {
                using (SQLiteCommand com = new SQLiteCommand(initDatabase, con))
                {
                    com.ExecuteNonQuery();
                }

                // Each check counts tables of the given name whose stored CREATE text contains the
                // column name. COUNT comes back as a 64-bit integer, hence the cast to long. A
                // result of 0 means the column is absent and triggers the ALTER TABLE, so each
                // column is added at most once.
                using (SQLiteCommand cmd = new SQLiteCommand("SELECT COUNT(tbl_name) FROM sqlite_master WHERE type LIKE 'table' AND tbl_name LIKE 'Students' AND sql like '%[AddInfo]%'", con))
                    if ((long)cmd.ExecuteScalar() == 0)
                        using (SQLiteCommand com = new SQLiteCommand("ALTER TABLE [Students] ADD COLUMN [AddInfo] nvarchar(255) NULL;", con))
                            com.ExecuteNonQuery();

                using (SQLiteCommand cmd = new SQLiteCommand("SELECT COUNT(tbl_name) FROM sqlite_master WHERE type LIKE 'table' AND tbl_name LIKE 'Offerings' AND sql like '%Room%'", con))
                    if ((long)cmd.ExecuteScalar() == 0)
                        using (SQLiteCommand com = new SQLiteCommand("ALTER TABLE [Offerings] ADD COLUMN [Room] nvarchar(4000) NULL;", con))
                            com.ExecuteNonQuery();

                using (SQLiteCommand cmd = new SQLiteCommand("SELECT COUNT(tbl_name) FROM sqlite_master WHERE type LIKE 'table' AND tbl_name LIKE 'Offerings' AND sql like '%FullDay%'", con))
                    if ((long)cmd.ExecuteScalar() == 0)
                        using (SQLiteCommand com = new SQLiteCommand("ALTER TABLE [Offerings] ADD COLUMN [FullDay] bit NOT NULL DEFAULT 0;", con))
                            com.ExecuteNonQuery();

                // Runs the backfill only while no lunch row is marked full-day yet, as right after
                // the column was added.
                using (SQLiteCommand cmd = new SQLiteCommand("SELECT COUNT(*) FROM Offerings WHERE FullDay = 1 AND OfferingType=" + (int)OfferingType.LUNCH, con))
                    if ((long)cmd.ExecuteScalar() == 0)
                    {
                        // Marks lunch, learn-time and AG offerings as full-day; other offering
                        // types keep whatever FullDay value they hold.
                        using (SQLiteCommand com = new SQLiteCommand("UPDATE [Offerings] SET [FullDay] = 1 WHERE [OfferingType] = " + (int)OfferingType.LUNCH
                            + " OR [OfferingType] = " + (int)OfferingType.LEARN_TIME + " OR [OfferingType] = " + (int)OfferingType.AG + ";", con))
                            com.ExecuteNonQuery();

                        // After this, every row holds 0 or 1 in FullDay.
                        using (SQLiteCommand com = new SQLiteCommand("UPDATE [Offerings] SET [FullDay] = 0 WHERE [FullDay] IS NULL;", con))
                            com.ExecuteNonQuery();
                    }

                using (SQLiteCommand cmd = new SQLiteCommand("SELECT COUNT(tbl_name) FROM sqlite_master WHERE type LIKE 'table' AND tbl_name LIKE 'SchoolClasses' AND sql like '%[Absent]%'", con))
                    if ((long)cmd.ExecuteScalar() == 0)
                        using (SQLiteCommand com = new SQLiteCommand("ALTER TABLE [SchoolClasses] ADD COLUMN [Absent] bit NOT NULL DEFAULT 0;", con))
                            com.ExecuteNonQuery();

                // The main connection is closed and the variable is reused for the backup file, so
                // the catch block closes whichever connection is current.
                con.Close();
                con = new SQLiteConnection(
                    "Data Source=" + (local ? "|DataDirectory|\\" : "") + "backups.valrelio;"
                );
                con.Open();

                using (SQLiteCommand com = new SQLiteCommand(initBackupDatabase, con))
                {
                    com.ExecuteNonQuery();
                }
                con.Close();
            }
            catch (Exception)
            {
                // A failure in any step, including a single script statement, closes the
                // connection and terminates the whole process rather than returning.
                con.Close();
                Environment.Exit(-1);
            }
        }
    }
}
