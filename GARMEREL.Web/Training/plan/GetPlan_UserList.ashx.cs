/*
 * Returns the people assigned to the training plan named by the key query value. Without a Type
 * parameter it serialises the SiteUser list from GetUserList to JSON. With any Type value it reads
 * the plan's group names through GetOpenUserZu and returns the matching open users as JSON named
 * openuser. A missing key, or a plan with no groups, yields -1. When Type is present and key is
 * missing, nothing is written.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using RM.Common.DotNetJson;
using CalroTra.Dal;
using CalroTra.Models;
using System.Data;
using GARMEREL.Busines.DAL;

namespace GARMEREL.Web.Training.plan
{
    /// <summary>
    /// 获取指定计划的学员list
    /// </summary>
    public class GetPlan_UserList : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            ADOTKS_TrainingPlan dal = new ADOTKS_TrainingPlan();
            context.Response.ContentType = "text/plain";
            if (context.Request.QueryString["Type"] == null)
            {
                if (context.Request.QueryString["key"] != null)
                {
                    IList _SiteUser = dal.GetUserList(context.Request.QueryString["key"].ToString());
                    context.Response.Write(JsonHelper.IListToJson<SiteUser>(_SiteUser));
                }
                else context.Response.Write("-1");
            }
            else
            {                
                OpenUser_Dal Open_dal = new OpenUser_Dal();
                if (context.Request.QueryString["key"] != null)
                {
                    DataTable dt = dal.GetOpenUserZu(context.Request.QueryString["key"].ToString());
                    string stringZu = "";
                    if (dt.Rows.Count > 0)
                    {
                        // Builds an IN clause from the group names with single quotes doubled. For
                        // example, groups A and O'B give " and 分组 in ('A','O''B')".
                        stringZu = " and 分组 in (";
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            stringZu = stringZu + "'" + dt.Rows[i][0].ToString().Replace("'", "''")+"',";
                        }
                        // Drops the trailing comma left by the loop; the closing parenthesis is
                        // appended when the clause is passed on.
                        stringZu = stringZu.Substring(0, stringZu.Length - 1);
                        DataTable dt_User=Open_dal.GetZUUSERdatatable(stringZu + ")");
                        context.Response.Write(JsonHelper.DataTableToJson(dt_User,"openuser"));                       
                    }
                    else context.Response.Write("-1");                
                }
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
