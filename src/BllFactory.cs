/*
 * Builds a single NHibernate session factory from an XML config file in a given directory and
 * shares it through static properties. The constructor sets up log4net, points the default
 * assembly and namespace at those of Msg_XXYH, reads the config file and stores the built session
 * factory in a static field. List classes such as Msg_TZFLList open their sessions from
 * SessionFactory, so InitInstance must run before any of them.
 */
using NHibernate;
using NHibernate.Cfg;

namespace LorneRen.Model
{
    public class BllFactory
    {
        private static BllFactory fact = null;
        private static Configuration Configuration;
        private static ISessionFactory _sessionFactory;

        /// <summary>
        /// Reads appDir/nhibernate.config. Every constructor call overwrites the static
        /// Configuration and session factory, whatever fact already holds.
        /// </summary>
        public BllFactory(string appDir)
        {
            string cfgPath = System.IO.Path.Combine(appDir, "nhibernate.config");
            log4net.Config.XmlConfigurator.Configure();
           
            Configuration = new Configuration();
            // The default assembly and namespace must be set before Configure, so that mapping
            // files can name classes without qualifying them.
            Configuration.SetDefaultAssembly(typeof(Msg_XXYH).Assembly.FullName);
            Configuration.SetDefaultNamespace(typeof(Msg_XXYH).Namespace);

            Configuration.Configure(cfgPath);
            _sessionFactory = Configuration.BuildSessionFactory();
        }

        public BllFactory(string appDir, string cfgFileName)
        {
            string cfgPath = System.IO.Path.Combine(appDir, cfgFileName);
            log4net.Config.XmlConfigurator.Configure();

            Configuration = new Configuration();
            Configuration.SetDefaultAssembly(typeof(Msg_XXYH).Assembly.FullName);
            Configuration.SetDefaultNamespace(typeof(Msg_XXYH).Namespace);
            Configuration.Configure(cfgPath);
            _sessionFactory = Configuration.BuildSessionFactory();
        }
        public static BllFactory Factory
        {
            get
            {
                return fact;
            }
        }
        public static ISessionFactory SessionFactory
        {
            get
            {
                return _sessionFactory;
            }
        }

        /// <summary>
        /// Only the first call builds the factory. Later calls ignore their arguments and return
        /// the existing instance.
        /// </summary>
        public static BllFactory InitInstance(string appDir)
        {
            if (fact == null)
            {
                fact = new BllFactory(appDir);
            }
            return fact;
        }
        public static BllFactory InitInstance(string appDir,string cfgFile)
        {
            if (fact == null)
            {
                fact = new BllFactory(appDir, cfgFile);
            }
            return fact;
        }
    }
}
