using System.Collections.Generic;
using LorneRen.Model;
using NHibernate;
using NHibernate.Criterion;

namespace LorneRen.Model
{
    public class Msg_RWJBList : NHListBase
    {
        /// <summary>
        /// ЛёШЁЫљгаЗЂЙ§ЕФЪТМў
        /// </summary>
        /// <returns></returns>
        public IList<TaskLevel> GetList()
        {
            string hql = "from TaskLevel";
            ISession session = BllFactory.SessionFactory.OpenSession();
            IQuery query = session.CreateQuery(hql);
            IList<TaskLevel> list = null;
            try
            {
                list = query.List<TaskLevel>();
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
        public TaskLevel GetById(int id)
        {
            ISession session = BllFactory.SessionFactory.OpenSession();
            TaskLevel item = null;
            try
            {
                item = session.Get<TaskLevel>(id);
            }
            finally
            {
                session.Close();
            }
            return item;
        }

        #region Ёя-add-Ёя

        public bool Save(TaskLevel item, bool isAdd)
        {
            return base.Save(item, isAdd);
        }

        #endregion

    }
}
