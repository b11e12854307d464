/*
 * Holds one task type as an int key FLBH, a name FLMC and a remark BZ, with no logic; Msg_RW
 * refers to one through RWFL, and Msg_RWFLList reads and saves them.
 */
namespace LorneRen.Model {
    /// <summary>
    /// 任务类型
    /// </summary>
    public class Msg_RWFL {

        #region Private field

        /// <summary>
        /// Defaults to 0 on a new object.
        /// </summary>
        private int _flbh;
        private string _flmc;
        private string _bz;

        #endregion

        public Msg_RWFL() {}

        #region Public Property

        /// <summary>
        /// 类型编号
        /// </summary>
        public int FLBH {
            get { return _flbh; }
            set { _flbh = value; }
        }

        /// <summary>
        /// 类型名称
        /// </summary>
        public string FLMC {
            get { return _flmc; }
            set { _flmc = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string BZ {
            get { return _bz; }
            set { _bz = value; }
        }

        #endregion
    }
}
