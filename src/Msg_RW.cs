/*
 * Holds one task record as plain get/set properties, plus a small internal TestData pair of a
 * string and an int. The Msg_RW constructor stamps all five date fields with one reading of the
 * current time. The author, level, status and type references start as new empty objects, so a
 * fresh task has no null in those four. Users is the only virtual member and starts as an empty
 * set.
 */
using System;
using System.Collections.Generic;

namespace LorneRen.Model {
    /// <summary>
    /// 任务信息
    /// </summary>
    public class Msg_RW {

        #region Private field

        private string _rwbh;
        private string _bt;
        private string _nr;
        private DateTime _kssj;
        private DateTime _jssj;
        /// <summary>
        /// Author, level, status and type start as new objects, so their getters do not return null
        /// before a caller assigns one.
        /// </summary>
        private Msg_XXYH _fbr = new Msg_XXYH();
        private int _shzt;
        private string _shr;
        private DateTime _shsj;
        private int _sfhz;
        private DateTime _xgsj;
        private int _rwjd;
        /// <summary>
        /// Backs RWJB; the field name differs from the property.
        /// </summary>
        private TaskLevel _jbbh = new TaskLevel();
        private TaskStatus _rwzt = new TaskStatus();
        /// <summary>
        /// Backs RWFL; the field name differs from the property.
        /// </summary>
        private Msg_RWFL _flbh = new Msg_RWFL();
        private int _sfqx;
        private DateTime _qxsj;
        #endregion

        public Msg_RW() {
                // All five dates get the same DateTime.Now value, so start, end, audit, modified
                // and QXSJ times are equal until set.
                _kssj = DateTime.Now;
                _jssj = _kssj;
                _shsj = _kssj;
                _xgsj = _kssj;
                _qxsj = _kssj;
        }

        #region Public Property

        /// <summary>
        /// 任务编号
        /// </summary>
        public string RWBH {
            get { return _rwbh; }
            set { _rwbh = value; }
        }

        /// <summary>
        /// 任务紧急程度
        /// </summary>
        public TaskLevel RWJB {
            get { return _jbbh; }
            set { _jbbh = value; }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string BT {
            get { return _bt; }
            set { _bt = value; }
        }

        /// <summary>
        /// 内容
        /// </summary>
        public string NR {
            get { return _nr; }
            set { _nr = value; }
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime KSSJ {
            get { return _kssj; }
            set { _kssj = value; }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime JSSJ {
            get { return _jssj; }
            set { _jssj = value; }
        }

        /// <summary>
        /// 发布人
        /// </summary>
        public Msg_XXYH FBR {
            get { return _fbr; }
            set { _fbr = value; }
        }

        /// <summary>
        /// 审核状态
        /// </summary>
        public int SHZT {
            get { return _shzt; }
            set { _shzt = value; }
        }

        /// <summary>
        /// 审核人
        /// </summary>
        public string SHR {
            get { return _shr; }
            set { _shr = value; }
        }

        /// <summary>
        /// 审核时间
        /// </summary>
        public DateTime SHSJ {
            get { return _shsj; }
            set { _shsj = value; }
        }

        /// <summary>
        /// 是否回执
        /// </summary>
        public int SFHZ {
            get { return _sfhz; }
            set { _sfhz = value; }
        }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime XGSJ {
            get { return _xgsj; }
            set { _xgsj = value; }
        }

        /// <summary>
        /// 任务进度
        /// </summary>
        public int RWJD {
            get { return _rwjd; }
            set { _rwjd = value; }
        }

        /// <summary>
        /// 任务状态
        /// </summary>
        public TaskStatus RWZT {
            get { return _rwzt; }
            set { _rwzt = value; }
        }

        /// <summary>
        /// 任务类型
        /// </summary>
        public Msg_RWFL RWFL {
            get { return _flbh; }
            set { _flbh = value; }
        }

        /// <summary>
        /// 是否允许取消
        /// </summary>
        public int SFQX {
            get { return _sfqx; }
            set { _sfqx = value; }
        }

        /// <summary>
        /// Has no summary; it is initialized with the other dates in the constructor.
        /// </summary>
        public DateTime QXSJ {
            get { return _qxsj; }
            set { _qxsj = value; }
        }

        /// <summary>
        /// 负责人
        /// </summary>
        private ISet<Msg_XXYH> _users = new HashSet<Msg_XXYH>();
        /// <summary>
        /// The only virtual member of the class; the set behind it starts empty, not null.
        /// </summary>
        public virtual ISet<Msg_XXYH> Users {
            get { return _users; }
            set { _users = value; }
        }

        #endregion

        #region 2010-07-25 增加属性
        public int XXLX
        {
            get
            {
                return _xxlx;
            }
            set
            {
                _xxlx = value;
            }
        }
        /// <summary>
        /// The backing field is declared after its property and defaults to 0.
        /// </summary>
        private int _xxlx;
        #endregion
    }

    /// <summary>
    /// Internal holder of a string BH and an int XXLX; the two-argument constructor sets both,
    /// while the empty one leaves null and 0.
    /// </summary>
    internal class TestData {
        private string _bh;
        private int _xxlx;

        public TestData() {
        }

        public TestData(string bh, int xxlx) {
            _bh = bh;
            _xxlx = xxlx;
        }

        public string BH {
            get { return _bh;}
            set { _bh = value;}
        }

        public int XXLX {
            get { return _xxlx;}
            set { _xxlx = value;}
        }
    }
}
