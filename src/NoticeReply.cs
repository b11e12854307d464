/*
 * Holds one reply to a notice: its own id, the notice id TZBH, a flag SFYY, the replying user HZR,
 * reply text and time. Msg_TZList sets SFYY to 0 when a notice is read and to 1 on reply, fills BH
 * with a new Guid string and sets HZSJ to the current time.
 */
using System;


namespace LorneRen.Model
{

    /// <summary>
    /// 回执信息
    /// </summary>
    public class NoticeReply
    {
        public NoticeReply()
        {
        }

        private string _bh;       
        /// <summary>
        /// 编号
        /// </summary>
        public string BH
        {
            get { return _bh; }
            set { _bh = value; }
        }

        private string _tzbh;    
        /// <summary>
        /// 通知编号
        /// </summary>
        public string TZBH
        {
            get { return _tzbh; }
            set { _tzbh = value; }
        }

        private int _sfyy;      
        /// <summary>
        /// 是否已阅
        /// </summary>
        public int SFYY
        {
            get { return _sfyy; }
            set { _sfyy = value; }
        }

        /// <summary>
        /// Starts as a new empty Msg_XXYH, so HZR is non-null until assigned; the property is
        /// virtual.
        /// </summary>
        private Msg_XXYH _hzr = new Msg_XXYH();
        /// <summary>
        /// 回执人
        /// </summary>
        public virtual Msg_XXYH HZR
        {
            get { return _hzr; }
            set { _hzr = value; }
        }

        private string _hznr;     
        /// <summary>
        /// 回执内容
        /// </summary>
        public string HZNR
        {
            get { return _hznr; }
            set { _hznr = value; }
        }
        /// <summary>
        /// Defaults to DateTime.MinValue until set.
        /// </summary>
        private DateTime _hzsj;  
        /// <summary>
        /// 回执时间
        /// </summary>
        public DateTime HZSJ
        {
            get { return _hzsj; }
            set { _hzsj = value; }
        }
    }
}
