/*
 * Holds one pet record as a serializable object whose twelve get/set properties each wrap one
 * private field with no logic. Its Member_ID is a string with the same name and type as the key of
 * Member_Main.
 */
using System;
namespace GARMEREL.Member.Models
{
	/// <summary>
	/// 实体类Member_Pet
	/// </summary>
	[Serializable]
	public class Member_Pet
	{
		private string pet_ID;
		private string pet_CODE;
		private string member_ID;
		private string pet_Name;
		private int pet_SEX;
		private DateTime pet_Birth;
		private string pet_Photo;
		private string pet_Type;
		private string pet_Quality;
		private int pet_Weight;
		private string pet_Features;
		private DateTime insert_date;
		/// <summary>
		/// The empty constructor leaves every string field null, both int fields 0 and both
		/// DateTime fields at DateTime.MinValue until the setters run.
		/// </summary>
		public Member_Pet()
		{}
		#region Model
		public string Pet_ID
		{
			set{ pet_ID=value;}
			get{return pet_ID;}
		}
		public string Pet_CODE
		{
			set{ pet_CODE=value;}
			get{return pet_CODE;}
		}
		public string Member_ID
		{
			set{ member_ID=value;}
			get{return member_ID;}
		}
		public string Pet_Name
		{
			set{ pet_Name=value;}
			get{return pet_Name;}
		}
		public int Pet_SEX
		{
			set{ pet_SEX=value;}
			get{return pet_SEX;}
		}
		public DateTime Pet_Birth
		{
			set{ pet_Birth=value;}
			get{return pet_Birth;}
		}
		public string Pet_Photo
		{
			set{ pet_Photo=value;}
			get{return pet_Photo;}
		}
		public string Pet_Type
		{
			set{ pet_Type=value;}
			get{return pet_Type;}
		}
		public string Pet_Quality
		{
			set{ pet_Quality=value;}
			get{return pet_Quality;}
		}
		public int Pet_Weight
		{
			set{ pet_Weight=value;}
			get{return pet_Weight;}
		}
		public string Pet_Features
		{
			set{ pet_Features=value;}
			get{return pet_Features;}
		}
		public DateTime Insert_date
		{
			set{ insert_date=value;}
			get{return insert_date;}
		}
		#endregion Model

	}
}
