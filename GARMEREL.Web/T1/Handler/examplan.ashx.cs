/*
 * Returns one page of exam papers as JSON {rows, total} for the signed-in user. A WHERE fragment
 * is built in three stages: a fixed exclusion, then an optional filter picked by type and examid,
 * then a restriction to course types whose names are derived from the user's personnel record. The
 * optional filter is a course-type subtree, a custom exam list, a creation-date window or a name
 * search. The fragment, the paging values and the orderfile column go to
 * ADOTKS_ExaminationPaper.GetAll, which also fills the total count. GetTableTreeNode supplies
 * descendant ids for the course-type filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Text;
using System.Web.SessionState;
using System.Web.Script.Serialization;
using GARMEREL.Busines;

using T1Dal;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;

namespace GARMEREL.Web.T1.Handler
{
    /// <summary>
    /// 考试记录所有在线考试截取接口例如:/T1/Handler/examplan.ashx?type=3&examid=all&PageIndex=1&PageSize=5
    /// </summary>
    public class examplan : IHttpHandler ,IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            //构建Json实例
            JavaScriptSerializer jsonJs = new JavaScriptSerializer();
            //总记录数
            int recordcount = 0;
            // Every query starts by excluding papers whose type name is 问卷 and one fixed exam type
            // id; each later filter is appended with a leading " and".
            string sqlwhere = " and Examination_TypeName<>'问卷' and Examination_ExamTypeId<>'72f6cd82-430c-493b-baf2-b3fab2ab4d62'";
            // 排序
            string orderby = "desc";
            string sqlwhereOut = context.Request["sqlwhere"];
            // 当前页 
            int pageIndex = context.Request["PageIndex"] == null ? 1 : Convert.ToInt32(context.Request["PageIndex"]);
            //页面大小
            int pageSize = context.Request["PageSize"] == null ? 1 : Convert.ToInt32(context.Request["PageSize"]);
            // orderfile names the sort column handed to GetAll together with the fixed desc
            // direction.
            string orderByFile = context.Request["orderfile"];

            string type = context.Request["type"];// 类型 1全部课程类别 2全部自建类别 3全部时间 4关键词模糊查询 
            string examid = context.Request["examid"];//id

            if (type != null && type != "")
            {
                if (type == "1")
                 
                {
                    // For type 1 the filter covers the chosen course type and all its descendants;
                    // examid "all" leaves this filter out.
                    if (examid != "all")
                    {
                        //课程类别
                        StringBuilder str = new StringBuilder();
                        DataTable ex = new ADOTKS_CoursewareType().GetAllTable();
                        DataView dv = new DataView(ex);
                        dv.RowFilter = " CoursewareType_CtId='" + (examid ?? "").Replace("'", "''") + "'";
                        // When the id exists, the IN list holds it followed by its descendants,
                        // for example "'A','B','C'" for A with child B and grandchild C. An
                        // unknown id yields "''", which keeps the IN clause valid but matches only
                        // an empty type value.
                        if (dv != null && dv.Count > 0)
                        {
                            foreach (DataRowView dr in dv)
                            {
                                str.Append("'" + dr["CoursewareType_CtId"].ToString() + "'");
                                str.Append(GetTableTreeNode(dr["CoursewareType_CtId"].ToString(), ex));
                            }
                        }
                        else
                        {
                            str.Append("''");
                        }
                        sqlwhere += " and Examination_ExamType in (" + str.ToString() + ")";
                    }
                }
                else if (type == "2")
                {
                    if (examid != "all")
                    {
                        //自建类别
                        string examids = "";
                        StringBuilder slq = new StringBuilder("SELECT * FROM PRINOVIO_Exam_Custom where customExam_Id='" + (examid ?? "").Replace("'", "''") + "' ");
                        DataTable dtex = DataFactory.SqlDataBase().GetDataTableBySQL(slq);
                        if (dtex != null && dtex.Rows.Count > 0)
                        {
                            foreach (DataRow dr in dtex.Rows)
                            {
                                examids += "'" + dr["Examination_EpId"].ToString() + "',";
                            }
                            // The trailing comma from the loop is trimmed; a custom exam with no
                            // rows gives "''" instead.
                            examids = examids.Substring(0, examids.Length - 1);
                        }
                        else
                        {
                            examids = "''";
                        }
                        sqlwhere += " and  Examination_EpId in (" + examids + ")";
                    }
                }
                else if (type == "3")
                {
                    //根据天数截取
                    if (examid != "all")
                    {
                        // datediff counts boundaries crossed: 1 means within 24 hours, 2 means
                        // today and the three previous days, 3 means today and the seven previous
                        // days, and 4 means this or the previous calendar month. Any other examid
                        // adds no date filter.
                        if (examid == "1")
                        {
                            //一天内
                            sqlwhere += " and datediff(hour, examination_createdate,getdate())<=24";
                        }
                        else if (examid == "2")
                        {
                            //三天内
                            sqlwhere += " and datediff(day, examination_createdate,getdate())<=3";
                        }
                        else if (examid == "3")
                        {
                            //一周内
                            sqlwhere += " and datediff(day, examination_createdate,getdate())<=7";
                        }
                        else if (examid == "4")
                        {
                            //一个月内
                            sqlwhere += " and datediff(month, examination_createdate,getdate())<=1";
                        }
                    }
                }
                else if (type == "4")
                {
                    // Type 4 matches examid anywhere in the paper name after URL-decoding; a
                    // missing examid gives null from UrlDecode, so the pattern becomes '%%'.
                    sqlwhere += " and Examination_Name like '%" + (HttpUtility.UrlDecode(examid) ?? "").Replace("'", "''") + "%' "; //模糊查询
                }
            }
            //用户信息从人事表。然后从人事表那学员级别然后查询管理员那的科目分类
            DataTable dtInfo = studentInfo.GetStuInfo(RequestSession.GetSessionUser().UserId.ToString());
           if (dtInfo != null && dtInfo.Rows.Count > 0)
            {
                string perlevel = "";
                foreach (DataRow item in dtInfo.Rows)
                {
                    // Each personnel row yields two course-type names of the form a-b-c. Both
                    // start with per_feptletelanleee; one continues with per_recordcode and
                    // self_c1, the other with self_c4 and per_phone. This is the same hyphenated
                    // shape OpenDataSynchronous gives child course types. The ids of types
                    // carrying either name are collected.
                    var ctType = new ADOTKS_CoursewareType().GetAll(3, " and CoursewareType_CtName in('" + (item["per_feptletelanleee"] + "-" + item["per_recordcode"] + "-" + item["self_c1"]).Replace("'", "''") + "','" + (item["per_feptletelanleee"] + "-" + item["self_c4"] + "-" + item["per_phone"]).Replace("'", "''") + "')") as IList<PRINOVIO_CoursewareType>;
                    if (ctType != null && ctType.Count > 0)
                    {
                        foreach (PRINOVIO_CoursewareType item2 in ctType)
                        {
                            if (perlevel == "")
                            {
                                perlevel = perlevel + "'" + item2.CoursewareType_CtId + "'";
                            }
                            else
                            {
                                perlevel = perlevel + ",'" + item2.CoursewareType_CtId + "'";
                            }
                        }
                    }
                }
                // When no matching course type is found, the user restriction is skipped, so the
                // page is not limited by the personnel record.
                if (perlevel != "")
                {
                    sqlwhere += " and examination_examtype in (" + perlevel + ") ";
                }
            }
            // PageIndex and PageSize default to 1 when absent, so a bare request yields the first
            // single row, and non-numeric values throw in Convert.ToInt32. GetAll fills
            // recordcount by reference for the total.
            IList<PRINOVIO_ExaminationPaper> list = adoExam.GetAll(sqlwhere, pageSize, pageIndex, orderByFile, orderby, ref recordcount) as IList<PRINOVIO_ExaminationPaper>;

            if (list != null)
            {
                // Both branches serialize the same shape; a null list is sent as rows null, with
                // whatever total GetAll left in recordcount.
                var data = new { rows = list, total = recordcount };
                context.Response.Write(jsonJs.Serialize(data));
            }
            else {
                var data = new { rows = list, total = recordcount };
                context.Response.Write(jsonJs.Serialize(data));
            }
        }

        /// <summary>
        /// 递归查找子级
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="dtMenu"></param>
        /// <returns></returns>
        public string GetTableTreeNode(string parentID, DataTable dtMenu)
        {
            // Walks the course-type table depth-first from parentID. Each child id is appended
            // with a leading comma and followed at once by its own descendants, so A with children
            // B and C, where B has child D, gives ",'B','D','C'". The parent links must form a
            // tree, because a cycle would recurse without end.
            StringBuilder strMenu = new StringBuilder();
            DataView dv = new DataView(dtMenu);
            dv.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";
            string sortcode;
            foreach (DataRowView drv in dv)
            {
                sortcode = string.IsNullOrEmpty(drv["CoursewareType_SortCode"].ToString()) ? "0" : drv["CoursewareType_SortCode"].ToString();
                strMenu.Append(",'" + drv["CoursewareType_CtId"].ToString() + "'");
                strMenu.Append(GetTableTreeNode(drv["CoursewareType_CtId"].ToString(), dtMenu));
            }

            return strMenu.ToString();
        }
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Created with each handler instance; IsReusable is false, so every request gets a fresh
        /// instance and reader.
        /// </summary>
        private ADOTKS_ExaminationPaper adoExam = new ADOTKS_ExaminationPaper();
    }
}
