using System.Collections.Generic;
using LorneRen.Model;
using NHibernate;
using NHibernate.Criterion;

namespace LorneRen.Model
{
    /// <summary>
    /// Reads and saves TaskReply rows. Each method opens its own session and closes it before
    /// returning, so returned entities are detached.
    /// </summary>
    public class Msg_RWHZList : NHListBase
    {
        #region 公有方法
        /// <summary>
        /// True when any TaskReply exists for this task and recipient, whatever its ReadFlag.
        /// ReadMsg uses this so a user's first read adds only one row.
        /// </summary>
        public bool Exists(string msgid, string userid)
        {
            ISession session = BllFactory.SessionFactory.OpenSession();

            string hql = "from TaskReply a where a.TaskCode = :msgid and a.Recipient = :userid ";

            IQuery query = session.CreateQuery(hql);
            query.SetString("msgid", msgid);
            query.SetString("userid", userid);
            IList<TaskReply> list = null;
            try
            {
                list = query.List<TaskReply>();
            }
            finally
            {
                session.Close();
            }

            return list != null && list.Count > 0;
        }

        /// <summary>
        /// 获取消息事件的回复列表
        /// </summary>
        /// <returns></returns>
        public IList<TaskReply> GetList()
        {
            string hql = "from TaskReply a order by a.ReplyTime desc ";
            ISession session = BllFactory.SessionFactory.OpenSession();
            IQuery query = session.CreateQuery(hql);
            IList<TaskReply> list = null;
            try
            {
                list = query.List<TaskReply>();
            }
            finally
            {
                session.Close();
            }
            return list;
        }

        /// <summary>
        /// 根据消息事件的编号可以显示所有(userid==null)或者是指定用户的批复记录(userid==xxx)
        /// </summary>
        /// <param name="msgid"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        public IList<TaskReply> GetList(string msgid, string userid)
        {
            ISession session = BllFactory.SessionFactory.OpenSession();

            // Only replies with ReadFlag = 1 are listed, so the unread rows written by ReadMsg are
            // left out. A null userid drops the recipient filter and returns every recipient's
            // replies, newest first.
            string hql = "from TaskReply a where a.ReadFlag = 1 and a.TaskCode = :msgid ";
            if (userid != null) hql += "and a.Recipient = :userid ";
            hql += "order by a.ReplyTime desc ";

            IQuery query = session.CreateQuery(hql);
            query.SetString("msgid", msgid);
            if (userid != null) query.SetString("userid", userid);
            IList<TaskReply> list = null;
            try
            {
                list = query.List<TaskReply>();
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
        public TaskReply GetById(string id)
        {
            ISession session = BllFactory.SessionFactory.OpenSession();
            TaskReply item = null;
            try
            {
                // Get returns null when no reply has this id.
                item = session.Get<TaskReply>(id);
            }
            finally
            {
                session.Close();
            }
            return item;
        }

        public TaskReply GetAutoHZ(string msgid, string userid)
        {
            ISession session = BllFactory.SessionFactory.OpenSession();
            TaskReply item = null;

            // Looks for the unread row written by ReadMsg so ReMsg can turn it into the reply
            // instead of adding another. The first match is used when several exist, and null is
            // returned when none do.
            string hql = "from TaskReply a where a.TaskCode = :msgid and a.Recipient = :userid and a.ReadFlag = 0 ";
            IQuery query = session.CreateQuery(hql);
            query.SetString("msgid", msgid);
            query.SetString("userid", userid);
            try
            {
                IList<TaskReply> list = query.List<TaskReply>();
                if (list != null && list.Count > 0)
                {
                    item = list[0];
                }
            }
            finally
            {
                session.Close();
            }
            return item;
        }

        #endregion

        #region ★-add-★

        public bool Save(TaskReply item, bool isAdd)
        {
            return base.Save(item, isAdd);
        }

        #endregion
    }

}
