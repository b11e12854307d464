/*
 * Notice entity with a category, a sender, a set of readers, and audit and timing fields. Both
 * constructors give every time field the same starting instant, so none is left at
 * DateTime.MinValue. The properties are virtual, so a runtime proxy subclass can override them.
 */
using System;
using System.Collections.Generic;

namespace LorneRen.Model
{
    /// <summary>
    /// 消息
    /// </summary>
    public class Msg_TZ
	{
		#region 构造函数

        public Msg_TZ()
		{
			// DateTime.Now is read once and copied, so the start, end, audit and modified times
			// are exactly equal on a new object.
			_kssj = DateTime.Now; 
			_jssj = _kssj;
			_shsj = _kssj;
			_xgsj = _kssj;			
		}
        /// <summary>
        /// Sets the id, title, content and kind. Category, auditor and the remaining fields keep
        /// their defaults, and Sender is the new user from its field initializer.
        /// </summary>
        public Msg_TZ(string bh, string bt, string nr, int xxlx)
		{
			_bh = bh;
			_bt = bt;
			_nr = nr;
			_xxlx = xxlx;
			_kssj = DateTime.Now;
			_jssj = _kssj;
			_shsj = _kssj;
			_xgsj = _kssj;
        }
		#endregion

		#region 变量
		private string _bh;
        private Msg_TZFL _flbh;
		private string _bt;
		private string _nr;
		private DateTime _kssj;
		private DateTime _jssj;
        /// <summary>
        /// Sender starts as a new Msg_XXYH rather than null, so reading Sender.UserId on a fresh
        /// notice does not throw.
        /// </summary>
        private Msg_XXYH _fbr = new Msg_XXYH();
		private int _shzt;
		private string _shr;
		private DateTime _shsj;
		private DateTime _xgsj;
		private int _sfhz;
        /// <summary>
        /// Readers starts as an empty set, so callers can add to it without a null check; the
        /// setter can replace it, including with null.
        /// </summary>
        private ISet<Msg_XXYH> _readers = new HashSet<Msg_XXYH>();
        private int _xxlx;
		#endregion
		
		#region 属性

		/// <summary>
		/// 消息编号
		/// </summary>
		public virtual string Id
		{
			set { _bh = value; }
			get { return _bh; }
		}

        /// <summary>
        /// 消息分类
        /// </summary>
        public virtual Msg_TZFL Category
        {
            set { _flbh = value; }
            get { return _flbh; }
        }

		/// <summary>
		/// 消息标题
		/// </summary>
		public virtual string Title
		{
			set { _bt = value; }
			get { return _bt; }
		}
		/// <summary>
		/// 消息内容
		/// </summary>
		public virtual string Content
		{
			set { _nr = value; }
			get { return _nr; }
		}

		/// <summary>
		/// 消息发布时间
		/// </summary>
		public virtual DateTime StartTime
		{
			set { _kssj = value; }
			get { return _kssj; }
		}
		/// <summary>
		/// 消息关闭时间
		/// </summary>
		public virtual DateTime EndTime
		{
			set { _jssj = value; }
			get { return _jssj; }
		}

		/// <summary>
		/// 消息发布者
		/// </summary>
        public virtual Msg_XXYH Sender
        {
            set { _fbr = value; }
            get { return _fbr; }
        }
		/// <summary>
		/// 消息审核状态
		/// </summary>
		public virtual int AuditStatus
		{
			set { _shzt = value; }
			get { return _shzt; }
		}
		/// <summary>
		/// 消息审核者
		/// </summary>
		public virtual string Auditor
		{
			set { _shr = value; }
			get { return _shr; }
		}
		/// <summary>
		/// 消息审核时间
		/// </summary>
		public virtual DateTime AuditTime
		{
			set { _shsj = value; }
			get { return _shsj; }
		}

		/// <summary>
		/// 消息最后修改时间
		/// </summary>
		public virtual DateTime ModifiedTime
		{
			set { _xgsj = value; }
			get { return _xgsj; }
		}

		/// <summary>
		/// 是否需要回复
		/// </summary>
        public virtual int IsReplied
        {
            // This is an int flag rather than a bool, and the class puts no limit on its values.
            set { _sfhz = value; }
            get { return _sfhz; }
        }

        /// <summary>
        /// 消息读者
        /// </summary>
        public virtual ISet<Msg_XXYH> Readers
        {
            set { _readers = value; }
            get { return _readers; }
        }


        /// <summary>
        /// 用于识别系统消息的消息类型
        /// </summary>
        public virtual int Kind
        {
            set { _xxlx = value; }
            get { return _xxlx; }
        }
		#endregion
    }
}
