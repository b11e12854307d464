/*
 * Plain pair of strings linking a user number YHBH to a system message number BH, with no
 * behavior.
 */
namespace LorneRen.Model
{
    public class Msg_XTXXLB
    {
        public Msg_XTXXLB(){
        }

        private string _yhbh;
        /// <summary>
        /// 用户编号
        /// </summary>
        public string YHBH
        {
            get { return _yhbh; }
            set { _yhbh = value; }
        }

        private string _bh;
        /// <summary>
        /// 系统消息编号
        /// </summary>
        public string BH
        {
            get { return _bh; }
            set { _bh = value; }
        }
    }
}
