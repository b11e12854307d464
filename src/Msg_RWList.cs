/*
 * Queries and changes task messages (Msg_RW) and the per-user reply records tied to them. The
 * filtered list queries are built as native SQL that maps aliased columns onto Msg_RW, and they
 * skip messages flagged as cancelled; Publish and Cancel set that flag. ReadMsg and ReMsg create
 * or update a TaskReply for the user through Msg_RWHZList. They then raise OnReadMsg or OnReMsg,
 * so outside code can react to a read or, for a reply, stop the save. Every method opens and
 * closes its own session, so results come back detached.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using LorneRen.Model;
using NHibernate;
using NHibernate.Criterion;

namespace LorneRen.Model
{
    public class Msg_RWList : NHListBase
    {
        #region 表属与属性

        /// <summary>
        /// 任务回复事件
        /// </summary>
        /// <param name="msgid"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        public bool ReMsg(string msgid, string userid)
        {
            Msg_RWHZList mgr = new Msg_RWHZList();
            TaskReply remsg = mgr.GetAutoHZ(msgid, userid);
            // isAdd records whether the reply is new, so Save inserts a new row and updates an
            // existing one instead of inserting a duplicate.
            bool isAdd = false;
            if (remsg == null)
            {
                remsg = new TaskReply();
                remsg.Code = Guid.NewGuid().ToString();
                remsg.TaskCode = msgid;
                remsg.Recipient = userid;
                isAdd = true;
            }
            remsg.ReplyTime = DateTime.Now;
            remsg.ReadFlag = 1;
            // OnReMsg handlers may set cancel to true; the reply is then not saved and the method
            // returns false. Otherwise any changes the handlers made to remsg are saved with it.
            bool cancel = false;
            doOnReMsg(msgid, remsg, ref cancel);
            if (cancel) return false;

            return mgr.Save(remsg, isAdd);
        }
        /// <summary>
        /// 获取给用户的事件列表
        /// </summary>
        /// <param name="userid">用户编号</param>
        /// <returns></returns>
        public IList<Msg_RW> GetList(string userid)
        {
            // Unlike the overloads below, this HQL does not filter on SFQX, so cancelled messages
            // are included. The join on Users keeps only messages whose user collection holds
            // userid, and the newest modification comes first.
            string hql = "select a from Msg_RW a join a.Users u where u.UserId = :userid order by a.XGSJ desc ";
            ISession session = BllFactory.SessionFactory.OpenSession();
            IQuery query = session.CreateQuery(hql);
            query.SetString("userid", userid);
            IList<Msg_RW> list = null;
            try
            {
                list = query.List<Msg_RW>();
            }
            finally
            {
                session.Close();
            }
            return list;
        }

        /// <summary>
        /// 获取给用户的事件列表
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public IList<Msg_RW> GetList(string userid, RWMsgType msgtype, bool isReverse)
        {
            // Native SQL is used so that dbo.fun_getRWMsgType can be evaluated per row for this
            // user and returned as XXLX. Each {obj.X} placeholder names the Msg_RW property that
            // the column fills, so the aliases must match the AddEntity("obj") call below.
            StringBuilder sb = new StringBuilder();
            sb.Append("select ");
            sb.Append("a.RWBH as {obj.RWBH}, ");
            sb.Append("a.JBBH as {obj.RWJB}, ");
            sb.Append("a.BT as {obj.BT}, ");
            sb.Append("a.NR as {obj.NR}, ");
            sb.Append("a.KSSJ as {obj.KSSJ}, ");
            sb.Append("a.JSSJ as {obj.JSSJ}, ");
            sb.Append("a.FBR as {obj.FBR}, ");
            sb.Append("a.SHZT as {obj.SHZT}, ");
            sb.Append("a.SHR as {obj.SHR}, ");
            sb.Append("a.SHSJ as {obj.SHSJ}, ");
            sb.Append("a.SFHZ as {obj.SFHZ}, ");
            sb.Append("a.XGSJ as {obj.XGSJ}, ");
            sb.Append("a.RWJD as {obj.RWJD}, ");
            sb.Append("a.RWZT as {obj.RWZT}, ");
            sb.Append("a.FLBH as {obj.RWFL}, ");
            sb.Append("a.SFQX as {obj.SFQX}, ");
            sb.Append("a.QXSJ as {obj.QXSJ}, ");
            sb.Append("dbo.fun_getRWMsgType(RWBH, :userid) as {obj.XXLX} ");
            sb.Append("from Msg_RW a ");
            // SFQX = 0 keeps only messages that are not cancelled: Cancel sets the flag to 1 and
            // Publish sets it back to 0.
            sb.Append("where SFQX = 0 ");

            // cm is the value the masked bits must equal. When isReverse is false it is msgtype
            // itself, so every bit of msgtype must be set in the function's result. When isReverse
            // is true it is the enum's zero default, so none of those bits may be set. For
            // example, with msgtype 4 a result of 6 passes (6 & 4 = 4), and the same row is
            // dropped when reversed.
            int cm = (int)(isReverse ? default(RWMsgType) : msgtype);
            switch (msgtype)
            {
                // ALL, and any value not listed below, only requires the user to appear in
                // Msg_YHRWLB for the message; the msgtype bits and isReverse are ignored here.
                case RWMsgType.ALL:
                default:
                    sb.Append("and RWBH in (select RWBH from Msg_YHRWLB where YHBH = :userid) ");
                    break;
                // Audit and MyAudit narrow the list to messages the user audits (SHR), and MyMsg
                // to messages the user published (FBR). The other cases use the same membership
                // check as ALL, and each adds the bit test.
                case RWMsgType.Audit:
                    sb.Append("and SHR = :userid ");
                    sb.Append(string.Format("and dbo.fun_getRWMsgType(RWBH, :userid) & {0} = {1} ", (int)msgtype, cm));
                    break;
                case RWMsgType.Readed:
                    sb.Append("and RWBH in (select RWBH from Msg_YHRWLB where YHBH = :userid) ");
                    sb.Append(string.Format("and dbo.fun_getRWMsgType(RWBH, :userid) & {0} = {1} ", (int)msgtype, cm));
                    break;
                case RWMsgType.MyAudit:
                    sb.Append("and SHR = :userid ");
                    sb.Append(string.Format("and dbo.fun_getRWMsgType(RWBH, :userid) & {0} = {1} ", (int)msgtype, cm));
                    break;
                case RWMsgType.MyMsg:
                    sb.Append("and FBR = :userid ");
                    sb.Append(string.Format("and dbo.fun_getRWMsgType(RWBH, :userid) & {0} = {1} ", (int)msgtype, cm));
                    break;
                case RWMsgType.Today:
                    sb.Append("and RWBH in (select RWBH from Msg_YHRWLB where YHBH = :userid) ");
                    sb.Append(string.Format("and dbo.fun_getRWMsgType(RWBH, :userid) & {0} = {1} ", (int)msgtype, cm));
                    break;
            }
            sb.Append("order by a.XGSJ desc ");
            ISession session = BllFactory.SessionFactory.OpenSession();
            // The userid parameter is bound once and fills every :userid in the text, including
            // those inside the function calls.
            IQuery query = session.CreateSQLQuery(sb.ToString()).AddEntity("obj", typeof(Msg_RW));
            query.SetString("userid", userid);
            IList<Msg_RW> list = null;
            try
            {
                list = query.List<Msg_RW>();
            }
            finally
            {
                session.Close();
                sb = null;
            }
            return list;
        }

        /// <summary>
        /// 获取给用户的事件列表,根据特定的参数有条件过滤
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="msgtype"></param>
        /// <param name="isReverse"></param>
        /// <param name="bt"></param>
        /// <param name="fbr"></param>
        /// <param name="rwztid"></param>
        /// <param name="shzt"></param>
        /// <returns></returns>
        public IList<Msg_RW> GetList(string userid, RWMsgType msgtype, bool isReverse,
            string bt, string fbr, int rwztid, int shzt)
        {
            // Builds the same SQL and applies the same msgtype and isReverse handling as the
            // overload above, then appends optional filters after the switch.
            StringBuilder sb = new StringBuilder();
            sb.Append("select ");
            sb.Append("a.RWBH as {obj.RWBH}, ");
            sb.Append("a.JBBH as {obj.RWJB}, ");
            sb.Append("a.BT as {obj.BT}, ");
            sb.Append("a.NR as {obj.NR}, ");
            sb.Append("a.KSSJ as {obj.KSSJ}, ");
            sb.Append("a.JSSJ as {obj.JSSJ}, ");
            sb.Append("a.FBR as {obj.FBR}, ");
            sb.Append("a.SHZT as {obj.SHZT}, ");
            sb.Append("a.SHR as {obj.SHR}, ");
            sb.Append("a.SHSJ as {obj.SHSJ}, ");
            sb.Append("a.SFHZ as {obj.SFHZ}, ");
            sb.Append("a.XGSJ as {obj.XGSJ}, ");
            sb.Append("a.RWJD as {obj.RWJD}, ");
            sb.Append("a.RWZT as {obj.RWZT}, ");
            sb.Append("a.FLBH as {obj.RWFL}, ");
            sb.Append("a.SFQX as {obj.SFQX}, ");
            sb.Append("a.QXSJ as {obj.QXSJ}, ");
            sb.Append("dbo.fun_getRWMsgType(RWBH, :userid) as {obj.XXLX} ");
            sb.Append("from Msg_RW a ");
            sb.Append("where SFQX = 0 ");

            int cm = (int)(isReverse ? default(RWMsgType) : msgtype);
            switch (msgtype)
            {
                case RWMsgType.ALL:
                default:
                    sb.Append("and RWBH in (select RWBH from Msg_YHRWLB where YHBH = :userid) ");
                    break;
                case RWMsgType.Audit:
                    sb.Append("and SHR = :userid ");
                    sb.Append(string.Format("and dbo.fun_getRWMsgType(RWBH, :userid) & {0} = {1} ", (int)msgtype, cm));
                    break;
                case RWMsgType.Readed:
                    sb.Append("and RWBH in (select RWBH from Msg_YHRWLB where YHBH = :userid) ");
                    sb.Append(string.Format("and dbo.fun_getRWMsgType(RWBH, :userid) & {0} = {1} ", (int)msgtype, cm));
                    break;
                case RWMsgType.MyAudit:
                    sb.Append("and SHR = :userid ");
                    sb.Append(string.Format("and dbo.fun_getRWMsgType(RWBH, :userid) & {0} = {1} ", (int)msgtype, cm));
                    break;
                case RWMsgType.MyMsg:
                    sb.Append("and FBR = :userid ");
                    sb.Append(string.Format("and dbo.fun_getRWMsgType(RWBH, :userid) & {0} = {1} ", (int)msgtype, cm));
                    break;
                case RWMsgType.Today:
                    sb.Append("and RWBH in (select RWBH from Msg_YHRWLB where YHBH = :userid) ");
                    sb.Append(string.Format("and dbo.fun_getRWMsgType(RWBH, :userid) & {0} = {1} ", (int)msgtype, cm));
                    break;
            }
            // A null bt or fbr skips that filter. Otherwise the value is matched as a substring,
            // because it is bound with % at both ends, so an empty string matches every non-null
            // value.
            if (bt != null)
            {
                sb.Append("and BT like :bt ");
            }
            if (fbr != null)
            {
                sb.Append("and FBR like :fbr ");
            }
            // A shzt of 2 means no filter on audit state, and an rwztid of -1 means no filter on
            // task state. Any other value is written into the SQL as an exact match.
            if (shzt != 2)
            {
                sb.Append(string.Format("and SHZT = {0} ", shzt));
            }
            if (rwztid != -1)
            {
                sb.Append(string.Format("and RWZT = {0} ", rwztid));
            }
            sb.Append("order by a.XGSJ desc ");

            ISession session = BllFactory.SessionFactory.OpenSession();
            IQuery query = session.CreateSQLQuery(sb.ToString()).AddEntity("obj", typeof(Msg_RW));
            query.SetString("userid", userid);
            // These conditions mirror the ones above, so each :bt or :fbr in the text gets a value
            // and no parameter is set that the text lacks.
            if (bt != null)
            {
                query.SetString("bt", "%" + bt + "%");
            }
            if (fbr != null)
            {
                query.SetString("fbr", "%" + fbr + "%");
            }
            IList<Msg_RW> list = null;
            try
            {
                list = query.List<Msg_RW>();
            }
            finally
            {
                session.Close();
                sb = null;
            }
            return list;
        }


        /// <summary>
        /// 根据事件编号获取事件详细说明
        /// </summary>
        /// <param name="id">事件编号</param>
        /// <returns></returns>
        public Msg_RW GetById(string id)
        {
            // Looks a message up by RWBH with no SFQX filter, so cancelled messages are found too.
            // XXLX is filled with 0 because no user is given here.
            Msg_RW item = null;

            StringBuilder sb = new StringBuilder();
            sb.Append("select ");
            sb.Append("a.RWBH as {obj.RWBH}, ");
            sb.Append("a.JBBH as {obj.RWJB}, ");
            sb.Append("a.BT as {obj.BT}, ");
            sb.Append("a.NR as {obj.NR}, ");
            sb.Append("a.KSSJ as {obj.KSSJ}, ");
            sb.Append("a.JSSJ as {obj.JSSJ}, ");
            sb.Append("a.FBR as {obj.FBR}, ");
            sb.Append("a.SHZT as {obj.SHZT}, ");
            sb.Append("a.SHR as {obj.SHR}, ");
            sb.Append("a.SHSJ as {obj.SHSJ}, ");
            sb.Append("a.SFHZ as {obj.SFHZ}, ");
            sb.Append("a.XGSJ as {obj.XGSJ}, ");
            sb.Append("a.RWJD as {obj.RWJD}, ");
            sb.Append("a.RWZT as {obj.RWZT}, ");
            sb.Append("a.FLBH as {obj.RWFL}, ");
            sb.Append("a.SFQX as {obj.SFQX}, ");
            sb.Append("a.QXSJ as {obj.QXSJ}, ");
            sb.Append("0 as {obj.XXLX} ");
            sb.Append("from Msg_RW a ");
            sb.Append("where a.RWBH = :id");
            ISession session = BllFactory.SessionFactory.OpenSession();
            IQuery query = session.CreateSQLQuery(sb.ToString()).AddEntity("obj", typeof(Msg_RW));
            query.SetString("id", id);
            try
            {
                IList<Msg_RW> list = query.List<Msg_RW>();
                // Only the first row is kept, and null is returned when nothing matches.
                if (list != null && list.Count > 0)
                {
                    item = list[0];
                }
                if (item != null)
                {
                    // Users is loaded now, while the session is still open, so it can still be
                    // read after the finally block closes the session.
                    NHibernateUtil.Initialize(item.Users);
                }
            }
            finally
            {
                session.Close();
                sb = null;
            }
            return item;
        }

        /// <summary>
        /// 用户读事件
        /// </summary>
        /// <param name="msgid"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        public Msg_RW ReadMsg(string msgid, string userid)
        {
            Msg_RWHZList mgr = new Msg_RWHZList();
            // A reply record is created only when mgr.Exists reports none for this message and
            // user; later reads leave the existing record unchanged.
            if (!mgr.Exists(msgid, userid))
            {
                TaskReply remsg = new TaskReply();
                remsg.Code = Guid.NewGuid().ToString();
                remsg.TaskCode = msgid;
                remsg.Recipient = userid;
                remsg.ReadFlag = 0;
                // int.Parse throws for a missing key or a non-numeric value, and either case
                // becomes an Exception whose message names the setting to add.
                string rwzt_init = ConfigurationManager.AppSettings["RWZTInit"];
                int rwztid = 1;
                try { rwztid = int.Parse(rwzt_init); }
                catch { throw new Exception("在webconfig-->appSettings中添加<add key='RWZTInit' value='1' />"); }
                // The initial status is loaded through Msg_RWZTList, and an id with no matching
                // row leaves Status null.
                remsg.Status = (new Msg_RWZTList()).GetById(rwztid);
                remsg.ReplyTime = DateTime.Now;

                bool isAdd = true;
                mgr.Save(remsg, isAdd);
            }

            // The message is read after the reply is saved. It is null if msgid has no row, and
            // OnReadMsg handlers receive that null too.
            Msg_RW msg = this.GetById(msgid);
            try
            {
                doOnReadMsg(msg);
            }
            finally
            {
                mgr = null; 
            }
            return msg;
        }


        /// <summary>
        /// Inserts a new message with SFQX forced to 0, so the filtered list queries show it. On
        /// failure the transaction is rolled back and the exception is rethrown, so the method
        /// either returns true or throws.
        /// </summary>
        public bool Publish(Msg_RW msg)
        {
            bool result = false;

            ISession session = BllFactory.SessionFactory.OpenSession();
            ITransaction trans = session.BeginTransaction();
            msg.SFQX = 0;
            try
            {
                session.Save(msg);
                trans.Commit();
                result = true;
            }
            catch (Exception ex)
            {
                trans.Rollback();
                throw ex;
            }
            finally
            {
                trans = null;
                session.Close();
            }
            return result;
        }


        /// <summary>
        /// Marks a message cancelled by setting SFQX to 1 and updating the row, after which the
        /// filtered GetList overloads skip it but GetById still returns it. The caller's object
        /// keeps SFQX = 1 even if the update fails.
        /// </summary>
        public bool Cancel(Msg_RW msg)
        {
            bool result = false;
            ISession session = BllFactory.SessionFactory.OpenSession();
            ITransaction trans = session.BeginTransaction();
            try
            {
                msg.SFQX = 1;
                session.Update(msg);
                trans.Commit();
                result = true;
            }
            catch
            {
                trans.Rollback();
                throw;
            }
            finally
            {
                session.Close();
                trans = null;
            }
            return result;
        }

        #endregion
        #region  私有方法

        /// <summary>
        /// Adds each user of the task to the system message's Readers set; a user object already in
        /// the set is not added a second time.
        /// </summary>
        private void addXTXXUsers(Msg_XTXX xtxx, Msg_RW rw)
        {
            foreach (Msg_XXYH user in rw.Users)
            {
                xtxx.Readers.Add(user);
            }
        }

        #endregion

        #region ★-add-★

        /// <summary>
        /// Public entry to NHListBase.Save for Msg_RW, where isAdd chooses between insert and
        /// update.
        /// </summary>
        public bool Save(Msg_RW item, bool isAdd)
        {
            return base.Save(item, isAdd);
        }

        #endregion

        #region 扩展函数

        /// <summary>
        /// Handlers receive the reply before it is saved and share one ref cancel flag, so each
        /// handler sees the value the previous one left.
        /// </summary>
        public delegate void RWHZEventHandler(string msgid, TaskReply remsg, ref bool cancel);
        public event RWHZEventHandler OnReMsg;
        protected void doOnReMsg(string msgid, TaskReply remsg, ref bool cancel)
        {
            // When no handler is attached, nothing is raised and cancel keeps the value the caller
            // passed.
            if (OnReMsg != null) OnReMsg(msgid, remsg, ref cancel);
        }

        /// <summary>
        /// ReadMsg raises this after it has made sure a reply record exists and has loaded the
        /// message.
        /// </summary>
        public delegate void RWReadEventHandler(Msg_RW msg);
        public event RWReadEventHandler OnReadMsg;
        protected void doOnReadMsg(Msg_RW msg)
        {
            if (OnReadMsg != null) OnReadMsg(msg);
        }

         #endregion
    }
}
