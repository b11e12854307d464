/*
 * Lists, reads, replies to, publishes and cancels Msg_TZ notices through NHibernate. The filtered
 * lists are native SQL mapped back onto Msg_TZ with AddEntity. Each row carries a per-user Kind
 * value from the database function dbo.fun_getMsgType, whose bits also drive the filters chosen by
 * NoticeMessageType. Reading a notice records a reply with SFYY 0 through Msg_TZHZList when none
 * exists, then raises OnReadMsg; replying sets SFYY to 1 and lets OnReMsg handlers cancel before
 * saving. Cancel writes a system message to the notice's readers and deletes the notice in one
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NHibernate;

namespace LorneRen.Model {
    /// <summary>
    /// 通知信息列表
    /// </summary>
    public class Msg_TZList : NHListBase {
        #region public function
        /// <summary>
        /// 获取所有信息
        /// </summary>
        /// <returns></returns>
        public IList<Msg_TZ> GetList() {
            // HQL over property names, newest ModifiedTime first, with no user filter.
            String strSql = "from Msg_TZ a order by a.ModifiedTime desc ";

            ISession session = BllFactory.SessionFactory.OpenSession();
            IQuery query = session.CreateQuery(strSql);

            IList<Msg_TZ> list = null;
            try {
                list = query.List<Msg_TZ>();
            } finally {
                session.Close();
            }
            return list;
        }

        public IList<Msg_TZ> GetList(string userid, NoticeMessageType msgtype,bool isReverse) {
            // Native SQL: each {obj.X} alias tells NHibernate which Msg_TZ property a column
            // fills, so the select must keep a column for every property AddEntity below needs.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ");
            strSql.Append("a.BH as {obj.Id}, ");
            strSql.Append("a.FLBH as {obj.Category}, ");
            strSql.Append("a.BT as {obj.Title}, ");
            strSql.Append("a.NR as {obj.Content}, ");
            strSql.Append("a.KSSJ as {obj.StartTime}, ");
            strSql.Append("a.JSSJ as {obj.EndTime}, ");
            strSql.Append("a.FBR as {obj.Sender}, ");
            strSql.Append("a.SHZT as {obj.AuditStatus}, ");
            strSql.Append("a.SHR as {obj.Auditor}, ");
            strSql.Append("a.SHSJ as {obj.AuditTime}, ");
            strSql.Append("a.XGSJ as {obj.ModifiedTime}, ");
            strSql.Append("a.SFHZ as {obj.IsReplied}, ");
            // Kind is computed per row for this user; every :p_userid in the text is bound by the
            // single SetString call.
            strSql.Append("dbo.fun_getMsgType(BH, :p_userid) as {obj.Kind} ");
            strSql.Append("from Msg_TZ a ");
            // p is what the masked bits must equal. For a type value v the clause reads "& v = v",
            // requiring every bit of v; with isReverse true, p is the enum's zero value, so it
            // reads "& v = 0", requiring none of those bits.
            int p = (int)(isReverse ? default(NoticeMessageType) : msgtype);
            switch (msgtype) {
                // All, and any value not listed, only restrict to notices linked to the user in
                // Msg_YHTZLB; isReverse has no effect there.
                case NoticeMessageType.All:
                    strSql.Append("where BH in (select BH from Msg_YHTZLB where YHBH = :p_userid) ");
                    break;
                // Audit and MyAudit select notices the user audits, then apply the bit test.
                case NoticeMessageType.Audit:
                    strSql.Append("where SHR = :p_userid ");
                    strSql.Append(string.Format("and dbo.fun_getMsgType(BH, :p_userid) & {0} = {1} ", (int)msgtype, p));
                    break;
                case NoticeMessageType.MyAudit:
                    strSql.Append("where SHR = :p_userid ");
                    strSql.Append(string.Format("and dbo.fun_getMsgType(BH, :p_userid) & {0} = {1} ", (int)msgtype, p));
                    break;
                // Readed and Today keep the Msg_YHTZLB link and add the bit test.
                case NoticeMessageType.Readed:
                    strSql.Append("where BH in (select BH from Msg_YHTZLB where YHBH = :p_userid) ");
                    strSql.Append(string.Format("and dbo.fun_getMsgType(BH, :p_userid) & {0} = {1} ", (int)msgtype, p));
                    break;
                // MyMsg selects notices the user sent, then applies the bit test.
                case NoticeMessageType.MyMsg:
                    strSql.Append("where FBR = :p_userid ");
                    strSql.Append(string.Format("and dbo.fun_getMsgType(BH, :p_userid) & {0} = {1} ", (int)msgtype, p));
                    break;
                case NoticeMessageType.Today:
                    strSql.Append("where BH in (select BH from Msg_YHTZLB where YHBH = :p_userid) ");
                    strSql.Append(string.Format("and dbo.fun_getMsgType(BH, :p_userid) & {0} = {1} ", (int)msgtype, p));
                    break;
                default:
                    strSql.Append("where BH in (select BH from Msg_YHTZLB where YHBH = :p_userid) ");
                    break;
            }
            
            
            // Newest modification time first.
            strSql.Append("order by a.XGSJ desc ");

            ISession session = BllFactory.SessionFactory.OpenSession();
            // AddEntity maps each row onto Msg_TZ under the alias obj used in the column
            // placeholders.
            IQuery query = session.CreateSQLQuery(strSql.ToString()).AddEntity("obj", typeof(Msg_TZ));
            query.SetString("p_userid",userid);

            IList<Msg_TZ> list = null;
            try {
                list = query.List<Msg_TZ>();
            } finally {
                // Closing in finally frees the session whether or not the query throws; clearing
                // strSql has no effect on the result.
                session.Close();
                strSql = null;
            }
            return list;
        }

        /// <summary>
        /// Same base query and type filter as the three-argument overload, then optional title,
        /// sender and status filters are appended.
        /// </summary>
        public IList<Msg_TZ> GetList(string userid, NoticeMessageType msgtype, bool isReverse, string bt, string fbr, int shzt) {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ");
            strSql.Append("a.BH as {obj.Id}, ");
            strSql.Append("a.FLBH as {obj.Category}, ");
            strSql.Append("a.BT as {obj.Title}, ");
            strSql.Append("a.NR as {obj.Content}, ");
            strSql.Append("a.KSSJ as {obj.StartTime}, ");
            strSql.Append("a.JSSJ as {obj.EndTime}, ");
            strSql.Append("a.FBR as {obj.Sender}, ");
            strSql.Append("a.SHZT as {obj.AuditStatus}, ");
            strSql.Append("a.SHR as {obj.Auditor}, ");
            strSql.Append("a.SHSJ as {obj.AuditTime}, ");
            strSql.Append("a.XGSJ as {obj.ModifiedTime}, ");
            strSql.Append("a.SFHZ as {obj.IsReplied}, ");
            strSql.Append("dbo.fun_getMsgType(BH, :p_userid) as {obj.Kind} ");
            strSql.Append("from Msg_TZ a ");
            int p = (int)(isReverse ? default(NoticeMessageType) : msgtype);
            switch (msgtype) {
                case NoticeMessageType.All:
                    strSql.Append("where BH in (select BH from Msg_YHTZLB where YHBH = :p_userid) ");
                    break;
                case NoticeMessageType.Audit:
                    strSql.Append("where SHR = :p_userid ");
                    strSql.Append(string.Format("and dbo.fun_getMsgType(BH, :p_userid) & {0} = {1} ", (int)msgtype, p));
                    break;
                case NoticeMessageType.MyAudit:
                    strSql.Append("where SHR = :p_userid ");
                    strSql.Append(string.Format("and dbo.fun_getMsgType(BH, :p_userid) & {0} = {1} ", (int)msgtype, p));
                    break;
                case NoticeMessageType.Readed:
                    strSql.Append("where BH in (select BH from Msg_YHTZLB where YHBH = :p_userid) ");
                    strSql.Append(string.Format("and dbo.fun_getMsgType(BH, :p_userid) & {0} = {1} ", (int)msgtype, p));
                    break;
                case NoticeMessageType.MyMsg:
                    strSql.Append("where FBR = :p_userid ");
                    strSql.Append(string.Format("and dbo.fun_getMsgType(BH, :p_userid) & {0} = {1} ", (int)msgtype, p));
                    break;
                case NoticeMessageType.Today:
                    strSql.Append("where BH in (select BH from Msg_YHTZLB where YHBH = :p_userid) ");
                    strSql.Append(string.Format("and dbo.fun_getMsgType(BH, :p_userid) & {0} = {1} ", (int)msgtype, p));
                    break;
                default:
                    strSql.Append("where BH in (select BH from Msg_YHTZLB where YHBH = :p_userid) ");
                    break;
            }
            // Appending with "and" works because every switch branch, default included, has
            // already written a where clause. A null bt or fbr skips its filter; an empty string
            // still adds it, but the pattern "%%" then matches any non-null value.
            if (bt != null)
                strSql.Append("and BT like :p_bt ");
            if (fbr != null)
                strSql.Append("and FBR like :p_fbr ");
            // 2 means no status filter; otherwise the int is written straight into the text, so
            // shzt 1 adds "and SHZT = 1".
            if (shzt != 2)
                strSql.Append(string.Format("and SHZT = {0} ", shzt));

            strSql.Append("order by a.XGSJ desc ");

            ISession session = BllFactory.SessionFactory.OpenSession();
            IQuery query = session.CreateSQLQuery(strSql.ToString()).AddEntity("obj", typeof(Msg_TZ));
            query.SetString("p_userid", userid);
            // These bindings use the same null tests as the clauses above, so each placeholder
            // present is bound and no extra one is.
            if (bt != null)
                query.SetString("p_bt", "%" + bt + "%");
            if (fbr != null)
                query.SetString("p_fbr", "%" + fbr + "%");

            IList<Msg_TZ> list = null;
            try {
                list = query.List<Msg_TZ>();
            } finally {
                session.Close();
                strSql = null;
            }
            return list;
        }

        

        /// <summary>
        /// Notices the user sent or audits, with Kind filled but no type filter and no ordering.
        /// </summary>
        public IList<Msg_TZ> GetGLList(string userid) {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ");
            strSql.Append("a.BH as {obj.Id}, ");
            strSql.Append("a.FLBH as {obj.Category}, ");
            strSql.Append("a.BT as {obj.Title}, ");
            strSql.Append("a.NR as {obj.Content}, ");
            strSql.Append("a.KSSJ as {obj.StartTime}, ");
            strSql.Append("a.JSSJ as {obj.EndTime}, ");
            strSql.Append("a.FBR as {obj.Sender}, ");
            strSql.Append("a.SHZT as {obj.AuditStatus}, ");
            strSql.Append("a.SHR as {obj.Auditor}, ");
            strSql.Append("a.SHSJ as {obj.AuditTime}, ");
            strSql.Append("a.XGSJ as {obj.ModifiedTime}, ");
            strSql.Append("a.SFHZ as {obj.IsReplied}, ");
            strSql.Append("dbo.fun_getMsgType(BH, :p_userid) as {obj.Kind} ");
            strSql.Append("from Msg_TZ a ");
            strSql.Append("where FBR = :p_userid or SHR = :p_userid ");
            ISession session = BllFactory.SessionFactory.OpenSession();
            IQuery query = session.CreateSQLQuery(strSql.ToString()).AddEntity("obj", typeof(Msg_TZ));
            query.SetString("p_userid", userid);

            IList<Msg_TZ> list = null;
            try {
                list = query.List<Msg_TZ>();
            } finally {
                session.Close();
                strSql = null;
            }
            return list;
        }

        /// <summary>
        /// 获取指定Id的信息
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        public Msg_TZ GetById(string id) {
            // Defaults to loading the Readers set too.
            return GetById(id, true);
        }

        /// <summary>
        /// 阅通知信息
        /// </summary>
        /// <param name="msgid">通知编号</param>
        /// <param name="userid">阅读者</param>
        /// <returns></returns>
        public Msg_TZ ReadMsg(string msgid, string userid) {
            // A reply row is created only the first time this user reads msgid, so repeated reads
            // add no duplicates.
            Msg_TZHZList list = new Msg_TZHZList();
            if (!list.Exists(msgid, userid)) {
                NoticeReply item;
                item = new NoticeReply();
                item.BH = System.Guid.NewGuid().ToString();
                item.TZBH = msgid;
                // GetById returns null when userid matches no user, and HZR is then set to null.
                item.HZR = new Msg_XXYHList().GetById(userid);
                // SFYY is 0 here; ReMsg later sets 1 on the reply it finds or creates.
                item.SFYY = 0;
                item.HZSJ = DateTime.Now;
                bool isAdd = true;
                list.Save(item, isAdd);
            }
            // Loaded with Readers after the reply is saved; if no notice has msgid, msg is null
            // and handlers receive null.
            Msg_TZ msg = GetById(msgid);
            try {
                doOnReadMsg(msg);
            } finally {
                list = null;
            }
            return msg;
        }

        public Msg_TZ GetById(string id, bool isReaders) {
            ISession session = BllFactory.SessionFactory.OpenSession();
            Msg_TZ item = null;
            try {
                item = session.Get<Msg_TZ>(id);
                if (item != null && isReaders) {
                    // Initializing Readers before Close lets callers such as Cancel walk the set
                    // after the session is gone.
                    NHibernate.NHibernateUtil.Initialize(item.Readers);
                }
            } finally {
                session.Close();
            }
            return item;
        }

        public event TZReadEventHandler OnReadMsg;
        protected void doOnReadMsg(Msg_TZ msg) {
            // Checking for subscribers avoids invoking a null delegate.
            if (OnReadMsg != null) {
                OnReadMsg(msg);
            }
        }

        public event TZHZEventHandler OnReMsg;
        protected void doOnReMsg(string msgid, NoticeReply remsg,ref bool cancel) {
            if (OnReMsg != null) {
                // With several handlers, each runs in turn on the same cancel variable, so a later
                // handler sees, and can overwrite, an earlier one's choice.
                OnReMsg(msgid, remsg, ref cancel);
            }
        }

        public bool ReMsg(string msgid, string userid) {
            Msg_TZHZList hzlist = new Msg_TZHZList();
            // If GetAutoHZ returns an existing reply, it is updated in place with isAdd false;
            // otherwise a new one is built and added.
            NoticeReply item = hzlist.GetAutoHZ(msgid, userid);
            bool isAdd = false;
            if (item == null) {
                item = new NoticeReply();
                item.BH = System.Guid.NewGuid().ToString();
                item.TZBH = msgid;
                item.HZR = new Msg_XXYHList().GetById(userid);
                isAdd = true;
            }
            item.HZSJ = DateTime.Now;
            item.SFYY = 1;
            bool cancel = false;
            // Handlers see the reply after its time and SFYY are set but before it is written.
            doOnReMsg(msgid, item,ref cancel);
            // A cancelled reply is not saved, and the method returns false.
            if (cancel) {
                return false;
            }
            return hzlist.Save(item, isAdd);
        }

        /// <summary>
        /// Inserts msg in one transaction; any failure rolls back and rethrows, so a normal return
        /// is always true.
        /// </summary>
        public bool Publish(Msg_TZ msg) {
            bool res = false;
            ISession session = BllFactory.SessionFactory.OpenSession();
            ITransaction transaction = session.BeginTransaction();
            try {
                session.Save(msg);
                transaction.Commit();
                res = true;
            } catch (Exception ex) {
                transaction.Rollback();
                throw ex;
            } finally {
                transaction = null;
                session.Close();
            }
            return res;
        }

        /// <summary>
        /// Builds the system message first, then saves it and deletes msg in one transaction, so
        /// both writes commit together or neither does. msg needs a non-null Sender and a Readers
        /// set that can still be enumerated, as GetById(id) with readers provides.
        /// </summary>
        public bool Cancel(Msg_TZ msg) {
            bool res = false;
            ISession session = BllFactory.SessionFactory.OpenSession();
            ITransaction transaction = session.BeginTransaction();
            try {
                //撤销系统信息
                Msg_XTXX xtxx = new Msg_XTXX();
                // The kind lookup and the reader lookups run in their own sessions, outside this
                // transaction.
                xtxx.Kind = new Msg_XTXXLXList().GetById(1);
                xtxx.Id = System.Guid.NewGuid().ToString();
                xtxx.Title = xtxx.Kind.KindName;
                // KindDescription is used as a format string, with the notice title as {0} and the
                // sender's UserName as {1}; a null Kind or a format item past {1} throws here and
                // triggers the rollback.
                xtxx.Content = string.Format(xtxx.Kind.KindDescription,msg.Title,msg.Sender.UserName);
                xtxx.Remark = "";
                xtxx.PublishTime = DateTime.Now;
                addXTXXReaders(xtxx, msg);
                session.Save(xtxx);
                session.Delete(msg);
                transaction.Commit();
                res = true;
            } catch {
                transaction.Rollback();
                // A bare throw keeps the original stack trace.
                throw;
            } finally {
                transaction = null;
                session.Close();
            }
            return res;
        }

        private void addXTXXReaders(Msg_XTXX xtxx, Msg_TZ tz) {
            ISet<Msg_XXYH> set = tz.Readers;
            Msg_XXYHList yhlist = new Msg_XXYHList();
            foreach (Msg_XXYH item in set) {
                // Each reader is fetched again by UserId, one query and session per reader, before
                // being added to the system message's Readers.
                xtxx.Readers.Add(yhlist.GetById(item.UserId));
            }
            yhlist = null;
        }

        public bool Save(Msg_TZ item, bool isAdd) {
            return base.Save(item, isAdd);
        }

        #endregion

        /// <summary>
        /// Signature for OnReadMsg handlers.
        /// </summary>
        public delegate void TZReadEventHandler(Msg_TZ msg);
        /// <summary>
        /// cancel is passed by ref so handlers can stop ReMsg from saving.
        /// </summary>
        public delegate void TZHZEventHandler(string msgid, NoticeReply remsg,ref bool cancel);
    }
}
