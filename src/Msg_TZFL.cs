/*
 * Plain data class for a notice category: CategoryId, CategoryName and Remark, each over a private
 * field with no validation. Msg_TZ.Category refers to it.
 */
namespace LorneRen.Model
{
    /// <summary>
    /// 消息类型
    /// </summary>
    public class Msg_TZFL
    {
        #region 变量

        /// <summary>
        /// Unset fields stay 0 or null, since the constructor assigns nothing.
        /// </summary>
        private int _flbh;
        private string _flmc;
        private string _bz;

        #endregion

        #region 构造函数
        public Msg_TZFL() { }
        #endregion

        #region 属性
        /// <summary>
        /// 类型编号
        /// </summary>
        public int CategoryId
        {
            set { _flbh = value; }
            get { return _flbh; }
        }

        /// <summary>
        /// 类型名称
        /// </summary>
        public string CategoryName
        {
            set { _flmc = value; }
            get { return _flmc; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            set { _bz = value; }
            get { return _bz; }
        }
        #endregion
    }
}
