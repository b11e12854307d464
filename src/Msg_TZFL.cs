namespace LorneRen.Model
{
    /// <summary>
    /// ЯћЯЂРраЭ
    /// </summary>
    public class Msg_TZFL
    {
        #region БфСП

        private int _flbh;
        private string _flmc;
        private string _bz;

        #endregion

        #region ЙЙдьКЏЪ§
        public Msg_TZFL() { }
        #endregion

        #region ЪєадичЯо
        /// <summary>
        /// РраЭБрКХ
        /// </summary>
        public int CategoryId
        {
            set { _flbh = value; }
            get { return _flbh; }
        }

        /// <summary>
        /// РраЭУћГЦ
        /// </summary>
        public string CategoryName
        {
            set { _flmc = value; }
            get { return _flmc; }
        }

        /// <summary>
        /// БИзЂ
        /// </summary>
        public string Remark
        {
            set { _bz = value; }
            get { return _bz; }
        }
        #endregion
    }
}
