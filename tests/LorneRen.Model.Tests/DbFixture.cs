using System;
using System.Threading;
using LorneRen.Model;
using Xunit;

namespace LorneRen.Model.Tests
{
    /// <summary>
    /// Starts the data layer once on the output folder, as a caller does; the tests share the
    /// database that db/setup.sh makes, so they run one after another and make their own rows.
    /// </summary>
    public class DbFixture
    {
        /// <summary>
        /// The random start keeps ids from earlier runs on the same database from clashing.
        /// Interlocked keeps each NewId unique within a run.
        /// </summary>
        private static int lastId = new Random().Next(1000, 1000000000);

        public DbFixture()
        {
            BllFactory.InitInstance(AppContext.BaseDirectory);
        }

        public static int NewId()
        {
            return Interlocked.Increment(ref lastId);
        }

        public static string NewCode()
        {
            // Twelve hex characters of a new Guid, short enough to embed in ids and names.
            return Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        /// <summary>Adds a row of a look-up table that the library only reads.</summary>
        public static void Insert(object item)
        {
            using (NHibernate.ISession session = BllFactory.SessionFactory.OpenSession())
            {
                session.Save(item);
                session.Flush();
            }
        }

        public static Msg_XXYH NewUser(string name)
        {
            Msg_XXYH user = new Msg_XXYH(NewCode(), name, "");
            new Msg_XXYHList().Save(user);
            return user;
        }
    }

    [CollectionDefinition("db")]
    public class DbCollection : ICollectionFixture<DbFixture> { }
}
