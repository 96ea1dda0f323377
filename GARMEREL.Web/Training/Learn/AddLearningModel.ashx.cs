/*
 * Saves a learning model from the Name, ID and Data request values into the PRINOVIO_LearningModel
 * table through a single add-or-edit call. It writes True on success and "0" on failure.
 */
using System.Web;

using RM.Common.DotNetCode;
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using System.Collections;

namespace GARMEREL.Web.Training.Learn
{
    /// <summary>
    /// AddLearningModel 的摘要说明
    /// </summary>
    public class AddLearningModel : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            string name = context.Request["Name"];
            string id = context.Request["ID"];
            string data = context.Request["Data"];
            Hashtable ht = new Hashtable();
            // A missing or empty ID gets a new Guid in the row data, while the original id value,
            // possibly empty, is passed separately as the key argument.
            if (id != null && id != "")
            {
                ht["Learning_ID"] = id;
            }
            else
            {
                ht["Learning_ID"] = CommonHelper.GetGuid;
            }
            ht["Learning_Name"] = name;
            ht["Learning_DataJson"] = data;
            ht["deletemark"] = 1;
            if (DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_LearningModel", "Learning_ID", id, ht))
            {
                context.Response.Write(true);
            }
            else
            {
                context.Response.Write("0");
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
