/*
 * Loads and saves Msg_TZFL records through BllFactory's shared session factory, which must be
 * initialized first. Each read opens its own session and closes it in a finally block, so the
 * returned objects are detached from any session.
 */
using System.Collections.Generic;
using NHibernate;

namespace LorneRen.Model
{
    public class Msg_TZFLList : NHListBase
    {
        public IList<Msg_TZFL> GetList()
        {
            // This HQL query names the mapped class, not a table, and returns every Msg_TZFL row.
            string sql = "from Msg_TZFL";
            ISession session = BllFactory.SessionFactory.OpenSession();
            IQuery query = session.CreateQuery(sql);
            IList<Msg_TZFL> list = null;
            try
            {
                list = query.List<Msg_TZFL>();
            }
            finally
            {
                session.Close();
            }
            return list;
        }

        /// <summary>
        /// Returns null when no row has the given id.
        /// </summary>
        public Msg_TZFL GetById(int id)
        {
            ISession session = BllFactory.SessionFactory.OpenSession();
            Msg_TZFL item = null;
            try
            {
                item = session.Get<Msg_TZFL>(id);
            }
            finally
            {
                session.Close();
            }
           
            return item;
        }
        public bool Save(Msg_TZFL item, bool isAdd)
        {
            return base.Save(item , isAdd);
        }
    }
}
