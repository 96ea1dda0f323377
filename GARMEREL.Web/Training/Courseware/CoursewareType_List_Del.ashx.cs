/*
 * Deletes a courseware type together with every type below it. The ctid field collects a quoted,
 * comma-separated id list. It starts with the requested key, then adds each direct child and,
 * through the recursive GetTableTreeNode, every deeper descendant. The whole list goes to DeleteCt
 * in one call. A positive result removes the cached table entry, and the count is written back as
 * the response body.
 */
using System;
using System.Collections.Generic;
using System.Web;

using System.Web.SessionState;
using CalroTra.Dal;
using System.Data;
using RM.Common.DotNetRedis;
using System.Text;
namespace GARMEREL.Web.Training.Courseware
{
    /// <summary>
    /// CoursewareType_List_Del 的摘要说明
    /// </summary>
    public class CoursewareType_List_Del : IHttpHandler
    {
        /// <summary>
        /// 由redis操作对象
        /// </summary>
        private HashOperator adoredis = new RM.Common.DotNetRedis.HashOperator();

        /// <summary>
        /// Shared by ProcessRequest and the recursion; ProcessRequest overwrites it before the walk
        /// starts.
        /// </summary>
        private string ctid = "";
        public void ProcessRequest(HttpContext context)
        {
            //获取页面传递过来的key
            string key = context.Request["key"];
            // Single quotes are doubled so the key can sit inside the quoted list and the row
            // filter; a missing key becomes empty.
            string safeKey = (key ?? "").Replace("'", "''");
            ADOTKS_CoursewareType Dal = new ADOTKS_CoursewareType();
            // With key abc and one child x, the list grows from 'abc' to 'abc','x'.
            ctid = "'"+safeKey + "'";

            DataTable dtMenu = Dal.GetAllTable();
            System.Data.DataView dvMenu = new DataView(dtMenu);
            dvMenu.RowFilter = " CoursewareType_ParentId = '" + safeKey + "'";
            foreach (System.Data.DataRowView drvMenu in dvMenu)
            {
                this.ctid += ",'" + drvMenu["CoursewareType_CtId"] + "'";
                GetTableTreeNode(drvMenu["CoursewareType_CtId"].ToString(), dtMenu);
            }

            // A single call removes every id gathered, and its return value drives both the cache
            // step and the response.
            int del = Dal.DeleteCt(this.ctid);

            //正确删除然后删除redis对应的缓存
            if (del > 0)
            {
                // Runs only when rows were removed; a result of zero leaves the cached entry in
                // place.
                adoredis.Remove("ADOTKS_CoursewareTypeGetAllTable");
            }
            // The body is just the count, so 0 tells the caller nothing was removed.
            context.Response.Write(del);
            context.Response.End();
        }


        /// <summary>
        /// Appends each child of parentID to ctid and then walks that child's own children, depth
        /// first.
        /// </summary>
        public void GetTableTreeNode(string parentID, DataTable dtMenu)
        {
            StringBuilder sbNode = new StringBuilder();
            System.Data.DataView dvMenu = new DataView(dtMenu);
            dvMenu.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";

            int num = 1;
            foreach (System.Data.DataRowView drvMenu in dvMenu)
            {

                this.ctid += ",'" + drvMenu["CoursewareType_CtId"] + "'";
                GetTableTreeNode(drvMenu["CoursewareType_CtId"].ToString(), dtMenu);

            }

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
