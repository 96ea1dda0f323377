/*
 * Builds a nested <ul>/<li> tree of organisations into strHtml from the table returned by
 * GetOrganizeList. A fixed first item carries a hidden "null" value. The roots are rows with
 * ParentId '0', or, for role types 2 and 4, the organisations returned by GetUserOrg. GetTreeNode
 * expands each root recursively, and every node holds its Organization_ID in a hidden span. The
 * first load also clears Session["U_Organization_ID"].
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.IDAO;
using RM.Common.DotNetBean;
using RM.Common.DotNetData;
using RM.Common.DotNetConfig;

using RM.Common.DotNetUI;
using CalroTra.Dal;

namespace GARMEREL.Web.Training.UserStudents
{
    /// <summary>
    /// 员工个人左边树形菜单
    /// </summary>
    public partial class UserStudent_Left :  GARMEREL.Web.App_Code.PageBase
    {
        /// <summary>
        /// Filled only on a first load; postbacks leave it empty.
        /// </summary>
        public StringBuilder strHtml = new StringBuilder();
        RM_UserInfo_IDAO user_idao = new RM_UserInfo_Dal();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                //创建子节点
                InitInfo();
                //检查加载页面是否有组织ID
                if (Session["U_Organization_ID"] != null)
                {
                    //清除组织ID
                    Session["U_Organization_ID"] = null;
                }
            }
        }
        /// <summary>
        /// 页面树结构
        /// </summary>
        public void InitInfo()
        {
            DataTable dt = user_idao.GetOrganizeList();

            //初始化
            strHtml.Append("<li><div>" + LanguageHelper.GetKey("ExamPaper_zsd","") + "</div><span style='display:none'>null</span></li>");

            if (DataTableHelper.IsExistRows(dt))
            {
                // The default roots are the top-level organisations; the role branches below
                // replace this filter.
                DataView dv = new DataView(dt); dv.RowFilter = "ParentId = '0'";

                //根据当前用户的角色类型来过滤组织树
                if (RequestSession.GetSessionUser() != null)//这个页面允许匿名访问
                {
                    if (RequestSession.GetSessionUser().RoleType.ToString() == "2")
                    {
                      string orgStr =  new Mall_DAL().GetUserOrg(RequestSession.GetSessionUser().UserId.ToString());
                      // The appended '' ends the IN list, so an empty orgStr gives IN ('') and
                      // matches nothing, while quoted IDs each followed by a comma, such as
                      // "'5','7',", give IN ('5','7','').
                      dv.RowFilter = "Organization_ID in ("+ orgStr + "'')";
                    }else if (RequestSession.GetSessionUser().RoleType.ToString() == "4")
                    {
                        string orgStr = new Mall_DAL().GetUserOrg(RequestSession.GetSessionUser().UserId.ToString());
                        dv.RowFilter = "Organization_ID in (" + orgStr + "'')";
                    }
                }


                foreach (DataRowView dr in dv)
                {
                    strHtml.Append("<li>");
                    // The name is HTML-encoded, but the ID in the hidden span is written as is.
                    strHtml.Append("<div>" + System.Web.HttpUtility.HtmlEncode(dr["Organization_Name"].ToString()));

                    strHtml.Append("<span style='display:none'>" + dr["Organization_ID"].ToString() + "</span></div>");
                    // Children are looked up in the full table, so a root chosen by role still
                    // shows its whole subtree.
                    strHtml.Append(GetTreeNode(dr["Organization_ID"].ToString(), dt));
                    strHtml.Append("</li>");
                }
            }
            else//是否存在数据
            {
                strHtml.Append("<li>");
                strHtml.Append("<div><span style='color:red;'>" + LanguageHelper.GetKey("Nodata","") + "</span></div>");
                strHtml.Append("</li>");
            }
        }
        /// <summary>
        /// 循环取组织树数据
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="dtNode"></param>
        public string GetTreeNode(string parentID, System.Data.DataTable dtNode)
        {
            StringBuilder str = new StringBuilder();
            DataView dv = new DataView(dtNode);
            // Returns an empty string when a node has no children, so leaves get no empty <ul>;
            // e.g. A (ParentId 0) with child B yields A's <li> holding <ul><li>B</li></ul>. The
            // recursion expects ParentId links to form a tree, with no cycles.
            dv.RowFilter = "ParentId = '" + parentID + "'";
            if (dv.Count > 0)
            {
                str.Append("<ul>");
                foreach (DataRowView dr in dv)
                {
                    str.Append("<li>");
                    str.Append("<div>" + System.Web.HttpUtility.HtmlEncode(dr["Organization_Name"].ToString()));
                    str.Append("<span style='display:none'>" + dr["Organization_ID"].ToString() + "</span></div>");
                    str.Append(GetTreeNode(dr["Organization_ID"].ToString(), dtNode));
                    str.Append("</li>");
                }
                str.Append("</ul>");
            }
            return str.ToString();
        }

    }
}
