using System.Collections.Generic;
using LorneRen.Model;
using NHibernate;
using NHibernate.Criterion;

namespace LorneRen.Model
{
    public class Msg_TZHZList : NHListBase
    {
        #region ЕёггЫцРърЂЪС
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
        /// ЛёШЁЯћЯЂЪТМўЕФЛиИДЪТМўепБэ
        /// </summary>
        /// <returns></returns>
        public IList<NoticeReply> GetList()
        {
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
        /// ИљОнЯћЯЂЪТМўЕФБрКХПЩвдЯдЪОЫљга(userid==null)ЛђепЪЧжИЖЈгЛЛЇЕФХёИхМЧТМ(userid==xxx)
        /// </summary>
        /// <param name="msgid"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        public IList<NoticeReply> GetList(string msgid, string userid)
        {
            ISession session = BllFactory.SessionFactory.OpenSession();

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
        /// ИљОнЪТМўБрКХЛёШЁЪТМўа§ЯИРИЫЕ
        /// </summary>
        /// <param name="id">ЪТМўБрКХ</param>
        /// <returns></returns>
        public NoticeReply GetById(string id)
        {
            ISession session = BllFactory.SessionFactory.OpenSession();
            NoticeReply item = null;
            try
            {
                item = session.Get<NoticeReply>(id);
            }
            finally
            {
                session.Close();
            }
            return item;
        }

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
        #region Ёя-add-Ёя

        public bool Save(NoticeReply item, bool isAdd)
        {
            return base.Save(item, isAdd);
        }

        #endregion
    }

}
