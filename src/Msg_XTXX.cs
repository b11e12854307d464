/*
 * System message entity holding an id, title, content, publish time, remark, a kind and a set of
 * readers. Kind and Readers start as fresh objects, so a new message has a kind with KindId 0 and
 * an empty reader set rather than nulls. Msg_RWList.addXTXXUsers fills Readers from a task's
 * users.
 */
using System;
using System.Collections.Generic;

namespace LorneRen.Model
{
    /// <summary>
    /// 需要映射的vo
    /// </summary>
    public class Msg_XTXX
    {
        private string _bh;
        private string _bt;
        private string _nr;
        /// <summary>
        /// The constructor does not set PublishTime, so it stays DateTime.MinValue until assigned.
        /// </summary>
        private DateTime _fbsj;
        private string _bz;
        /// <summary>
        /// The Readers setter can replace this set, and it accepts null as well.
        /// </summary>
        private ISet<Msg_XXYH> _readers = new HashSet<Msg_XXYH>();

        private SystemMessageKind _xxlx = new SystemMessageKind();

        public Msg_XTXX() { }

        /// <summary>
        /// 消息编号
        /// </summary>
        public string Id
        {
            get { return _bh; }
            set { _bh = value; }
        }
        /// <summary>
        /// 消息标题
        /// </summary>
        public string Title
        {
            get { return _bt; }
            set { _bt = value; }
        }
        /// <summary>
        /// 消息内容
        /// </summary>
        public string Content
        {
            get { return _nr; }
            set { _nr = value; }
        }
        /// <summary>
        /// 消息发布时间
        /// </summary>
        public DateTime PublishTime
        {
            get { return _fbsj; }
            set { _fbsj = value; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _bz; }
            set { _bz = value; }
        }

        /// <summary>
        /// 消息类型
        /// </summary>
        public SystemMessageKind Kind
        {
            get { return _xxlx; }
            set { _xxlx = value; }
        }

        /// <summary>
        /// 消息读者
        /// </summary>
        public ISet<Msg_XXYH> Readers
        {
            get { return _readers; }
            set { _readers = value; }
        }

    }
}
