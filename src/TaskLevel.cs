using Iesi.Collections;

namespace LorneRen.Model
{
    /// <summary>
    /// ШЮЮёМЖБ№
    /// </summary>
    public class TaskLevel
    {
		#region ЙЙдьКЏЪ§

        public TaskLevel()
		{
			
		}
		#endregion

		#region БфСП
		private int _jbbh;
		private string _jbmc;
		private string _bz;

		#endregion
		
		#region ЪєадичЯо

		/// <summary>
		/// МЖБ№БрКХ
		/// </summary>
		public int LevelId
		{
			set { _jbbh = value; }
			get { return _jbbh; }
		}
		/// <summary>
		/// МЖБ№УћГЦ
		/// </summary>
		public string LevelName
		{
			set { _jbmc = value; }
			get { return _jbmc; }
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
