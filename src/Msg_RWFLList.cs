/*
 * Reads Msg_RWFL task types through NHibernate, either all of them or one by int key, and saves
 * through the inherited base Save. Each read opens a session and closes it in finally, even on
 * failure, so the returned objects are detached.
 */
using System;
using System.Collections.Generic;
using NHibernate;

namespace LorneRen.Model {
    /// <summary>
    /// 任务类型列表
    /// </summary>
    public class Msg_RWFLList:NHListBase {
        #region public function

        /// <summary>
        /// 获取所有信息
        /// </summary>
        /// <returns></returns>
        public IList<Msg_RWFL> GetList() {
            String strSql = "from Msg_RWFL ";
            ISession session = BllFactory.SessionFactory.OpenSession();
            IQuery query = session.CreateQuery(strSql);
            IList<Msg_RWFL> list = null;
            try {
                list = query.List<Msg_RWFL>();
            } finally {
                // Released in finally whether or not the query throws.
                session.Close();
            }
            return list;
        }

        /// <summary>
        /// 获取指定Id的信息
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        public Msg_RWFL GetById(int id) {
            ISession session = BllFactory.SessionFactory.OpenSession();
            Msg_RWFL item = null;
            try {
                // Get returns null when no task type has this key.
                item = session.Get<Msg_RWFL>(id);
            } finally {
                session.Close();
            }
            return item;
        }

        /// <summary>
        /// isAdd is passed through unchanged to the inherited Save.
        /// </summary>
        public bool Save(Msg_RWFL item, bool isAdd) {
            return base.Save(item, isAdd);
        }

        #endregion
    }
}
