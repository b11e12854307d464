/*
 * Plain data class for a task level: LevelId, LevelName and Remark, each over its own private
 * field. Msg_RWJBList loads and saves it.
 */
namespace LorneRen.Model
{
    /// <summary>
    /// 任务级别
    /// </summary>
    public class TaskLevel
    {
		#region 构造函数

        public TaskLevel()
		{
			
		}
		#endregion

		#region 变量
		/// <summary>
		/// Unset fields stay 0 or null, since the constructor is empty.
		/// </summary>
		private int _jbbh;
		private string _jbmc;
		private string _bz;

		#endregion
		
		#region 属性

		/// <summary>
		/// 级别编号
		/// </summary>
		public int LevelId
		{
			set { _jbbh = value; }
			get { return _jbbh; }
		}
		/// <summary>
		/// 级别名称
		/// </summary>
		public string LevelName
		{
			set { _jbmc = value; }
			get { return _jbmc; }
		}
		/// <summary>
		/// 备注
		/// </summary>
		public string Remark
		{
			set { _bz = value; }
			get { return _bz; }
		}
		#endregion
    }
}
