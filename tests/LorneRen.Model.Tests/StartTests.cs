/*
 * Checks that starting the data layer builds an NHibernate session factory that maps every model
 * type and can reach the database, and that the BllFactory constructor reads a named config file
 * from a folder. Failed starts with a missing file or a folder with no config throw, while the
 * factory built earlier stays usable.
 */
using System;
using System.IO;
using LorneRen.Model;
using NHibernate;
using NHibernate.Cfg;
using Xunit;

namespace LorneRen.Model.Tests
{
    [Collection("db")]
    public class StartTests
    {
        /// <summary>
        /// Every model type the tests expect to be mapped; each must have class metadata in the
        /// session factory.
        /// </summary>
        private static readonly Type[] mapped =
        {
            typeof(Msg_XXYH), typeof(Msg_TZFL), typeof(MessageKind), typeof(SystemMessageKind),
            typeof(TaskLevel), typeof(TaskStatus), typeof(Msg_RWFL), typeof(Msg_GGFL), typeof(Msg_TZ),
            typeof(NoticeReply), typeof(Msg_XTXX), typeof(Msg_RW), typeof(TaskReply), typeof(Msg_GG),
            typeof(GG_Read)
        };

        [Fact]
        public void InitInstance_builds_the_session_factory_from_the_output_folder()
        {
            Assert.NotNull(BllFactory.InitInstance(AppContext.BaseDirectory));
            foreach (Type type in mapped)
            {
                Assert.NotNull(BllFactory.SessionFactory.GetClassMetadata(type));
            }
            using (ISession session = BllFactory.SessionFactory.OpenSession())
            {
                // A trivial SQL query proves a session can open a real connection, not only that
                // mappings were loaded.
                Assert.Equal(1, session.CreateSQLQuery("select 1").UniqueResult<int>());
            }
        }

        [Fact]
        public void A_named_config_file_is_read_from_the_folder_and_a_missing_one_throws()
        {
            new BllFactory(AppContext.BaseDirectory, "nhibernate.config");
            Assert.NotNull(BllFactory.SessionFactory.GetClassMetadata(typeof(Msg_RW)));
            // Any exception type is accepted for a named file that does not exist.
            Assert.ThrowsAny<Exception>(() => new BllFactory(AppContext.BaseDirectory, "missing.config"));
            string noConfig = Path.Combine(AppContext.BaseDirectory, "no-config");
            // A folder with no config at all throws NHibernate's HibernateConfigException.
            Assert.Throws<HibernateConfigException>(() => new BllFactory(noConfig));
            // The failed constructions leave the session factory from the successful one in place,
            // so metadata is still found.
            Assert.NotNull(BllFactory.SessionFactory.GetClassMetadata(typeof(Msg_RW)));
        }
    }
}
