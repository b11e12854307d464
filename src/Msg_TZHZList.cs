/*
 * Queries and saves NoticeReply records, which link a notice (TZBH) to a replying user (HZR) and
 * carry an SFYY flag that the queries split on. GetList(msgid, userid) returns only rows with SFYY
 * 1, and GetAutoHZ only rows with SFYY 0. Each method opens its own session and closes it in
 * finally, so results come back detached.
 */
using System.Collections.Generic;
using LorneRen.Model;
using NHibernate;
using NHibernate.Criterion;

namespace LorneRen.Model
{
    public class Msg_TZHZList : NHListBase
    {
        #region 公有方法
        /// <summary>
        /// Returns true when at least one reply row links this notice and user, whatever its SFYY;
        /// all matching rows are loaded just to count them.
        /// </summary>
        public bool Exists(string msgid, string userid)
        {
            ISession session = BllFactory.SessionFactory.OpenSession();

            string hql = "from NoticeReply a where a.TZBH = :msgid and a.HZR = :userid ";

            IQuery query = session.CreateQuery(hql);
            query.SetString("msgid", msgid);
            query.SetString("userid", userid);
            IList<NoticeReply> list = null;
            try
            {
                list = query.List<NoticeReply>();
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
        public IList<NoticeReply> GetList()
        {
            // Returns every reply across all notices, newest HZSJ first.
            string hql = "from NoticeReply a order by a.HZSJ desc ";
            ISession session = BllFactory.SessionFactory.OpenSession();
            IQuery query = session.CreateQuery(hql);
            IList<NoticeReply> list = null;
            try
            {
                list = query.List<NoticeReply>();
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
        public IList<NoticeReply> GetList(string msgid, string userid)
        {
            ISession session = BllFactory.SessionFactory.OpenSession();

            // A null userid leaves out the user condition, which returns the SFYY 1 replies of all
            // users for the notice. The parameter is bound under the same check, so the query text
            // and its bindings agree.
            string hql = "from NoticeReply a where a.TZBH = :msgid and a.SFYY = 1 ";
            if (userid != null) hql += "and a.HZR = :userid ";
            hql += "order by a.HZSJ desc ";

            IQuery query = session.CreateQuery(hql);
            query.SetString("msgid", msgid);
            if (userid != null) query.SetString("userid", userid);
            IList<NoticeReply> list = null;
            try
            {
                list = query.List<NoticeReply>();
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
        public NoticeReply GetById(string id)
        {
            ISession session = BllFactory.SessionFactory.OpenSession();
            NoticeReply item = null;
            try
            {
                // Returns null when no reply has this id.
                item = session.Get<NoticeReply>(id);
            }
            finally
            {
                session.Close();
            }
            return item;
        }

        /// <summary>
        /// Returns the first SFYY 0 reply for this notice and user, or null when there is none; the
        /// SFYY check below repeats the query's own filter.
        /// </summary>
        public NoticeReply GetAutoHZ(string msgid, string userid)
        {
            ISession session = BllFactory.SessionFactory.OpenSession();
            NoticeReply item = null;

            string hql = "from NoticeReply a where a.TZBH = :msgid and a.HZR = :userid and a.SFYY = 0 ";
            IQuery query = session.CreateQuery(hql);
            query.SetString("msgid", msgid);
            query.SetString("userid", userid);
            try
            {
                IList<NoticeReply> list = query.List<NoticeReply>();
                // When several SFYY 0 rows match, only the first in query order is returned, and
                // the query sets no ordering.
                if (list != null && list.Count > 0 && list[0].SFYY == 0)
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

        public bool Save(NoticeReply item, bool isAdd)
        {
            // Inserts when isAdd is true and updates otherwise, via NHListBase.Save.
            return base.Save(item, isAdd);
        }

        #endregion
    }

}
