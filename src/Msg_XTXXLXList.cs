/*
 * Reads SystemMessageKind records through NHibernate, either all of them or one by int key, each
 * call in its own session closed in finally. Msg_TZList.Cancel uses GetById and reads KindName and
 * KindDescription from the result.
 */
using NHibernate;
using System.Collections.Generic;

namespace LorneRen.Model
{
    /// <summary>
    /// 系统消息类型
    /// </summary>
    public class Msg_XTXXLXList
    {
        #region public function

        /// <summary>
        /// 获取所有信息
        /// </summary>
        /// <returns></returns>
        public IList<SystemMessageKind> GetList()
        {
            string strSql = "from SystemMessageKind";
            ISession session = BllFactory.SessionFactory.OpenSession();
            IQuery query = session.CreateQuery(strSql);
            IList<SystemMessageKind> list = null;
            try
            {
                list = query.List<SystemMessageKind>();
            }
            finally
            {
                session.Close();
            }
            return list;
        }

        public SystemMessageKind GetById(int id)
        {
            ISession session = BllFactory.SessionFactory.OpenSession();
            SystemMessageKind item = null;
            try
            {
                // Get returns null when no kind has this key, so callers that read its fields must
                // guard against that.
                item = session.Get<SystemMessageKind>(id);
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
