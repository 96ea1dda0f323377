/*
 * Data object for one courseware type node in a tree. It holds the type's name, id and question
 * count, and its child nodes in Chapter, which may be null or nested to any depth.
 */
using GARMEREL.Busines;
using RM.Common.DotNetCode;
using System.Collections.Generic;
using System.Web;
using System.Web.Services;
using CalroTra.Dal;

namespace GARMEREL.Web.WebService.APP
{
    /// <summary>
    /// ChapterPlanChap 的摘要说明
    /// </summary>
    public class ChapterPlanChap
    {
        private string coursewareType_CtName;

        public string CoursewareType_CtName
        {
            get
            {
                return coursewareType_CtName;
            }

            set
            {
                coursewareType_CtName = value;
            }
        }
        private string coursewareType_CtId;

        public string CoursewareType_CtId
        {
            get
            {
                return coursewareType_CtId;
            }

            set
            {
                coursewareType_CtId = value;
            }
        }
        private int qcount;//包含的题库数量

        public int Qcount
        {
            get
            {
                return qcount;
            }

            set
            {
                qcount = value;
            }
        }

        /// <summary>
        /// Each child has the same type, so the tree is walked recursively. Nothing in this class
        /// fills the list.
        /// </summary>
        private List<ChapterPlanChap> chapter;
        public List<ChapterPlanChap> Chapter
        {
            get { return chapter; }
            set { chapter = value; }
        }


    }
}
