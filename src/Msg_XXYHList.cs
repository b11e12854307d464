/*
 * Finds and inserts Msg_XXYH users through NHibernate. Lookups can list all users, search by id
 * and name fragments, or load one by id; Msg_TZList uses GetById to resolve reply authors and
 * readers. Each call opens its own session and closes it in finally.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NHibernate;

namespace LorneRen.Model
{
    /// <summary>
    /// 消息用户列表
    /// </summary>
    public class Msg_XXYHList:NHListBase
    {
        #region public function

        /// <summary>
        /// 获取所有信息
        /// </summary>
        /// <returns></returns>
        public IList<Msg_XXYH> GetList()
        {
            String strSql = "from Msg_XXYH";
            ISession session = BllFactory.SessionFactory.OpenSession();
            IQuery query = session.CreateQuery(strSql);
            IList<Msg_XXYH> list = null;
            try
            {
                list = query.List<Msg_XXYH>();
            }
            finally
            {
                session.Close();
            }
            return list;
        }

        public IList<Msg_XXYH> GetList(string YHBH, string YHMC)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("from Msg_XXYH ");
            // The three tests are exclusive, and both arguments empty leaves no where clause, so
            // every user is returned. Example: YHBH "" and YHMC "abc" gives "from Msg_XXYH where
            // UserName like :yhmc", bound to "%abc%".
            if (YHBH == "" && YHMC != "")
                strSql.Append("where UserName like :yhmc");
            if (YHBH != "" && YHMC == "")
                strSql.Append("where UserId like :yhbh");
            if (YHBH != "" && YHMC != "")
                strSql.Append("where UserId like :yhbh and UserName like :yhmc");

            ISession session = BllFactory.SessionFactory.OpenSession();
            IQuery query = session.CreateQuery(strSql.ToString());
            // Bound under the same != "" tests as the clauses. A null argument counts as
            // non-empty, and "%" + null + "%" is "%%", which matches any non-null value.
            if (YHBH != "")
                query.SetString("yhbh", "%" + YHBH + "%");
            if (YHMC != "")
                query.SetString("yhmc", "%" + YHMC + "%");
            IList<Msg_XXYH> list = null;
            try
            {
                list = query.List<Msg_XXYH>();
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
        public Msg_XXYH GetById(string id)
        {
            ISession session = BllFactory.SessionFactory.OpenSession();
            Msg_XXYH item = null;
            try
            {
                // Get returns null when no user has this id.
                item = session.Get<Msg_XXYH>(id);
            }
            finally
            {
                session.Close();
            }
            return item;
        }

        #region 新增方法

        /// <summary>
        /// 添加物件
        /// </summary>
        /// <param name="item">物件</param>
        /// <returns></returns>
        public bool Save(Msg_XXYH item)
        {
            // Insert only, through session.Save in its own transaction; a failure rolls back and
            // rethrows, so a normal return is always true.
            bool res = false;
            ISession session = BllFactory.SessionFactory.OpenSession();
            ITransaction transaction = session.BeginTransaction();
            try
            {
                session.Save(item);
                transaction.Commit();
                res = true;
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
            finally 
            {
                session.Close();
                session = null;
                transaction = null;
            }
            return res;
        }
        #endregion

        #endregion
    }
}
