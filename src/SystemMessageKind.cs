namespace LorneRen.Model
{
    /// <summary>
    /// ЯЕЭГЯћЯЂРраЭ
    /// гУгкзљГЩЯћЯЂЯъЯИзДЬЌ
    /// </summary>
    public class SystemMessageKind
    {
        public SystemMessageKind() { }

        #region БэЪєЯюЃЌЖдгІДњТыЕФзжЖЮ

        private int _lxbh;
        private string _lxmc;
        private string _lxsm;
        /// <summary>
        /// РраЭБрКХ
        /// </summary>
        public int KindId
        {
            get { return _lxbh; }
            set { _lxbh = value; }
        }
        /// <summary>
        /// РраЭУћГЦ
        /// </summary>
        public string KindName
        {
            get { return _lxmc; }
            set { _lxmc = value; }
        }
        /// <summary>
        /// РраЭРраЭЫЕУї
        /// </summary>
        public string KindDescription
        {
            get { return _lxsm; }
            set { _lxsm = value; }
        }

        #endregion
    }
}
