/*
 * Writes, as JSON text, the user list of the exam plan named by the key query value. Without a
 * Type parameter, the list comes straight from GetUserList. With any Type value, GetUserList also
 * receives a quoted id list built from a data table for the same key.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

using CalroTra.Dal;
using System.Web.Script.Serialization;
using System.Collections;
namespace GARMEREL.Web.Training.ExamPlan
{
    /// <summary>
    /// ExamPlan_UserList 的摘要说明
    /// </summary>
    public class ExamPlan_UserList : IHttpHandler
    {

        /// <summary>
        /// Only the presence of Type matters; its value is never read.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            ADOTKS_ExamPlan adoExamP = new ADOTKS_ExamPlan();

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            IList list;
            // A missing key, or an empty table in the Type branch, leaves the response body empty.
            if (context.Request.QueryString["Type"] == null)
            {
                if (context.Request.QueryString["key"] != null)
                {
                    list = adoExamP.GetUserList(context.Request.QueryString["key"].ToString());
                    context.Response.Write(serializer.Serialize(list));
                }
            }
            else
            {
                GARMEREL.Busines.DAL.OpenUser_Dal udal = new GARMEREL.Busines.DAL.OpenUser_Dal();
                if (context.Request.QueryString["key"] != null)
                {
                    System.Data.DataTable dt = udal.GetZUUSERdatatable(context.Request.QueryString["key"].ToString());
                    StringBuilder sb = new StringBuilder();
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // Joins the first column into a quoted, comma-separated list that ends in
                        // a space: rows u1 and u2 give 'u1','u2' followed by a space.
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            if (i == dt.Rows.Count - 1)
                            {
                                sb.AppendFormat("'{0}' ", dt.Rows[i][0].ToString());
                                break;
                            }
                            sb.AppendFormat("'{0}',", dt.Rows[i][0].ToString());
                        }

                        list = adoExamP.GetUserList(context.Request.QueryString["key"].ToString(), sb.ToString());
                        context.Response.Write(serializer.Serialize(list));
                    }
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
