/*
 * Reads Msg_GGFL entities through NHibernate, either all of them or one by its int key, opening
 * and closing a session inside each call. The class has no save or delete path of its own.
 */
using System;
using System.Collections.Generic;
using NHibernate;

namespace LorneRen.Model
{
    /// <summary>
    /// 通知分类列表
    /// </summary>
    public class Msg_GGFLList
    {
        #region public function

        /// <summary>
        /// 获取所有信息
        /// </summary>
        /// <returns></returns>
        public IList<Msg_GGFL> GetList()
        {
            String strSql = "from Msg_GGFL";
            ISession session = BllFactory.SessionFactory.OpenSession();
            IQuery query = session.CreateQuery(strSql);
            IList<Msg_GGFL> list = null;
            try
            {
                list = query.List<Msg_GGFL>();
            }
            finally
            {
                // Closed in finally, so the session is released even when the query throws.
                session.Close();
            }
            return list;
        }

        public Msg_GGFL GetById(int id)
        {
            ISession session = BllFactory.SessionFactory.OpenSession();
            Msg_GGFL item = null;
            try
            {
                // Get returns null when no Msg_GGFL has this key.
                item = session.Get<Msg_GGFL>(id);
            }
            finally
            {
                session.Close();
            }
            return item;
        }

        #endregion
    }
}
