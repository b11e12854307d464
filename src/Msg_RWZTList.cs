/*
 * Reads and saves TaskStatus rows through NHibernate, each call in a session of its own that is
 * closed before returning, so the objects come back detached. Msg_RWList.ReadMsg uses GetById to
 * pick the initial status of a new reply.
 */
using System.Collections.Generic;
using LorneRen.Model;
using NHibernate;
using NHibernate.Criterion;

namespace LorneRen.Model
{
    public class Msg_RWZTList : NHListBase
    {
        /// <summary>
        /// 获取所有发过的事件
        /// </summary>
        /// <returns></returns>
        public IList<TaskStatus> GetList()
        {
            // Has no filter or ordering, so it returns every TaskStatus row.
            string hql = "from TaskStatus";
            ISession session = BllFactory.SessionFactory.OpenSession();
            IQuery query = session.CreateQuery(hql);
            IList<TaskStatus> list = null;
            try
            {
                list = query.List<TaskStatus>();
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
        public TaskStatus GetById(int id)
        {
            ISession session = BllFactory.SessionFactory.OpenSession();
            TaskStatus item = null;
            try
            {
                // Returns null when no status has this id.
                item = session.Get<TaskStatus>(id);
            }
            finally
            {
                session.Close();
            }
            return item;
        }

        #region ★-add-★

        public bool Save(TaskStatus item, bool isAdd)
        {
            // Inserts when isAdd is true and updates otherwise, through NHListBase.Save.
            return base.Save(item, isAdd);
        }

        #endregion

    }
}
