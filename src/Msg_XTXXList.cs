using System.Collections.Generic;
using LorneRen.Model;
using NHibernate;
using NHibernate.Criterion;

namespace LorneRen.Model
{
    public class Msg_XTXXList : NHListBase
    {
        /// <summary>
        /// ЛёШЁЫљгаЗЂЙ§ЕФЪТМў
        /// </summary>
        /// <returns></returns>
        public IList<Msg_XTXX> GetList()
        {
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
        /// ИљОнЪТМўБрКХЛёШЁЪТМўа§ЯИРИЫЕ
        /// </summary>
        /// <param name="id">ЪТМўБрКХ</param>
        /// <returns></returns>
        public Msg_XTXX GetById(string id)
        {
            ISession session = BllFactory.SessionFactory.OpenSession();
            Msg_XTXX item = null;
            try
            {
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
