/*
 * Holds one exam code entry with an id, name, spell value and date. It is a serializable class
 * whose expression-bodied properties just read and write private fields.
 */
using System;
using System.Web;
namespace  CalroTra.Models
{
    /// <summary>
    /// PRINOVIO_ToolExamCode 的摘要说明
    /// </summary>
    [Serializable]
    public class PRINOVIO_ToolExamCode
    {
        private string toolExamCode_Id;
        private string toolExamCode_Name;
        private string toolExamCode_Spell;
        /// <summary>
        /// A non-nullable DateTime, so an unset date reads as DateTime.MinValue.
        /// </summary>
        private DateTime toolExamCode_Date;
        public string ToolExamCode_Id { get => toolExamCode_Id; set => toolExamCode_Id = value; }
        public string ToolExamCode_Name { get => toolExamCode_Name; set => toolExamCode_Name = value; }
        public string ToolExamCode_Spell { get => toolExamCode_Spell; set => toolExamCode_Spell = value; }
        public DateTime ToolExamCode_Date { get => toolExamCode_Date; set => toolExamCode_Date = value; }
    }
}
