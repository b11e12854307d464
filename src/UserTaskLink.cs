/*
 * Plain data class that pairs a task code with a user code. Both string properties stay null until
 * they are assigned.
 */
namespace LorneRen.Model
{
    public class UserTaskLink
    {
        private string _rwbh;
        private string _yhbh;


        public UserTaskLink()
        {
        }
        public string TaskCode
        {
            set { _rwbh = value; }
            get { return _rwbh; }
        }
        public string UserCode
        {
            set { _yhbh = value; }
            get { return _yhbh; }
        }
    }
}
