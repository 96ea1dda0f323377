/*
 * Plain data object for one exam paper entry: the paper id, name and type name, plus a custom exam
 * id and name. All values are strings held in private fields behind read-write properties, and the
 * constructor leaves them null.
 */
using GARMEREL.Busines;
using RM.Common.DotNetCode;
using System.Web;
using System.Web.Services;
using CalroTra.Dal;
using RM.Common.DotNetConfig;
namespace GARMEREL.Web.WebService.APP
{
    /// <summary>
    /// Exam 的摘要说明
    /// </summary>
    public class Examin
    {
        private string examination_EpId;

        public string Examination_EpId
        {
            get { return examination_EpId; }
            set { examination_EpId = value; }
        }

        private string examination_Name;

        public string Examination_Name
        {
            get { return examination_Name; }
            set { examination_Name = value; }
        }

        private string customExam_ID;
        public string CustomExam_ID
        {
            get { return customExam_ID; }
            set { customExam_ID = value; }
        }
        private string customName;
        public string CustomName
        {
            get { return customName; }
            set { customName = value; }
        }
        private string examination_TypeName;
        public string Examination_TypeName
        {
            get { return examination_TypeName; }
            set { examination_TypeName = value; }
        }
        public Examin()
        {


        }
    }
}
