/*
 * Plain data class that pairs a code with a user code through two get/set string properties. Both
 * properties stay null until they are set.
 */
namespace LorneRen.Model
{
    public class UserNoticeLink
    {
        private string _bh;
        private string _yhbh;


        public UserNoticeLink()
        {
        }
        public string Code
        {
            set { _bh = value; }
            get { return _bh; }
        }
        public string UserCode
        {
            set { _yhbh = value; }
            get { return _yhbh; }
        }
    }
}
