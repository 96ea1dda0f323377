/*
 * Answers two AJAX actions for courseware types. gettype writes the type tree as HTML option
 * elements, each root followed by its descendants, indented depth-first by GetTreeNode. uptype
 * sets the reference point of every question in a given exam to a given type id and writes the
 * value returned by ExecuteBySql. Other actions write nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetConfig;
using RM.DataBase.DataBase.SqlServer;
using RM.DataBase;
using System.Text;

namespace GARMEREL.Web.Training.TrainingTest
{
    /// <summary>
    /// GETSETExamType 的摘要说明
    /// </summary>
    public class GETSETExamType : IHttpHandler
    {
        /// <summary>
        /// Used only by uptype to run its update statement.
        /// </summary>
        private IDbHelper idb = new SqlServerHelper("");

        private ADOTKS_CoursewareType adotype = new ADOTKS_CoursewareType();

        /// <summary>
        /// Accumulates the option markup for gettype. IsReusable returns false, so ASP.NET does not
        /// reuse this instance and the text does not carry over between requests.
        /// </summary>
        private string html = "";


        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            string action = context.Request["action"];
            if (action == "gettype")
            {
                IList<PRINOVIO_CoursewareType> alllist = adotype.GetAll();
                if (alllist != null && alllist.Count > 0)
                {
                    foreach (var item in alllist.Where(p => p.CoursewareType_ParentId == "0").ToList())
                    {
                        // Every option, roots and children alike, carries selected="selected".
                        this.html = this.html + "<option value=\"" + item.CoursewareType_CtId + "\" selected=\"selected\">" + item.CoursewareType_CtName + "</option>";
                        html += GetTreeNode(item.CoursewareType_CtId, alllist, " - ");
                    }
                }
                context.Response.Write(html);
                context.Response.End();
            }
            else if (action == "uptype")
            {
                string typeid = context.Request["typeid"];
                string examid = context.Request["examid"];
                if (!string.IsNullOrEmpty(typeid) && !string.IsNullOrEmpty(examid))
                {
                    StringBuilder strBuilder = new StringBuilder();
                    // Both ids have their single quotes doubled before being placed into the SQL
                    // literals. The subquery picks question ids from the prinovio_examdetail rows
                    // for the exam.
                    strBuilder.Append(@"update prinovio_questions set Questions_ReferencePoint='" + typeid.Replace("'", "''") + "' where questions_id in (select examdetail_questionsid from prinovio_examdetail where examdetail_examinationid='" + examid.Replace("'", "''") + "')");
                    context.Response.Write(idb.ExecuteBySql(strBuilder));
                }
                else
                {
                    // "-2" tells the caller that typeid or examid was missing or empty.
                    context.Response.Write("-2");
                }
                context.Response.End();
            }
        }

        /// <summary>
        /// 获取树状结构
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="list"></param>
        /// <returns></returns>

        public string GetTreeNode(string parentID, IList<PRINOVIO_CoursewareType> list, string abc)
        {

            string strTree = "";

            foreach (var item in list.Where(p => p.CoursewareType_ParentId == parentID).ToList())
            {
                // A type whose id equals its own parent id is skipped, which keeps it from
                // recursing into itself. Each option is followed by the markup of its subtree,
                // indented by one more " - " per level.
                if (parentID != item.CoursewareType_CtId)
                {
                    var str =
                        GetTreeNode(item.CoursewareType_CtId, list, abc + " - ");
                    strTree += "<option value=\"" + item.CoursewareType_CtId + "\" selected=\"selected\">" + abc + item.CoursewareType_CtName + "</option>" + str;
                }

            }
            return strTree;
        }


        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
