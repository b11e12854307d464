/*
 * Plain data holder for a message kind: a numeric Id, a KindName and a free-text Remark, each a
 * property over its own private field with no checks.
 */
namespace LorneRen.Model
{
    /// <summary>
    /// 消息类型
    /// </summary>
    public class MessageKind
    {
        #region 构造函数
        public MessageKind() { }
        #endregion

        #region 表属性
        /// <summary>
        /// The fields start at 0 and null until set, since the only constructor assigns nothing.
        /// </summary>
        private int _bh;
        private string _lxmc;
        private string _bz;
        /// <summary>
        /// 消息类型编号
        /// </summary>
        public int Id
        {
            get { return _bh; }
            set { _bh = value; }
        }
        /// <summary>
        /// 消息类型名称
        /// </summary>
        public string KindName
        {
            get { return _lxmc; }
            set { _lxmc = value; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _bz; }
            set { _bz = value; }
        }
        #endregion
    }
}
