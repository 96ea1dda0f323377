/*
 * Admin page for the front-end menu. On the first load it reads the navigation-bar background and
 * font colours from markers in /Themes/Styles/color.css into ColID and FonID. It then renders the
 * menu as nested HTML table rows into two builders: top-level menus whose Menu_Type is not 1 into
 * TableTree_Menu, and those of type 1 into TableTree_StuMenu. GetTableTreeNode adds each subtree
 * recursively with the same type filter. Save_Click rewrites the colour values in color.css or
 * resets them to the defaults stored in the same file.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using RM.Common.DotNetConfig;
using System.Data;
using RM.Common.DotNetUI;
using System.Text;
using GARMEREL.Web.App_Code;
using GARMEREL.Busines;
using RM.Common.DotNetData;
using RM.Common.DotNetJson;
using GARMEREL.Web.UserControl;
namespace GARMEREL.Web.RMBase.SysFrontMenu
{
    public partial class FrontMenu_List : PageBase
    {
        /// <summary>
        ///    菜单数据
        /// </summary>
        public StringBuilder TableTree_Menu = new StringBuilder();
        /// <summary>
        /// Receives the rows for the type-1 menu tree; TableTree_Menu receives all the others.
        /// </summary>
        public StringBuilder TableTree_StuMenu = new StringBuilder();        
        #region 数据库访问对象


        /// <summary>
        /// Supplies the full menu table that both trees are filtered from.
        /// </summary>
        private ADOBase_FrontMenu BfmDal = new ADOBase_FrontMenu();
        #endregion

        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string csstring ="";
                string cssPath = Server.MapPath("/Themes/Styles/color.css");
                csstring = RM.Common.DotNetFile.DirFileHelper.GetText(cssPath).ToString();
                ColID.Value = csstring.Substring(csstring.IndexOf("/*LASRONE")+9,7);//栏目栏背景
                FonID.Value = csstring.Substring(csstring.IndexOf("/*LASRFONT") + 10, 7);//栏目栏字体
                GetMenuTreeTable();
            }
        }
        /// <summary>
        ///    左侧菜单
        /// </summary>
        /// <returns></returns>
        public void GetMenuTreeTable()
        {
            DataTable dt= BfmDal.GetMenuList();
            DataView dv = new DataView(dt);
            // Top-level menus have ParentId '0'. This first pass takes those whose Menu_Type is
            // not 1.
            dv.RowFilter = " ParentId = '0' and Menu_Type <>1";
            // Appended to the child filter, so every level of this tree also leaves out type-1
            // menus.
            string dtwhere = "and Menu_type <> 1 ";
            int i= 0;
            foreach (DataRowView dr in dv)
            {
                // Top-level rows get ids node-0, node-1 and so on, and their children build their
                // ids from these.
                string tableid = "node-" + i;
                TableTree_Menu.Append("<tr id='" + tableid + "'>");
                string menuid=dr["Menu_Id"].ToString();
                TableTree_Menu.Append("<td style='width: 230px;padding-left:20px;'><span class=\"folder\">" + HttpUtility.HtmlEncode(dr["Menu_Name"].ToString()) + "</span></td>");
                if (!string.IsNullOrEmpty(dr["Menu_Img"].ToString()))
                    TableTree_Menu.Append("<td style='width: 30px;text-align:center;' class='imgtree'><img src='/Themes/images/32/" + HttpUtility.HtmlEncode(dr["Menu_Img"].ToString()) + "' style='width:16px; height:16px;vertical-align: middle;' alt=''/></td>");
                else
                    TableTree_Menu.Append("<td style='width: 30px;text-align:center;' class='imgtree'><img src='/Themes/images/32/5005_flag.png' style='width:16px; height:16px;vertical-align: middle;' alt=''/></td>");
                // An IsShow of "0" shows sex_man.png and passes 0 to EditShow; any other value
                // shows sex_null.png and passes 1.
                if (dr["IsShow"].ToString() == "0")
                {
                    TableTree_Menu.Append("<td style='width: 30px;text-align:center;' ><a href='javascript:void(0);' onclick='EditShow(this,\"" + menuid + "\",0)'><img src='/Themes/images/sex_man.png' style='width:16px; height:16px;vertical-align: middle;' alt=''/></a></td>");
                }
                else
                {
                    TableTree_Menu.Append("<td style='width: 30px;text-align:center;' ><a href='javascript:void(0);' onclick='EditShow(this,\"" + menuid + "\",1)'><img src='/Themes/images/sex_null.png' style='width:16px; height:16px;vertical-align: middle;' alt=''/></a></td>");
                }
                // Every top-level row is labelled with the "Parent" text, whatever its Menu_Type.
                TableTree_Menu.Append("<td style='width: 60px;text-align:center;'>" + LanguageHelper.GetKey("Parent", "") + "</td>");
                TableTree_Menu.Append("<td style='width: 60px;text-align:center;'>" + HttpUtility.HtmlEncode(dr["Target"].ToString()) + "</td>");
                TableTree_Menu.Append("<td style='width: 60px;text-align:center;'>" + dr["Sort"].ToString() + "</td>");
                TableTree_Menu.Append("<td>" + HttpUtility.HtmlEncode(dr["NavigateUrl"].ToString()) + "</td>");
                TableTree_Menu.Append("<td style='display:none'>" + dr["Menu_Id"].ToString() + "</td>");
                TableTree_Menu.Append("</tr>");
                // The top-level Sort value becomes the start of the sort path shown in its child
                // rows.
                TableTree_Menu.Append(GetTableTreeNode(dr["Menu_Id"].ToString(), dt, tableid, dr["Sort"].ToString(), dtwhere));
                i++;
            }
            // Second pass: top-level menus of type 1, with the same filter carried down to their
            // children.
            dv = new DataView(dt);
            dv.RowFilter = " ParentId = '0' and Menu_Type =1";
            string dtwhere1 = "and Menu_Type = 1";
            // Numbering continues from i + 1 so the two trees never share a row id; if the first
            // tree has 3 roots (i ends at 3), the second starts at node-4.
            int AAA = i + 1;
            foreach (DataRowView dr in dv)
            {
                string tableid = "node-" + AAA;
                TableTree_StuMenu.Append("<tr id='" + tableid + "'>");
                string menuid = dr["Menu_Id"].ToString();
                TableTree_StuMenu.Append("<td style='width: 230px;padding-left:20px;'><span class=\"folder\">" + HttpUtility.HtmlEncode(dr["Menu_Name"].ToString()) + "</span></td>");
                if (!string.IsNullOrEmpty(dr["Menu_Img"].ToString()))
                    TableTree_StuMenu.Append("<td style='width: 30px;text-align:center;' class='imgtree'><img src='/Themes/images/32/" + HttpUtility.HtmlEncode(dr["Menu_Img"].ToString()) + "' style='width:16px; height:16px;vertical-align: middle;' alt=''/></td>");
                else
                    TableTree_StuMenu.Append("<td style='width: 30px;text-align:center;' class='imgtree'><img src='/Themes/images/32/5005_flag.png' style='width:16px; height:16px;vertical-align: middle;' alt=''/></td>");
                if (dr["IsShow"].ToString() == "0")
                {
                    TableTree_StuMenu.Append("<td style='width: 30px;text-align:center;' ><a href='javascript:void(0);' onclick='EditShow(this,\"" + menuid + "\",0)'><img src='/Themes/images/sex_man.png' style='width:16px; height:16px;vertical-align: middle;' alt=''/></a></td>");
                }
                else
                {
                    TableTree_StuMenu.Append("<td style='width: 30px;text-align:center;' ><a href='javascript:void(0);' onclick='EditShow(this,\"" + menuid + "\",1)'><img src='/Themes/images/sex_null.png' style='width:16px; height:16px;vertical-align: middle;' alt=''/></a></td>");
                }
                TableTree_StuMenu.Append("<td style='width: 60px;text-align:center;'>" + LanguageHelper.GetKey("Parent", "") + "</td>");
                TableTree_StuMenu.Append("<td style='width: 60px;text-align:center;'>" + HttpUtility.HtmlEncode(dr["Target"].ToString()) + "</td>");
                TableTree_StuMenu.Append("<td style='width: 60px;text-align:center;'>" + dr["Sort"].ToString() + "</td>");
                TableTree_StuMenu.Append("<td>" + HttpUtility.HtmlEncode(dr["NavigateUrl"].ToString()) + "</td>");
                TableTree_StuMenu.Append("<td style='display:none'>" + dr["Menu_Id"].ToString() + "</td>");
                TableTree_StuMenu.Append("</tr>");
                TableTree_StuMenu.Append(GetTableTreeNode(dr["Menu_Id"].ToString(), dt, tableid, dr["Sort"].ToString(), dtwhere1));
                AAA++;
            }
        }
        /// <summary>
        /// 获取指定节点列表
        /// </summary>
        public string GetTableTreeNode(string parentID, DataTable dtMenu, string parentTRID,string indexH, string dtWhere)
        {
            StringBuilder strBuilder = new StringBuilder();
            DataView dv = new DataView(dtMenu);
            // The extra condition is appended straight after the quoted ParentId, so each level
            // keeps the type filter of the tree it belongs to.
            dv.RowFilter = "ParentId = '" + parentID + "'" + dtWhere;
            int i= 1;
            foreach (DataRowView dr in dv)
            {
                // Child ids add "-" and a 1-based position to the parent's id, e.g. node-0-1 then
                // node-0-1-2; the child-of- class names the parent row's id.
                string tableid = parentTRID + "-" + i;
                strBuilder.Append("<tr id='" + tableid + "' class='child-of-" + parentTRID + "'>");
                string menuid = dr["Menu_Id"].ToString();
                strBuilder.Append("<td style='padding-left:20px;'><span class=\"folder\">" + HttpUtility.HtmlEncode(dr["Menu_Name"].ToString()) + "</span></td>");
                if(!string.IsNullOrEmpty(dr["Menu_Img"].ToString()))
                    strBuilder.Append("<td style='width: 30px;text-align:center;'  class='imgtree'><img src='/Themes/images/32/" + HttpUtility.HtmlEncode(dr["Menu_Img"].ToString()) + "' style='width:16px; height:16px;vertical-align: middle;' alt=''/></td>");
                else
                    strBuilder.Append("<td style='width: 30px;text-align:center;'  class='imgtree'><img src='/Themes/images/32/5005_flag.png' style='width:16px; height:16px;vertical-align: middle;' alt=''/></td>");
                if (dr["IsShow"].ToString() == "0")
                {
                    strBuilder.Append("<td style='width: 30px;text-align:center;' ><a href='javascript:void(0);' onclick='EditShow(this,\"" + menuid + "\",0)'><img src='/Themes/images/sex_man.png' style='width:16px; height:16px;vertical-align: middle;' alt=''/></a></td>");
                }
                else
                {
                    strBuilder.Append("<td style='width: 30px;text-align:center;' ><a href='javascript:void(0);' onclick='EditShow(this,\"" + menuid + "\",1)'><img src='/Themes/images/sex_null.png' style='width:16px; height:16px;vertical-align: middle;' alt=''/></a></td>");
                }
                strBuilder.Append("<td style='width: 60px;text-align:center;'>" + LanguageHelper.GetKey("Child", "") + "</td>");
                strBuilder.Append("<td style='width: 60px;text-align:center;'>" + HttpUtility.HtmlEncode(dr["Target"].ToString()) + "</td>");
                // The sort column shows the whole path of Sort values; a parent with Sort 2 and a
                // child with Sort 5 gives "2-5".
                strBuilder.Append("<td style='width: 60px;text-align:center;'>" + indexH +"-"+ dr["Sort"].ToString() + "</td>");
                strBuilder.Append("<td>" + HttpUtility.HtmlEncode(dr["NavigateUrl"].ToString()) + "</td>");
                strBuilder.Append("<td style='display:none'>" + dr["Menu_Id"].ToString() + "</td>");
                strBuilder.Append("</tr>");
                // Recurses with the longer sort path; the recursion ends when a menu has no
                // children passing the filter.
                strBuilder.Append(GetTableTreeNode(dr["Menu_Id"].ToString(), dtMenu, tableid,indexH+"-"+dr["Sort"].ToString(), dtWhere));
                i++;
            }
            return strBuilder.ToString();
        }
        /// <summary>
        /// 获取菜单类型
        /// </summary>
        /// <param name="Menu_Type"></param>
        public string GetMenu_Type(string Menu_Type)
        {
            // Maps "1", "2" and "3" to the Parent, Child and Button texts; any other value gives
            // Other.
            if (Menu_Type=="1")
            {
                return LanguageHelper.GetKey("Parent", "");
            }
            else if (Menu_Type == "2")
            {
                return LanguageHelper.GetKey("Child", "");
            }
            else if (Menu_Type == "3")
            {
                return LanguageHelper.GetKey("Button", "");
            }
            else
            {
                return LanguageHelper.GetKey("Other", "");
            }

        }

        #endregion
        /// <summary>
        /// Rewrites the colours in color.css by plain text replacement. Because each current value
        /// sits right after its marker, Replace also changes that copy, and the next load reads the
        /// new colour.
        /// </summary>
        protected void Save_Click(object sender, EventArgs e)
        {
            try
            {
                string oldsite = "";//原来配置
                string newsit = "";//修改配置
                string old_one = "";//原来栏目栏背景色
                string old_font = "";//原来栏目栏字体色
                string new_one = ColID.Value;//修改栏目栏背景色
                string new_font = FonID.Value;//修改栏目栏字体色
                string cssPath = Server.MapPath("/Themes/Styles/color.css");
                oldsite = RM.Common.DotNetFile.DirFileHelper.GetText(cssPath).ToString();
                
                // Reads the current colours from the same marker offsets as Page_Load.
                old_one = oldsite.Substring(oldsite.IndexOf("/*LASRONE") + 9, 7);//栏目栏背景
                old_font = oldsite.Substring(oldsite.IndexOf("/*LASRFONT") + 10, 7);//栏目栏字体
                //判断修改后的字体颜色不能为与栏目背景，栏目字体和与栏目背景色相同，否则出现不知道是栏目的字还是栏目背景
                if (new_one.Equals(new_font) || old_one.Equals(new_font) || new_one.Equals(old_font))
                {
                    // Reached when the new background equals either font colour, or the new font
                    // equals the old background. That last case would also let the background
                    // replace below rewrite the font value just written.
                    ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("NavTS", ""));
                    return;
                }
                if (Res.Checked)
                {
                    string one = "#" + oldsite.Substring(oldsite.IndexOf("/*CSSDEFAULT") + 12, 6);//默认栏目栏背景
                    string font = "#" + oldsite.Substring(oldsite.IndexOf("/*CSSFONT") + 9, 6);//默认栏目栏字体
                    newsit = oldsite.Replace(old_one, one).Replace(old_font,font);
                    RM.Common.DotNetFile.DirFileHelper.WriteText(cssPath, newsit, System.Text.Encoding.UTF8);
                    ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG", ""));
                    return;
                }
                // The font colour is replaced first; an empty field leaves that colour unchanged.
                if (!string.IsNullOrEmpty(new_font))
                {
                    newsit = oldsite.Replace(old_font, new_font);
                }
                // The background replace works on top of the font change when there was one, and
                // on the original text otherwise, so a single write carries both changes.
                if (!string.IsNullOrEmpty(new_one))
                {
                    if (!string.IsNullOrEmpty(new_font))
                    {
                        newsit = newsit.Replace(old_one, new_one);
                    }
                    else
                    {
                        newsit = oldsite.Replace(old_one, new_one);
                    }
                    
                }
                // With both fields empty nothing is written and no message is shown.
                if (!string.IsNullOrEmpty(newsit))
                {
                    RM.Common.DotNetFile.DirFileHelper.WriteText(cssPath, newsit, System.Text.Encoding.UTF8);
                    ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG", ""));
                }
            }
            catch
            {
                // Any error while reading, parsing or writing the file ends here with the
                // localized failure message.
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB", ""));
            }
        }
    }
}
