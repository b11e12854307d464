/*
 * Plain data class for a task status: StatusId, StatusName and Remark, with no validation.
 * Msg_RWZTList loads it, and ReadMsg gives one to each new reply as its initial status.
 */
namespace LorneRen.Model
{
    /// <summary>
    /// 任务状态
    /// </summary>
    public class TaskStatus
    {
        #region 私有字段

        /// <summary>
        /// The fields stay 0 or null until set, as the constructor assigns nothing.
        /// </summary>
        private int _ztbh;
        private string _ztmc;
        private string _bz;

        #endregion

        #region 构造函数

        public TaskStatus() { }

        #endregion

        #region 表属及属性

        /// <summary>
        /// 状态编号
        /// </summary>
        public int StatusId
        {
            get { return _ztbh; }
            set { _ztbh = value; }
        }
        /// <summary>
        /// 状态名称
        /// </summary>
        public string StatusName
        {
            get { return _ztmc; }
            set { _ztmc = value; }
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
