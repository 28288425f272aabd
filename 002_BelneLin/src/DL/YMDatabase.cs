/*
 * Wraps one SQLite connection as a process-wide singleton and exposes static generic CRUD and
 * maintenance helpers over it. The static constructor resolves the database path through
 * IoCContainer.Current, so that container must be built and assigned before any member of this
 * class is first touched. Building the connection ensures a table exists for each listed model
 * type. Every static method takes the same lock, so calls from different threads reach the shared
 * connection one at a time.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using SQLite;
using BelneLin.BL.Contracts;
using BelneLin.BL.Models;
using BelneLin.DL.Contracts;
using BelneLin.Infrustructure;

namespace BelneLin.DL
{
    public class YMDatabase : SQLiteConnection
    {
        protected static YMDatabase me = null;
        private static object locker = new object();

        #region Constructors
        /// <summary>
        /// The false argument tells sqlite-net to store DateTime values as text rather than as
        /// ticks.
        /// </summary>
        protected YMDatabase(string dbPath) : base(dbPath, false)
        {
            CreateTable<Holiday>();
            CreateTable<Student>();
            CreateTable<Site>();
            CreateTable<SignInSheet>();
            CreateTable<StdSession>();
            CreateTable<CallLog>();
            CreateTable<SeitLog>();
            CreateTable<Goal>();
            CreateTable<IndirectService>();
            CreateTable<OtherActivity>();
            CreateTable<Schedule>();
            CreateTable<RejectReason>();
            CreateTable<ContactStudent>();
            CreateTable<RSigSite>();
            CreateTable<SignatureRequest>();
        }

        static YMDatabase()
        {
            // The scope lives only long enough to resolve the path helper and is disposed right
            // after.
            using (var scope = IoCContainer.Current.BeginLifetimeScope())
            {
                me = new YMDatabase(scope.Resolve<ISqlLiteConnectionHelper>().DatabaseFilePath());
            }
        }
        #endregion
        //------------------------------------------------

        #region Generic Methods
        public static IEnumerable<T> GetItems<T>() where T : YMModelBase, new()
        {
            lock (locker)
            {
                // ToList runs the query while the lock is held; returning the deferred query would
                // run it after the lock is released.
                return (from i in me.Table<T>() select i).ToList();
            }
        }
      
        public static T GetItem<T>(int id) where T : YMModelBase, new()
        {
            lock (locker)
            {
                // Returns null when no row has this ID.
                return me.Table<T>().FirstOrDefault(x => x.ID == id);
            }
        }

        public static int SaveItem<T>(T item) where T : YMModelBase
        {
            lock (locker)
            {
                // An ID of 0 marks an item never stored, so it is inserted; any other ID updates
                // the existing row.
                if (item.ID != 0)
                {
                    me.Update(item);
                    return item.ID;
                }
                else
                {
                    me.Insert(item);
                    // Holds the new key only if sqlite-net writes it back to the model on insert,
                    // as it does for an auto-increment primary key.
                    return item.ID;
                }
            }
        }

        public static void SaveItems<T>(IEnumerable<T> items) where T : YMModelBase
        {
            lock (locker)
            {
                // The whole batch is one transaction. SaveItem locks again on the same thread,
                // which C# lock allows because it is re-entrant.
                me.BeginTransaction();
                try
                {
                    foreach (T item in items)
                    {
                        SaveItem(item);
                    }
                    me.Commit();
                }
                catch
                {
                    // On any failure no item of the batch is kept, and the original exception is
                    // rethrown.
                    me.Rollback();
                    throw;
                }
            }
        }

        public static int DeleteItem<T>(T item) where T : YMModelBase
        {
            lock (locker)
            {
                // Deletes by primary key, not by matching the object, and returns the number of
                // rows removed.
                return me.Delete<T>(item.ID);
            }
        }

        public static int DeleteItem<T>(int id) where T : YMModelBase, new()
        {
            lock (locker)
            {
                return me.Delete<T>(id);
            }
        }

        #region Maintenance

        public static void ClearTable<T>() where T : YMModelBase, new()
        {
            lock (locker)
            {
                // The table name is the type's name, sqlite-net's default mapping.
                me.Execute($"delete from \"{typeof(T).Name}\"");
            }
        }

        public static int CountTable<T>() where T : YMModelBase, new()
        {
            lock (locker)
            {
                string query = $"select count (*) from \"{typeof(T).Name}\"";
                return me.CreateCommand(query).ExecuteScalar<int>();
            }
        }

        public static bool HasData<T>() where T : YMModelBase, new()
        {
            lock (locker)
            {
                // count(*) yields a single row, so the limit leaves the result unchanged; true
                // when the table has at least one row.
                string query = $"select count (*) from \"{typeof(T).Name}\"  limit 1";
                return me.CreateCommand(query).ExecuteScalar<int>() > 0;
            }
        }

        #endregion
        #endregion
    }
}
