/*
 * Message user with a string UserId, a name and a remark. It is the element type of reader sets
 * and the type of a notice's sender.
 */
namespace LorneRen.Model
{
    /// <summary>
    /// 消息用户实体
    /// </summary>
    public class Msg_XXYH
    {
        #region 私有字段

        private string _yhbh;
        private string _yhmc;
        private string _bz;

        #endregion

        #region 构造函数

        public Msg_XXYH()
        {
            // The parameterless constructor sets UserId to an empty string so it is not null,
            // while the name and remark stay null.
            _yhbh = "";
        }

        public Msg_XXYH(string yhbh, string yhmc, string bz)
        {
            // Stores the three values as given, null included.
            this._yhbh = yhbh;
            this._yhmc = yhmc;
            this._bz = bz;
        }
        #endregion

        #region 表属及属性

        /// <summary>
        /// 用户编号
        /// </summary>
        public string UserId
        {
            get { return _yhbh; }
            set { _yhbh = value; }
        }
        /// <summary>
        /// 用户名称
        /// </summary>
        public string UserName
        {
            get { return _yhmc; }
            set { _yhmc = value; }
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
