/*
 * Plain data class for a reply record. It holds a code, the task code it answers, a status, a
 * recipient, content, a reply time, a remark and a read flag, each as a get/set property over a
 * private field.
 */
using System;

namespace LorneRen.Model
{
    public class TaskReply
    {
        private string _bh;
        private string _rwbh;
        /// <summary>
        /// Starts as a new TaskStatus instance rather than null, so Status can be read right after
        /// construction. The setter can still replace it with null.
        /// </summary>
        private TaskStatus _rwzt = new TaskStatus();
        private string _hzr;
        private string _hznr;
        private DateTime _hzsj;
        private string _bz;
        private int _sfyy;


        public TaskReply()
        {
        }
        public string Code
        {
            set { _bh = value; }
            get { return _bh; }
        }
        public string TaskCode
        {
            set { _rwbh = value; }
            get { return _rwbh; }
        }
        public TaskStatus Status
        {
            set { _rwzt = value; }
            get { return _rwzt; }
        }
        public string Recipient
        {
            set { _hzr = value; }
            get { return _hzr; }
        }
        public string ReplyContent
        {
            set { _hznr = value; }
            get { return _hznr; }
        }
        /// <summary>
        /// Reads DateTime.MinValue until it is assigned.
        /// </summary>
        public DateTime ReplyTime
        {
            set { _hzsj = value; }
            get { return _hzsj; }
        }
        public string Remark
        {
            set { _bz = value; }
            get { return _bz; }
        }
        /// <summary>
        /// Stored as an int rather than a bool, and reads 0 until it is set.
        /// </summary>
        public int ReadFlag
        {
            set { _sfyy = value; }
            get { return _sfyy; }
        }
    }
}
