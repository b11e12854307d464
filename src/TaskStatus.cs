namespace LorneRen.Model
{
    /// <summary>
    /// ШЮЮёзДЬЌ
    /// </summary>
    public class TaskStatus
    {
        #region ЫНгазжЖЮ

        private int _ztbh;
        private string _ztmc;
        private string _bz;

        #endregion

        #region ЙЙдьКЏЪ§

        public TaskStatus() { }

        #endregion

        #region БэЪєМАЪєад

        /// <summary>
        /// зДЬЌБрКХ
        /// </summary>
        public int StatusId
        {
            get { return _ztbh; }
            set { _ztbh = value; }
        }
        /// <summary>
        /// зДЬЌУћГЦ
        /// </summary>
        public string StatusName
        {
            get { return _ztmc; }
            set { _ztmc = value; }
        }
        /// <summary>
        /// БИзЂ
        /// </summary>
        public string Remark
        {
            get { return _bz; }
            set { _bz = value; }
        }

        #endregion
    }

}
