using System;
using System.Collections.Generic;
using Iesi.Collections;

namespace LorneRen.Model
{
    /// <summary>
    /// ЯћЯЂ
    /// </summary>
    public class Msg_TZ
	{
		#region ЙЙдьКЏЪ§

        public Msg_TZ()
		{
			_kssj = DateTime.Now; 
			_jssj = _kssj;
			_shsj = _kssj;
			_xgsj = _kssj;			
		}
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

		#region БфСП
		private string _bh;
        private Msg_TZFL _flbh;
		private string _bt;
		private string _nr;
		private DateTime _kssj;
		private DateTime _jssj;
        private Msg_XXYH _fbr = new Msg_XXYH();
		private int _shzt;
		private string _shr;
		private DateTime _shsj;
		private DateTime _xgsj;
		private int _sfhz;
        private ISet<Msg_XXYH> _readers = new HashSet<Msg_XXYH>();
        private int _xxlx;
		#endregion
		
		#region ЪєадичЯо

		/// <summary>
		/// ЯћЯЂБрКХ
		/// </summary>
		public virtual string Id
		{
			set { _bh = value; }
			get { return _bh; }
		}

        /// <summary>
        /// ЯћЯЂТЮЕР
        /// </summary>
        public virtual Msg_TZFL Category
        {
            set { _flbh = value; }
            get { return _flbh; }
        }

		/// <summary>
		/// ЯћЯЂБъЬт
		/// </summary>
		public virtual string Title
		{
			set { _bt = value; }
			get { return _bt; }
		}
		/// <summary>
		/// ЯћЯЂФкШн
		/// </summary>
		public virtual string Content
		{
			set { _nr = value; }
			get { return _nr; }
		}

		/// <summary>
		/// ЯћЯЂЗЂВМЪБМф
		/// </summary>
		public virtual DateTime StartTime
		{
			set { _kssj = value; }
			get { return _kssj; }
		}
		/// <summary>
		/// ЯћЯЂЙиБеЪБМф
		/// </summary>
		public virtual DateTime EndTime
		{
			set { _jssj = value; }
			get { return _jssj; }
		}

		/// <summary>
		/// ЯћЯЂЗЂВМепбЁдёЛђШЫ
		/// </summary>
        public virtual Msg_XXYH Sender
        {
            set { _fbr = value; }
            get { return _fbr; }
        }
		/// <summary>
		/// ЯћЯЂЪѓадзДЬЌ
		/// </summary>
		public virtual int AuditStatus
		{
			set { _shzt = value; }
			get { return _shzt; }
		}
		/// <summary>
		/// ЯћЯЂЩѓКЫепбЁдёЛђШЫ
		/// </summary>
		public virtual string Auditor
		{
			set { _shr = value; }
			get { return _shr; }
		}
		/// <summary>
		/// ЯћЯЂЩѓКЫЪБМф
		/// </summary>
		public virtual DateTime AuditTime
		{
			set { _shsj = value; }
			get { return _shsj; }
		}

		/// <summary>
		/// ЯћЯЂзюКѓаоИФЪБМф
		/// </summary>
		public virtual DateTime ModifiedTime
		{
			set { _xgsj = value; }
			get { return _xgsj; }
		}

		/// <summary>
		/// ЪЧЗёашвЊЛиИД
		/// </summary>
        public virtual int IsReplied
        {
            set { _sfhz = value; }
            get { return _sfhz; }
        }

        /// <summary>
        /// ЯћЯЂЖСепОЏБЈЪБРлЛ§ЙЄМЧТМ
        /// </summary>
        public virtual ISet<Msg_XXYH> Readers
        {
            set { _readers = value; }
            get { return _readers; }
        }


        /// <summary>
        /// ЬэМггУгкЪЖБ№ЯЕЭГЯћЯЂХгЯњЯћЯЂ
        /// </summary>
        public virtual int Kind
        {
            set { _xxlx = value; }
            get { return _xxlx; }
        }
		#endregion
    }
}
