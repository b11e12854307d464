/*
 * Plain data class that records a user reading an announcement. It holds an ID, a user code, an
 * announcement code and a timestamp as get/set properties.
 */
using System;

namespace LorneRen.Model
{
    public class GG_Read
    {
        private string _id;
        private string _yhbh;
        private string _ggbh;
        private DateTime _datetime;

        public GG_Read()
        {
        }

        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string UserCode
        {
            set { _yhbh = value; }
            get { return _yhbh; }
        }
        public string AnnouncementCode
        {
            set { _ggbh = value; }
            get { return _ggbh; }
        }
        /// <summary>
        /// DateTime is a value type, so an unset record reports DateTime.MinValue.
        /// </summary>
        public DateTime DateTime
        {
            set { _datetime = value; }
            get { return _datetime; }
        }
    }
}
