/*
 * Reads and saves TaskLevel rows through NHibernate. Each method opens its own session from
 * BllFactory.SessionFactory and closes it in a finally block, so the objects it returns are
 * detached from any session.
 */
using System.Collections.Generic;
using LorneRen.Model;
using NHibernate;
using NHibernate.Criterion;

namespace LorneRen.Model
{
    public class Msg_RWJBList : NHListBase
    {
        /// <summary>
        /// 获取所有发过的事件
        /// </summary>
        /// <returns></returns>
        public IList<TaskLevel> GetList()
        {
            // This HQL has no filter or ordering, so it returns every TaskLevel in whatever order
            // the database yields.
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
        /// 根据事件编号获取事件详细说明
        /// </summary>
        /// <param name="id">事件编号</param>
        /// <returns></returns>
        public TaskLevel GetById(int id)
        {
            ISession session = BllFactory.SessionFactory.OpenSession();
            TaskLevel item = null;
            try
            {
                // Session.Get returns null when no row has this key, so callers must handle a null
                // result.
                item = session.Get<TaskLevel>(id);
            }
            finally
            {
                session.Close();
            }
            return item;
        }

        #region ★-add-★

        public bool Save(TaskLevel item, bool isAdd)
        {
            // Forwards to NHListBase.Save, which inserts when isAdd is true and updates otherwise,
            // each call in a transaction of its own.
            return base.Save(item, isAdd);
        }

        #endregion

    }
}
