/*
 * Builds an HTML table of position training content, with the name, the number of learners and a
 * details link on each row. On first load it fetches the custom-group rows with GetPostPro. Users
 * whose role type is not 1 see only the groups whose CustomGroup_Organize text contains one of
 * their group, role or organization ids, or their user id. Under those groups they also see the
 * position-type descendants, added by GetTableTreeNode. Role type 1 sees every row marked as a
 * position. GetTableTreeNode writes straight into the shared pptable field, so the string it
 * returns is always empty.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARMEREL.Busines.DAL;
using CalroTra.Dal;
using System.Data;

using RM.Common.DotNetCode;
using RM.Common.DotNetUI;
using RM.Common.DotNetConfig;
using GARMEREL.Busines;
using RM.Common.DotNetData;
using RM.Common.DotNetBean;
using CalroTra.Dal;
using CalroTra.Models;
using System.Web.Services;
using System.Web.Script.Serialization;
using RM.Common.DotNetJson;
using System.Data.SqlClient;
using System.Text;

namespace GARMEREL.Web.Training.CustomGroup
{
    public partial class postprogre : GARMEREL.Web.App_Code.PageBase
    {
        /// <summary>
        /// 职位培训内容table
        /// </summary>
        public StringBuilder pptable = new StringBuilder();

        /// <summary>
        /// 自定义人群处理类
        /// </summary>
        private ADOTKS_CustomGroup adoPrinovioType = new ADOTKS_CustomGroup();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                string userid = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString();

                // An empty filter is passed, and the rows are narrowed here in memory.
                DataTable dtCusGro = adoPrinovioType.GetPostPro("");

                pptable.Append(" <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"grid\"><thead><tr>");
                pptable.Append("<td>职位名称</td><td>学习人数（人）</td><td>操作</td>");
                pptable.Append("</tr></thead><tbody>");
                // Count >= 0 holds for any non-null table, so only a null result reaches the else
                // branch.
                if (dtCusGro != null && dtCusGro.Rows.Count >= 0)
                {



                    //管理员登录只能查看本人权限的培训内容 
                    if (RM.Common.DotNetBean.RequestSession.GetSessionUser().RoleType.ToString() != "1")
                    {
                        DataTable dt = new DataTable();
                        // The length before any body rows, used below to tell whether anything was
                        // added.
                        int rowStart = pptable.Length;

                        StringBuilder strSql = new StringBuilder();
                        // Returns one column of ids: the user's groups, roles and organizations
                        // plus the user id itself; union drops duplicates.
                        strSql.Append("select UserGroup_ID from Base_UserInfoUserGroup where user_id =@UserID\r\nunion\r\nselect Roles_ID from Base_UserRole where user_id =@UserID\r\nunion\r\nselect Organization_ID from Base_StaffOrganize where user_id =@UserID\r\nunion select @UserID ");
                        SqlParam[] parm = new SqlParam[] { new SqlParam("@UserID", userid) };
                        DataSet ds = DataFactory.SqlDataBase().GetDataSetBySQL(strSql, parm);
                        if (ds != null&&ds.Tables.Count>0)
                        {
                            dt = ds.Tables[0];

                            foreach (DataRow dr in dt.Rows)
                            {
                                // A group is picked when its CustomGroup_Organize text contains
                                // this id anywhere.
                                DataRow[] drTYPE = dtCusGro.Select(" CustomGroup_Organize like '%" + dr[0].ToString() + "%' ");
                                //分类
                                if (drTYPE != null && drTYPE.Length > 0)
                                {
                                    foreach (DataRow drtype in drTYPE)
                                    {
                                        DataRow ddd = drtype;
                                        // Only position rows are printed here, but
                                        // GetTableTreeNode runs for every matched group, so
                                        // position children of a non-position group are listed
                                        // too.
                                        if (Convert.ToString(ddd["remark1"]) == "职位")
                                        {

                                            pptable.Append("<tr><td>" + HttpUtility.HtmlEncode(Convert.ToString(ddd["cgname"])) + "</td><td>" + ddd["num_bb"] + "</td><td><a href=\"javascript:getppinfo('" + ddd["cgid"] + "')\">查看详细</a></td></tr>");
                                        }
                                        // A group matched through several of the user's ids is
                                        // written once per id, and so are its descendants.
                                        GetTableTreeNode(ddd["cgid"].ToString(), dtCusGro);
                                    }
                                }
                                
                            }
                        }
                        // If no rows were added, a single row with the empty-result text is shown
                        // instead.
                        if (pptable.Length == rowStart)
                        {
                            pptable.Append("<tr><td colspan='3' style='color:red;text-align:center'>" + LanguageHelper.GetKey("Null") + "</td></tr>");
                        }
                        pptable.Append("</tbody></table>");
                    }
                    else
                    {
                        // Role type 1 takes every position row, with no matching by id and no tree
                        // walk.
                        DataRow[] drTYPE = dtCusGro.Select(" remark1='职位' ");
                        //分类
                        if (drTYPE != null && drTYPE.Length > 0)
                        {
                            foreach (DataRow drtype in drTYPE)
                            {
                                DataRow ddd = drtype;
                                pptable.Append("<tr><td>" + HttpUtility.HtmlEncode(Convert.ToString(ddd["cgname"])) + "</td><td>" + ddd["num_bb"] + "</td><td><a href=\"javascript:getppinfo('" + ddd["cgid"] + "')\">查看详细</a></td></tr>");
                                
                            }
                            // This branch and the else below each close the table, so the markup
                            // ends the same way either way.
                            pptable.Append("</tbody></table>");
                        }
                        else
                        {
                            pptable.Append("<tr><td colspan='3' style='color:red;text-align:center'>" + LanguageHelper.GetKey("Null") + "</td></tr></tbody></table>");
                         }
                    }
                }
                else
                {
                    pptable.Append("<tr><td colspan='3' style='color:red;text-align:center'>" + LanguageHelper.GetKey("Null") + "</td></tr></tbody></table>");
                }
            }
        }

        //获取默认树形菜单
        public string GetTableTreeNode(string parentID, DataTable dtMenu)
        {
            StringBuilder sbNode = new StringBuilder();
            System.Data.DataView dvMenu = new DataView(dtMenu);
            // Takes only children that are positions, so a non-position child also stops the walk
            // down its branch.
            dvMenu.RowFilter = " cgfid = '" + parentID + "' and remark1='职位' ";

            int num = 1;
            foreach (System.Data.DataRowView drvMenu in dvMenu)
            {
                //添加分类信息

                 pptable.Append("<tr><td>" + HttpUtility.HtmlEncode(Convert.ToString(drvMenu["cgname"])) + "</td><td>" + drvMenu["num_bb"] + "</td><td><a href=\"javascript:getppinfo('" + drvMenu["cgid"] + "')\">查看详细</a></td></tr>");


                // The recursive result is always empty; the rows are already in pptable.
                sbNode.Append(GetTableTreeNode(drvMenu["cgid"].ToString(), dtMenu));
                num += 1;
            }
           
            return sbNode.ToString();


        }
}
}
