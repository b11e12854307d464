/*
 * Plain data class for an announcement category, holding an integer code, a name and a remark as
 * get/set properties.
 */
namespace LorneRen.Model
{
    public class Msg_GGFL
    {
        private int _flbh;
        private string _flmc;
        private string _flsm;

        public Msg_GGFL()
        {
        }
        /// <summary>
        /// Reads 0 until it is set.
        /// </summary>
        public int CategoryCode
        {
            set { _flbh = value; }
            get { return _flbh; }
        }
        public string CategoryName
        {
            set { _flmc = value; }
            get { return _flmc; }
        }
        public string CategoryRemark
        {
            set { _flsm = value; }
            get { return _flsm; }
        }
    }
}
