/*
 * HTTP handler that recomputes question counts for the whole courseware-type tree and answers with
 * 1. Starting from each type with CoursewareType_ParentId '0', it descends through the same table.
 * Each type's own GetQuesCount is added to the totals of all its descendants. Every node's total
 * is written both to the record fetched with adoredis.GetType and saved with SetType, and to the
 * CoursewareType_QuestionsCount column.
 */
using System;
using System.Web;
using System.Data;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetData;

namespace GARMEREL.Web.Training.Courseware
{
    public class GetTypeQs : IHttpHandler
    {
        ADOTKS_QuestionspartRedis adoredis = new ADOTKS_QuestionspartRedis();
        ADOTKS_CoursewareType user_idao = new ADOTKS_CoursewareType();
        ADOTKS_CoursewareType adoCourType = new ADOTKS_CoursewareType();
        public void ProcessRequest(HttpContext context)
        {
            // The counts are fully updated before the reply is written; Response.End then stops
            // the request.
            UpdateInitInfo();
            context.Response.Write(1);
            context.Response.End();
        }
        /// <summary>
        /// 更新课程分类试题统计
        /// </summary>
        public void UpdateInitInfo()
        {
            ADOTKS_CoursewareType ADOTKSCoursewareType = new ADOTKS_CoursewareType();
            DataTable dtType = user_idao.GetAllTable();
            if (DataTableHelper.IsExistRows(dtType))
            {
                DataView dvType = new DataView(dtType);
                dvType.RowFilter = "CoursewareType_ParentId = '0'";
                foreach (DataRowView item in dvType)
                {
                    PRINOVIO_CoursewareTypepartRedis model = adoredis.GetType(item["CoursewareType_CtId"] + "");
                    // E.g. root R counts 2, its child C counts 3, and C's child G counts 1. Then G
                    // stores 1, C stores 4 and R stores 6.
                    int count = Convert.ToInt32(adoCourType.GetQuesCount(item["CoursewareType_CtId"].ToString()));
                    UpdateGetTreeNode(item["CoursewareType_CtId"].ToString(), dtType, ref count);
                    model.CoursewareType_QuestionsCount = count;
                    model.CoursewareType_CtId = item["CoursewareType_CtId"] + "";
                    adoredis.SetType(model);
                    ADOTKSCoursewareType.UpdatePRINOVIO_CoursewareTypeByCoursewareType_QuestionsCount(item["CoursewareType_CtId"].ToString(), count, "CoursewareType_QuestionsCount");
                }
            }
        }
        public void UpdateGetTreeNode(string parentID, DataTable dtNode, ref int count)
        {
            ADOTKS_CoursewareType ADOTKSCoursewareType = new ADOTKS_CoursewareType();
            DataView dvNode = new DataView(dtNode);
            // Children are selected by filtering the full type table on the parent id, so the
            // recursion depth follows the tree depth.
            dvNode.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";
            if (dvNode.Count > 0)
            {
                foreach (DataRowView item in dvNode)
                {
                    PRINOVIO_CoursewareTypepartRedis model = adoredis.GetType(item["CoursewareType_CtId"] + "");
                    int count1 = adoCourType.GetQuesCount(item["CoursewareType_CtId"].ToString());
                    UpdateGetTreeNode(item["CoursewareType_CtId"].ToString(), dtNode, ref count1);
                    // count arrives by ref, so each child's subtree total is added into the
                    // parent's running total.
                    count = count + count1;
                    model.CoursewareType_QuestionsCount = count1;
                    model.CoursewareType_CtId = item["CoursewareType_CtId"] + "";
                    adoredis.SetType(model);
                    ADOTKSCoursewareType.UpdatePRINOVIO_CoursewareTypeByCoursewareType_QuestionsCount(item["CoursewareType_CtId"].ToString(), count1, "CoursewareType_QuestionsCount");
                }
            }
        }
        
        public bool IsReusable
        {
            get
            {
                // false makes ASP.NET create a new handler instance for each request rather than
                // reuse this one.
                return false;
            }
        }
    }
}
