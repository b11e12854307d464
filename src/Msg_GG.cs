/*
 * Holds one announcement record as plain get/set properties: code, author, title, content, publish
 * and end times, audit fields, remark, and a set of Msg_GGFL entries exposed as GGLX. The
 * constructor stamps the three dates with one reading of the current time. The author and the
 * Msg_GGFL set start as non-null empty objects. Msg_GGList loads, lists and saves these objects;
 * its GetList filters on SHZT and orders by FBSJ.
 */
using System;
using System.Collections.Generic;

namespace LorneRen.Model
{
    /// <summary>
    /// 公告信息
    /// </summary>
    public class Msg_GG
    {
        #region Private field

        private string _ggbh;
        /// <summary>
        /// Starts as a new empty Msg_XXYH, so FBR is not null on a fresh object until a caller
        /// assigns null.
        /// </summary>
        private Msg_XXYH _fbr = new Msg_XXYH();
        private string _bt;
        private string _nr;
        private DateTime _fbsj;
        private DateTime _jssj;
        private string _shr;
        /// <summary>
        /// Defaults to 0; Msg_GGList.GetList(int) matches this value exactly unless it is passed 2.
        /// </summary>
        private int _shzt;
        private DateTime _shsj;
        private string _bz;

        #endregion

        #region 构造方法
        public Msg_GG()
        {
            // One DateTime.Now read is copied to the end and audit times, so all three are equal
            // on a new object.
            _fbsj = DateTime.Now;
            _jssj = _fbsj;
            _shsj = _fbsj;
        }
        #endregion

        #region Public Property

        /// <summary>
        /// 公告编号
        /// </summary>
        public string GGBH
        {
            get { return _ggbh; }
            set { _ggbh = value; }
        }

        /// <summary>
        /// 发表人
        /// </summary>
        public Msg_XXYH FBR
        {
            get { return _fbr; }
            set { _fbr = value; }
        }  

        /// <summary>
        /// 标题
        /// </summary>
        public string BT
        {
            get { return _bt; }
            set { _bt = value; }
        }

        /// <summary>
        /// 内容
        /// </summary>
        public string NR
        {
            get { return _nr; }
            set { _nr = value; }
        }

        /// <summary>
        /// 发表时间
        /// </summary>
        public DateTime FBSJ
        {
            get { return _fbsj; }
            set { _fbsj = value; }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime JSSJ
        {
            get { return _jssj; }
            set { _jssj = value; }
        }

        /// <summary>
        /// 审核人
        /// </summary>
        public string SHR
        {
            get { return _shr; }
            set { _shr = value; }
        }

        /// <summary>
        /// 审核状态
        /// </summary>
        public int SHZT
        {
            get { return _shzt; }
            set { _shzt = value; }
        }

        /// <summary>
        /// 审核时间
        /// </summary>
        public DateTime SHSJ
        {
            get { return _shsj; }
            set { _shsj = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string BZ
        {
            get { return _bz; }
            set { _bz = value; }
        }

        /// <summary>
        /// Backing set for GGLX starts empty; Msg_GGList.GetById with detail true initializes it
        /// while the session is still open.
        /// </summary>
        private ISet<Msg_GGFL> _ggfl = new HashSet<Msg_GGFL>();

        public ISet<Msg_GGFL> GGLX
        {
            get { return _ggfl; }
            set { _ggfl = value; }
        }

        #endregion
    }
}
