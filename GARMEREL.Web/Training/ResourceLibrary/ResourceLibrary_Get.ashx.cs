/*
 * Returns resource library records as JSON, dispatched by the action request value. Only
 * GetAllByResource_TypeID is handled, and any other action writes nothing. That method builds a
 * SQL filter fragment from the CodeType and TypeKey values and passes it to the library's GetAll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using CalroTra.Dal;


namespace GARMEREL.Web.Training.ResourceLibrary
{
    /// <summary>
    /// ResourceLibrary_Get 的摘要说明
    /// </summary>
    public class ResourceLibrary_Get : IHttpHandler
    {
        ADOTKS_ResourceLibrary adoLib = new ADOTKS_ResourceLibrary();
        JavaScriptSerializer jss = new JavaScriptSerializer();

        public void ProcessRequest(HttpContext context)
        {
            string action = context.Request["action"];
            switch (action)
            {
                case "GetAllByResource_TypeID":
                    GetAllByResource_TypeID(context);
                    break;
                default:
                    break;
            }
        }

        public void GetAllByResource_TypeID(HttpContext context)
        {
            string TypeKey = context.Request["TypeKey"];
            string sql = "";
            string ResourceCode = context.Request["CodeType"];
            int codeValue;
            // A missing or non-numeric CodeType parses to 0, so the filter always compares
            // Resource_Code with an integer.
            int.TryParse(ResourceCode, out codeValue);
            ResourceCode = codeValue.ToString();
            List<CalroTra.Models.PRINOVIO_ResourceLibrary> list = new List<CalroTra.Models.PRINOVIO_ResourceLibrary>();
            if (!string.IsNullOrEmpty(TypeKey))
            {
                // TypeKey is a pipe-separated list. For example, A|B with CodeType 3 becomes and
                // Resource_Code=3 and Resource_TypeID in('A','B') order by Resource_Date.
                string[] strs = TypeKey.Split('|');

                for (int i = 0; i < strs.Count(); i++)
                {
                    if (i + 1 == strs.Count())
                    {
                        // Single quotes are doubled so each value stays within one SQL string
                        // literal; the last value gets no trailing comma.
                        sql += "'" + strs[i].Replace("'", "''") + "'";
                    }
                    else
                    {
                        sql += "'" + strs[i].Replace("'", "''") + "',";
                    }
                }
                sql = " and Resource_Code="+ResourceCode+" and Resource_TypeID in(" + sql + ")";
            }
            else
            {
                sql = " and Resource_Code="+ResourceCode ;
            }
            sql += " order by Resource_Date";
            list = adoLib.GetAll(sql).ToList();
            context.Response.Write(jss.Serialize(list));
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
