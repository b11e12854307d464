namespace LorneRen.Model
{
    /// <summary>
    /// ЯћЯЂгУЛЇЪЕЬх
    /// </summary>
    public class Msg_XXYH
    {
        #region ЫНгазжЖЮ

        private string _yhbh;
        private string _yhmc;
        private string _bz;

        #endregion

        #region ЙЙдьКЏЪ§

        public Msg_XXYH()
        {
            _yhbh = "";
        }

        public Msg_XXYH(string yhbh, string yhmc, string bz)
        {
            this._yhbh = yhbh;
            this._yhmc = yhmc;
            this._bz = bz;
        }
        #endregion

        #region БэЪєМАЪєад

        /// <summary>
        /// гЛЛЇБрКХ
        /// </summary>
        public string UserId
        {
            get { return _yhbh; }
            set { _yhbh = value; }
        }
        /// <summary>
        /// гЛЛЇУћГЦ
        /// </summary>
        public string UserName
        {
            get { return _yhmc; }
            set { _yhmc = value; }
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
