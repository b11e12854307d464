/*
 * Reads and saves MessageKind records through the static session factory from BllFactory, which
 * must be built before the first call. Every read opens a fresh session and closes it in a finally
 * block, even when the query throws.
 */
using System.Collections.Generic;
using NHibernate;

namespace LorneRen.Model
{
    public class Msg_XXLXList : NHListBase
    {
        public IList<MessageKind> GetList()
        {
            // HQL against the mapped MessageKind class with no filter, so the list holds every
            // row.
            string sql = "from MessageKind";
            ISession session = BllFactory.SessionFactory.OpenSession();
            IQuery query = session.CreateQuery(sql);
            IList<MessageKind> list = null;
            try
            {
                list = query.List<MessageKind>();
            }
            finally
            {
                session.Close();
            }
            return list;
        }

        /// <summary>
        /// Yields null rather than throwing when the id matches no row.
        /// </summary>
        public MessageKind GetById(int id)
        {
            ISession session = BllFactory.SessionFactory.OpenSession();
            MessageKind item = null;
            try
            {
                item = session.Get<MessageKind>(id);
            }
            finally
            {
                session.Close();
            }
            
            return item;
        } 
        public bool Save(MessageKind item, bool isAdd)
        {
            return base.Save(item , isAdd);
        }
    }
}
