/*
 * Returns JSON lists of registration choices picked by the "action" parameter: "org" lists
 * organisations and "grope" lists user groups, each keeping only rows whose ParentId is '0'. Each
 * item is a RegisterTo pair with an id in Obj1 and a name in Obj2, wrapped together with status 1.
 * When the source table has no rows, the reply is status 0 with an empty string for rows. The
 * "role" action, unknown actions and a missing action all write an empty body.
 */
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;

using CalroTra.Dal;
using GARMEREL.Busines.IDAO;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetData;


namespace GARMEREL.Web.RMBase.SysUser
{
    /// <summary>
    /// GetRegister 的摘要说明
    /// </summary>
    public class GetRegisterTo : IHttpHandler
    {
        /// <summary>
        /// 用户管理类库访问接口
        /// </summary>
        readonly RM_UserInfo_IDAO user_idao = new RM_UserInfo_Dal();
        
        /// <summary>
        /// 系统管理类库访问接口
        /// </summary>
        readonly RM_System_IDAO systemidao = new RM_System_Dal();

        /// <summary>
        /// One serializer per handler instance, shared by both list methods; instances are not
        /// reused, because IsReusable returns false.
        /// </summary>
        readonly System.Web.Script.Serialization.JavaScriptSerializer jss = new System.Web.Script.Serialization.JavaScriptSerializer();

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            string strJson = "";
            if (!string.IsNullOrEmpty(context.Request["action"]))
            {
                string action = context.Request["action"];
                switch (action)
                {
                    case "org"://组织机构
                        strJson = InitInfoOrg();
                        break;
                    case "role":
                        break;
                    case "grope":
                        strJson = InitUserGroup();
                        break;
                    default:
                        break;
                }
            }
            context.Response.Write(strJson);
        }

        /// <summary>
        /// 初始化组织机构树
        /// </summary>
        public string InitInfoOrg()
        {
            DataTable dt = user_idao.GetOrganizeList();
            if (RM.Common.DotNetData.DataTableHelper.IsExistRows(dt))
            {
                DataView dv = new DataView(dt);
                // Only top-level organisations are kept, and child rows are dropped rather than
                // nested. For rows (1, parent '0') and (2, parent '1'), only row 1 is returned.
                dv.RowFilter = "ParentId = '0'";
                List<RegisterTo> li = new List<RegisterTo>();
                RegisterTo rt;
                foreach (DataRowView drv in dv)
                {
                    rt = new RegisterTo();
                    rt.Obj1 = drv["Organization_ID"].ToString();
                    rt.Obj2 = drv["Organization_Name"].ToString();
                    li.Add(rt);
                }
                var rtj = new
                {
                    rows = li,
                    status = 1
                };
                // Serializes to the shape {"rows":[{"Obj1":"id","Obj2":"name"}],"status":1}. rows
                // can still be an empty array when the table has rows but none of them has
                // ParentId '0'.
                return jss.Serialize(rtj);
            }
            else
            {
                // Here rows is a string rather than an array, so a client has to handle both
                // shapes.
                var rtj = new
                {
                    rows = "",
                    status = 0
                };
                return jss.Serialize(rtj);
            }

        }

        /// <summary>
        /// 初始化角色树
        /// </summary>
        public void InitInfoRole()
        {
            //包含角色类型权限的视图
            DataTable dt = systemidao.InitRoleList();
            if (RM.Common.DotNetData.DataTableHelper.IsExistRows(dt))
            {
                DataView dv = new DataView(dt);
                dv.RowFilter = "ParentId = '0'";
                foreach (DataRowView drv in dv)
                {
                }
            }
        }

        /// <summary>
        /// Works the same way as InitInfoOrg, but reads UserGroup_ID and UserGroup_Name from the
        /// user group table.
        /// </summary>
        public string InitUserGroup()
        {
            DataTable dt = user_idao.InitUserGroupList();
            if (RM.Common.DotNetData.DataTableHelper.IsExistRows(dt))
            {
                DataView dv = new DataView(dt);
                dv.RowFilter = "ParentId = '0'";
                List<RegisterTo> li = new List<RegisterTo>();
                RegisterTo rt;
                foreach (DataRowView drv in dv)
                {
                    rt = new RegisterTo();
                    rt.Obj1 = drv["UserGroup_ID"].ToString();
                    rt.Obj2 = drv["UserGroup_Name"].ToString();
                    li.Add(rt);
                }
                var rtj = new
                {
                    rows = li,
                    status = 1
                };
                return jss.Serialize(rtj);
            }
            else
            {
                var rtj = new
                {
                    rows = "",
                    status = 0
                };
                return jss.Serialize(rtj);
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
    /// <summary>
    /// A pair of strings serialized under the property names Obj1 and Obj2; the list methods fill
    /// them with an id and a name.
    /// </summary>
    public class RegisterTo
    {
        private string obj1;
        private string obj2;

        public string Obj1
        {
            get { return obj1; }
            set { obj1 = value; }
        }
        public string Obj2
        {
            get { return obj2; }
            set { obj2 = value; }
        }
    }

}
