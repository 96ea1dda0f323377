/*
 * Stores one Messige_Collect record in private fields behind get/set properties, with no checks or
 * derived values.
 */
using System;

namespace CalroTra.Models
{
	/// <summary>
	/// PRINOVIO_Messige_Collect:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class PRINOVIO_Messige_Collect
	{
		public PRINOVIO_Messige_Collect()
		{}
		#region Model
		private string collectID;
		private string messige_ID;
		private string user_ID;
		private int collect_Type;
		/// <summary>
		/// Exposed as Deletemark with a lowercase m, so reflection or mapping code that looks up
		/// DeleteMark by exact, case-sensitive name will not find it.
		/// </summary>
		private int deletemark;
		private DateTime messige_Date;
		public string CollectID
		{
			set{ collectID=value;}
			get{return collectID;}
		}
		public string Messige_ID
		{
			set{ messige_ID=value;}
			get{return messige_ID;}
		}
		public string User_ID
		{
			set{ user_ID=value;}
			get{return user_ID;}
		}
		public int Collect_Type
		{
			set{ collect_Type=value;}
			get{return collect_Type;}
		}
		public int Deletemark
		{
			set{ deletemark=value;}
			get{return deletemark;}
		}
		public DateTime Messige_Date
		{
			set{ messige_Date=value;}
			get{return messige_Date;}
		}
		#endregion Model

	}
}
