namespace LorneRen.Model
{
    /// <summary>
    /// ЯћЯЂРраЭ
    /// </summary>
    public class MessageKind
    {
        #region ЙЙдьКЏЪ§
        public MessageKind() { }
        #endregion

        #region БэЪєЗћ
        private int _bh;
        private string _lxmc;
        private string _bz;
        /// <summary>
        /// ЯћЯЂРраЭБрКХ
        /// </summary>
        public int Id
        {
            get { return _bh; }
            set { _bh = value; }
        }
        /// <summary>
        /// ЯћЯЂРраЭУћГЦ
        /// </summary>
        public string KindName
        {
            get { return _lxmc; }
            set { _lxmc = value; }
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
