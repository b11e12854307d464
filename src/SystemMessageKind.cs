/*
 * Plain data class for a system message kind: KindId, KindName and KindDescription over private
 * fields, with no validation. Msg_XTXX holds one as its Kind, default-constructed with KindId 0.
 */
namespace LorneRen.Model
{
    /// <summary>
    /// 系统消息类型
    /// 用于组成消息详细状态
    /// </summary>
    public class SystemMessageKind
    {
        public SystemMessageKind() { }

        #region 表属项，对应代码的字段

        /// <summary>
        /// The fields stay 0 or null until set.
        /// </summary>
        private int _lxbh;
        private string _lxmc;
        private string _lxsm;
        /// <summary>
        /// 类型编号
        /// </summary>
        public int KindId
        {
            get { return _lxbh; }
            set { _lxbh = value; }
        }
        /// <summary>
        /// 类型名称
        /// </summary>
        public string KindName
        {
            get { return _lxmc; }
            set { _lxmc = value; }
        }
        /// <summary>
        /// 类型说明
        /// </summary>
        public string KindDescription
        {
            get { return _lxsm; }
            set { _lxsm = value; }
        }

        #endregion
    }
}
