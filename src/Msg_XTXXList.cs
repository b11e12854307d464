/*
 * Read-only access to system messages (Msg_XTXX) through NHibernate. Each call opens a session,
 * runs one query and closes the session before returning, so the entities come back detached.
 */
using System.Collections.Generic;
using LorneRen.Model;
using NHibernate;
using NHibernate.Criterion;

namespace LorneRen.Model
{
    public class Msg_XTXXList : NHListBase
    {
        /// <summary>
        /// 获取所有发过的事件
        /// </summary>
        /// <returns></returns>
        public IList<Msg_XTXX> GetList()
        {
            // Returns all system messages, with no filter or ordering.
            string hql = "from Msg_XTXX";
            ISession session = BllFactory.SessionFactory.OpenSession();
            IQuery query = session.CreateQuery(hql);
            IList<Msg_XTXX> list = null;
            try
            {
                list = query.List<Msg_XTXX>();
            }
            finally
            {
                session.Close();
            }
            return list;
        }

        /// <summary>
        /// 根据事件编号获取事件详细说明
        /// </summary>
        /// <param name="id">事件编号</param>
        /// <returns></returns>
        public Msg_XTXX GetById(string id)
        {
            ISession session = BllFactory.SessionFactory.OpenSession();
            Msg_XTXX item = null;
            try
            {
                // Looks the message up by primary key and yields null when no row matches; the
                // session closes in finally whether or not the lookup succeeds.
                item = session.Get<Msg_XTXX>(id);
            }
            finally
            {
                session.Close();
            }
            return item;
        }
    }
}
