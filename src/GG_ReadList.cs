/*
 * Keeps track of GG_Read records through NHibernate. It can list all of them, list those for one
 * announcement code, fetch one by id, or add one only when no record yet pairs the given
 * announcement code and user code. Each method opens its own session from
 * BllFactory.SessionFactory and closes it in a finally block, so returned entities are detached
 * and every call stands alone. The add step goes through the two-argument Save this class
 * inherits.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using NHibernate;

namespace LorneRen.Model
{
    
        /// <summary>
        /// 公告已读列表
        /// </summary>
        public class GG_ReadList : NHListBase
        {
            #region public function

            /// <summary>
            /// 获取所有信息
            /// </summary>
            /// <returns></returns>
            public IList<GG_Read> GetList()
            {
                // HQL over the mapped GG_Read entity with no filter or ordering, so row order is
                // whatever the database returns.
                String strSql = "from GG_Read";
                ISession session = BllFactory.SessionFactory.OpenSession();
                IQuery query = session.CreateQuery(strSql);
                IList<GG_Read> list = null;
                try
                {
                    list = query.List<GG_Read>();
                }
                finally
                {
                    // Closing in finally releases the session even when the query throws; the
                    // exception still propagates and the return below is not reached.
                    session.Close();
                }
                return list;
            }
            /// <summary>
            /// 获取所有信息
            /// </summary>
            /// <returns></returns>
            public IList<GG_Read> GetReadedList(string GGBH)
            {
                
                // AnnouncementCode is bound as a named parameter, not joined into the query text.
                String strSql = "from GG_Read where AnnouncementCode = :ggbh";
                ISession session = BllFactory.SessionFactory.OpenSession();
                IQuery query = session.CreateQuery(strSql);
                query.SetString("ggbh", GGBH);
                IList<GG_Read> list = null;
                try
                {
                    list = query.List<GG_Read>();
                }
                finally
                {
                    session.Close();
                }
                return list;
            }

            /// <summary>
            /// 获取指定Id的信息
            /// </summary>
            /// <param name="id">编号</param>
            /// <returns></returns>
            public GG_Read GetById(string id)
            {
                ISession session = BllFactory.SessionFactory.OpenSession();
                GG_Read item = null;
                try
                {
                    // Get returns null when no row has this id, so callers must handle a null
                    // result.
                    item = session.Get<GG_Read>(id);
                }
                finally
                {
                    session.Close();
                }
                return item;
            }

            /// <summary>
            /// 添加已读物件类型
            /// </summary>
            /// <param name="item">物件</param>
            /// <returns></returns>
            public bool Save(GG_Read item, string GGBH, string UserID)
            {
                // GGBH and UserID only drive this duplicate check and are not copied onto item, so
                // the saved row carries whatever item already holds.
                String strSql = "from GG_Read where AnnouncementCode = :ggbh and UserCode = :userid";
                ISession session = BllFactory.SessionFactory.OpenSession();
                IQuery query = session.CreateQuery(strSql);
                query.SetString("ggbh", GGBH);
                query.SetString("userid", UserID);
                IList<GG_Read> list = null;
                try
                {
                    list = query.List<GG_Read>();
                }
                finally
                {
                    // The lookup session is closed before the insert, which then runs through Save
                    // with its own session handling.
                    session.Close();
                }
                // An empty result means the pair is new, and item is saved with true as the second
                // argument; any existing match returns false without writing. Example: a second
                // call for the same code and user finds one row and returns false.
                if (list.Count == 0)
                    return Save(item, true);
                else
                    return false;
                
            }
            #endregion
        }
}
