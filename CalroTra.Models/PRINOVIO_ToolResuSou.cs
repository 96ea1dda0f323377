/*
 * Holds one ToolResuSou row as plain data: an id, an exam id, a name, double values named for
 * school subjects, class fields, and, after the Model region, more subject values, a sum, two
 * rankings and two further int fields. No property computes anything; each returns exactly what
 * was last assigned, so derived values such as ToolResuSou_SumResult and the rankings must be
 * filled in by whoever builds the object.
 */
using System;

namespace CalroTra.Models
{
	/// <summary>
	/// PRINOVIO_ToolResuSou:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class PRINOVIO_ToolResuSou
	{
		public PRINOVIO_ToolResuSou()
		{}
		#region Model
		private string toolResuSou_Id;
		private string toolResuSou_ExamId;
		private string toolResuSou_Name;
		/// <summary>
		/// Each subject value is a double defaulting to 0, so an unset value and a stored 0 look
		/// the same to callers.
		/// </summary>
		private double toolResuSou_Chinese;
		private double toolResuSou_Math;
		private double toolResuSou_English;
		private double toolResuSou_Physics;
		private double toolResuSou_Chem;
		private double toolResuSou_Politics;
		private double toolResuSou_History;
		private string toolResuSou_Class;
		private string toolResuSou_ClassTeacher;
		public string ToolResuSou_Id
		{
			set{ toolResuSou_Id=value;}
			get{return toolResuSou_Id;}
		}
		public string ToolResuSou_ExamId
		{
			set{ toolResuSou_ExamId=value;}
			get{return toolResuSou_ExamId;}
		}
		public string ToolResuSou_Name
		{
			set{ toolResuSou_Name=value;}
			get{return toolResuSou_Name;}
		}
		public double ToolResuSou_Chinese
		{
			set{ toolResuSou_Chinese=value;}
			get{return toolResuSou_Chinese;}
		}
		public double ToolResuSou_Math
		{
			set{ toolResuSou_Math=value;}
			get{return toolResuSou_Math;}
		}
		public double ToolResuSou_English
		{
			set{ toolResuSou_English=value;}
			get{return toolResuSou_English;}
		}
		public double ToolResuSou_Physics
		{
			set{ toolResuSou_Physics=value;}
			get{return toolResuSou_Physics;}
		}
		public double ToolResuSou_Chem
		{
			set{ toolResuSou_Chem=value;}
			get{return toolResuSou_Chem;}
		}
		public double ToolResuSou_Politics
		{
			set{ toolResuSou_Politics=value;}
			get{return toolResuSou_Politics;}
		}
		public double ToolResuSou_History
		{
			set{ toolResuSou_History=value;}
			get{return toolResuSou_History;}
		}
		public string ToolResuSou_Class
		{
			set{ toolResuSou_Class=value;}
			get{return toolResuSou_Class;}
		}
		public string ToolResuSou_ClassTeacher
		{
			set{ toolResuSou_ClassTeacher=value;}
			get{return toolResuSou_ClassTeacher;}
		}
		#endregion Model

        /// <summary>
        /// ToolResuSou_Organism and ToolResuSou_Geography sit outside the Model region but work
        /// like the other doubles.
        /// </summary>
        private double toolResuSou_Organism;
        public double ToolResuSou_Organism
        {
            get { return toolResuSou_Organism; }
            set { toolResuSou_Organism = value; }
        }

        private double toolResuSou_Geography;
        public double ToolResuSou_Geography
        {
            get { return toolResuSou_Geography; }
            set { toolResuSou_Geography = value; }
        }

        /// <summary>
        /// Not derived from the subject properties: with Chinese 90 and Math 85 set,
        /// ToolResuSou_SumResult stays 0 until assigned, and changing a subject later leaves it as
        /// it was.
        /// </summary>
        private double toolResuSou_SumResult;
        public double ToolResuSou_SumResult
        {
            get { return toolResuSou_SumResult; }
            set { toolResuSou_SumResult = value; }
        }

        /// <summary>
        /// Both rankings are ints defaulting to 0, so an unranked row reads as 0; nothing here
        /// checks that a rank is positive or within any class or school size.
        /// </summary>
        private int toolResuSou_ClassRanking;
        public int ToolResuSou_ClassRanking
        {
            get { return toolResuSou_ClassRanking; }
            set { toolResuSou_ClassRanking = value; }
        }

        private int toolResuSou_SchoolRanking;
        public int ToolResuSou_SchoolRanking
        {
            get { return toolResuSou_SchoolRanking; }
            set { toolResuSou_SchoolRanking = value; }
        }

        /// <summary>
        /// ToolResuSou_Former and ToolResuSou_Compare are plain ints with no logic tying them to
        /// other fields; any integer is stored.
        /// </summary>
        private int toolResuSou_Former;
        public int ToolResuSou_Former
        {
            get { return toolResuSou_Former; }
            set { toolResuSou_Former = value; }
        }

        private int toolResuSou_Compare;
        public int ToolResuSou_Compare
        {
            get { return toolResuSou_Compare; }
            set { toolResuSou_Compare = value; }
        }

        /// <summary>
        /// Kept separately from ToolResuSou_ExamId; the class neither relates nor compares the two.
        /// </summary>
        private string toolResuSou_ExamCode_Id;
        public string ToolResuSou_ExamCode_Id
        {
            get { return toolResuSou_ExamCode_Id; }
            set { toolResuSou_ExamCode_Id = value; }
        }
	}
}
