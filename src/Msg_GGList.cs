/*
 * Queries and writes Msg_GG announcements through NHibernate and hands read-tracking calls to a
 * new GG_ReadList each time. Listing can filter on audit status and always orders newest FBSJ
 * first. Loading by id can also pull in the GGLX set before the session closes. Publish inserts in
 * its own transaction, while Save and delete defer to the inherited base methods.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using NHibernate;

namespace LorneRen.Model
{
    
        /// <summary>
        /// 公告列表
        /// </summary>
        public class Msg_GGList : NHListBase
        {
            #region public function

            public IList<Msg_GG> GetList(int shzt)
            {
                String strSql = "from Msg_GG a ";
                // The value 2 means no status filter. Example: shzt 1 builds "from Msg_GG a where
                // shzt = :shzt order by a.FBSJ desc", while shzt 2 drops the where clause.
                if (shzt != 2)
                    strSql += "where shzt = :shzt ";
                strSql += "order by a.FBSJ desc ";

                ISession session = BllFactory.SessionFactory.OpenSession();
                IQuery query = session.CreateQuery(strSql);

                // Must use the same test as the clause above, since binding a parameter the query
                // text lacks, or leaving one unbound, makes NHibernate fail.
                if (shzt != 2)
                    query.SetInt32("shzt", shzt);

                IList<Msg_GG> list = null;
                try
                {
                    list = query.List<Msg_GG>();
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
            public Msg_GG GetById(string id)
            {
                // Defaults to loading the GGLX set as well.
                return GetById(id, true);
            }

            public Msg_GG GetById(string id, bool isDetail)
            {
                ISession session = BllFactory.SessionFactory.OpenSession();
                Msg_GG item = null;
                try
                {
                    item = session.Get<Msg_GG>(id);
                    if (item != null && isDetail)
                    {
                        // Initializing GGLX inside the session lets callers read it after Close;
                        // with isDetail false, reading it later can fail if the mapping loads it
                        // lazily.
                        NHibernate.NHibernateUtil.Initialize(item.GGLX);
                    }
                }
                finally
                {
                    session.Close();
                }
                return item;
            }
        /// <summary>
        /// Inserts msg in a single transaction; on any failure it rolls back and rethrows, so a
        /// normal return is always true.
        /// </summary>
        public bool Publish(Msg_GG msg)
        {
            bool res = false;
            ISession session = BllFactory.SessionFactory.OpenSession();
            ITransaction transaction = session.BeginTransaction();
            try
            {
                session.Save(msg);
                transaction.Commit();
                res = true;
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                throw ex;
            }
            finally
            {
                session.Close();
                transaction = null;
            }
            return res;
        }

        /// <summary>
        /// Lower-case alias that forwards to the inherited Delete.
        /// </summary>
        public bool delete(Msg_GG item)
        {
            return Delete(item);
        }

        public bool Save(Msg_GG item, bool isAdd)
        {
            return base.Save(item, isAdd);
        }
        #endregion

        #region 已读管理
        /// <summary>
        /// A new GG_ReadList is made per call; it returns the read records whose AnnouncementCode
        /// equals GGBH.
        /// </summary>
        public IList<GG_Read> GetGG_Readed(string GGBH)
        {
            
                GG_ReadList list = new GG_ReadList();

                return list.GetReadedList(GGBH);
            

        }
        /// <summary>
        /// Returns false when GGBH and UserId already have a read record, and true after a new one
        /// is saved.
        /// </summary>
        public bool SaveRead(GG_Read item,string GGBH,string UserId)
        {
            GG_ReadList list = new GG_ReadList();
            
            return list.Save(item, GGBH, UserId);
        }
        #endregion
    }
}
