/*
 * Builds the signed-in user's course page from an HTML template named after the requested page,
 * filling two custom tags and several template values. The <$Mylist(size,row-markup) Mylist$> tag
 * is replaced by one entry per course the user is studying, paged through GetUserCSProcess. Its
 * pager depends on whether the template also has a <$Page(...) Page$> tag and whether the user has
 * order lines. The <$myLiarnList(n,row-markup) myLiarnList$> tag is filled from DJDZX whether or
 * not anyone is signed in. Type menus, userid and DistributedUrl go to Templates through Add, and
 * TemplateOver renders the markup once both tags are handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using System.Text;
using RM.Common.DotNetUI;

using CalroTra.Dal;
using GARMEREL.Web.UserControl;
using CalroTra.Models;
using RM.Common.DotNetData;
using System.Data;
using System.Collections;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
using RM.Common.DotNetJson;
using System.Web.SessionState;
using DotNetConfig = RM.Common.DotNetConfig;
namespace GARMEREL.Web.Mall
{
    public class Mall_MyList : System.Web.UI.Page, IRequiresSessionState
    {
        public string windowsname = "FinUser_Accout";
        /// <summary>
        /// Collects the course-list HTML row by row. It starts empty on each request because
        /// ASP.NET creates a new page object per request.
        /// </summary>
        public string list = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            CalroTra.Dal.Templates tmagess = new CalroTra.Dal.Templates();

            string template = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("Template");
            StringBuilder myList = new StringBuilder();
            // The template path is /Template/{Template}/ plus the last URL segment with aspx
            // turned into htm, so a request for Mall_MyList.aspx reads Mall_MyList.htm. The empty
            // second argument is passed through to HtmlCommon.
            myList.Append(tmagess.HtmlCommon(Server.MapPath("/Template/" + template + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));

            if (RM.Common.DotNetBean.RequestSession.GetSessionUser() != null)
            {
                tmagess.Add("userid", RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId);
            }

            //取得每页数量
            int indexof = myList.ToString().IndexOf("<$Mylist");
            string typeId = Request["typeid"];
            // The Mylist block is handled only when the tag sits past the first character and a
            // user is signed in; otherwise this code leaves the tag untouched.
            if (indexof > 0)
            {
                if (RM.Common.DotNetBean.RequestSession.GetSessionUser() != null)
                {
                    // Skips the 9 characters of "<$Mylist(" and stops at ") Mylist$>". For
                    // "<$Mylist(8,<li>[NAME]</li>) Mylist$>", listStr is "8,<li>[NAME]</li>".
                    string listStr = myList.ToString().Substring(indexof + 9, myList.ToString().IndexOf(") Mylist$>") - indexof - 9);
                    string fanye = "";
                    string value = "";
                    // Text before the first comma is the page size, and everything after it,
                    // commas included, is the row markup. With no comma, the whole argument is the
                    // page size and value stays empty, which selects the built-in row markup
                    // below. The page size must parse as an integer or Convert.ToInt32 throws.
                    if (listStr.Split(',').Length > 1)
                    {
                        fanye = listStr.Split(',')[0];
                        value = listStr.Substring(listStr.IndexOf(",") + 1);

                    }
                    else
                    {
                        fanye = listStr;
                    }

                    string userid = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString();


                    IList<Finance_OrderInfo> orderlist = null;
                    if (RM.Common.DotNetBean.RequestSession.GetSessionUser() != null)
                    {
                        ADOFinance_OrderInfo adorderinfo = new ADOFinance_OrderInfo();
                        // These order lines are used only to check whether any exist when the
                        // pager is chosen.
                        orderlist = (IList<Finance_OrderInfo>)adorderinfo.GetOrderInfoByUserID(RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString());

                    }


                    // A missing page parameter means page 1, and a non-numeric value throws.
                    int pageIndex = Request["page"] == null ? 1 : Convert.ToInt32(Request["page"]);

                    string sqlwhere = " and Courseware_CsId in (select Product_ID from Finance_OrderInfo where Order_ID in (select Order_ID from Finance_Order where  Order_UserID='" + userid + "' and Order_Complete=1 and Order_EndTime >='" + System.DateTime.Now.Date + "'))";
                    // countsum is passed by ref to GetUserCSProcess, and whatever it holds
                    // afterward goes to the pager as the total. The 10 is only its starting value.
                    int countsum = 10;
                    string sql = "";
                    if (!string.IsNullOrEmpty(typeId))
                    {
                        // A type filter matches the type itself and its direct children by
                        // CoursewareType_ParentId, with single quotes doubled.
                        sql = sql + " and Courseware_CtId in (select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_ParentId='" + typeId.Replace("'", "''") + "' or CoursewareType_CtId = '" + typeId.Replace("'", "''") + "')";
                    }
                    DataTable dtnow = new ADOTKS_Courseware().GetUserCSProcess(userid, System.DateTime.Now, pageIndex, Convert.ToInt32(fanye), sql, ref countsum);

                    if (dtnow != null)
                    {
                        foreach (DataRow row in dtnow.Rows)
                        {

                            string ExamUrl;
                            // The exam link appears only when Exacount is above zero, and its
                            // onclick passes the course id to getExamList.
                            if (Convert.ToInt32(row["Exacount"]) > 0)
                            {
                                ExamUrl = " | <a href='javascript:void(0);' onclick=\"getExamList('" + row["Courseware_CsID"] + "')\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mylearn-ks", "") + "</a>";
                            }
                            else
                            {
                                ExamUrl = "";
                            }


                            // Names over 15 characters are cut to their first 15 in the row
                            // itself, so a 20-character name shows as 15 characters in every
                            // placeholder that follows.
                            if (row["Courseware_CsName"].ToString().Length > 15)
                            {
                                row["Courseware_CsName"] = row["Courseware_CsName"].ToString().Substring(0, 15) + "";
                            }

                            string jindu = "";
                            // With no stored progress the script gets 0 and Courseware_SumDate;
                            // otherwise it gets the raw Schedule_Process value. The call is later
                            // wrapped in a script tag.
                            if (row["Schedule_Process"].ToString() == "")
                            {
                                jindu = "getprogress(0," + row["Courseware_SumDate"] + ")";
                            }
                            else
                            {
                                jindu = "getprogress(" + row["Schedule_Process"] + ")";
                            }

                            string xuexi = "";
                            string Href_url = "";
                            // The pattern value picks the learning page. Two different values both
                            // lead to Learn_Fen.aspx, one leads to Learn_FenWen.aspx and one to
                            // LearnPC.aspx. Any other value leads to Learn_Custom.aspx with the
                            // pattern itself as link text. Here Href_url is a complete href='...'
                            // attribute.
                            if (row["Courseware_Pattern"].ToString() == "三屏分模式")
                            {
                                xuexi = " <a href='/Training/Learn/Learn_Fen.aspx?key=" + row["Courseware_CsID"] + "' target=\"_blank\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_Info_PeiXunChangLook", "") + "</a>";
                                Href_url = "href='/Training/Learn/Learn_Fen.aspx?key=" + row["Courseware_CsID"] + " '";
                            }
                            else if (row["Courseware_Pattern"].ToString() == "文档模式")
                            {
                                xuexi = " <a href='/Training/Learn/Learn_FenWen.aspx?key=" + row["Courseware_CsID"] + "'   target=\"_blank\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_Info_PeiXunChangLook", "") + "</a>";
                                Href_url = "href='/Training/Learn/Learn_FenWen.aspx?key=" + row["Courseware_CsID"] + " '";
                            }
                            else if (row["Courseware_Pattern"].ToString() == "三分屏模式")
                            {
                                xuexi = xuexi + " <a href='/Training/Learn/Learn_Fen.aspx?key=" + row["Courseware_CsID"] + "'  target=\"_blank\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_Info_PeiXunChangLook", "") + "</a>";
                                Href_url = "href='/Training/Learn/Learn_Fen.aspx?key=" + row["Courseware_CsID"] + " '";
                            }
                            else if (row["Courseware_Pattern"].ToString() == "大屏模式")
                            {
                                xuexi = xuexi + " <a href='/Training/Learn/LearnPC.aspx?key=" + row["Courseware_CsID"] + "'  target=\"_blank\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_Info_PeiXunChangLook", "") + "</a> ";
                                Href_url = "href='/Training/Learn/LearnPC.aspx?key=" + row["Courseware_CsID"] + " '";
                            }
                            else
                            {
                                xuexi = xuexi + " <a href='/Training/Learn/Learn_Custom.aspx?key=" + row["Courseware_CsID"] + "'  target=\"_blank\">" + row["Courseware_Pattern"] + "</a> ";
                                Href_url = "href='/Training/Learn/Learn_Custom.aspx?key=" + row["Courseware_CsID"] + " '";
                            }

                            // Custom row markup is filled by plain text replacement of [ID],
                            // [Href_url], [SCRIPT], [NAME], [XUEXI], [USERID], [WBKC], [Kaoshi],
                            // [Count], [dis] and [she_process]. The description goes through
                            // checkStr with 80, and the progress through GetSchPross.
                            if (value != "")
                            {
                                list = list + value.Replace("[ID]", row["Courseware_CsID"].ToString()).Replace("[Href_url]", Href_url).Replace("[SCRIPT]", ("<script>" + jindu + "</script>")).Replace("[NAME]", row["Courseware_CsName"].ToString()).Replace("[XUEXI]", xuexi).Replace("[USERID]", userid).Replace("[WBKC]", row["Courseware_OutSide"].ToString()).Replace("[Kaoshi]", ExamUrl).Replace("[Count]", row["Courseware_CsTeachingCount"].ToString()).Replace("[dis]", new ADOTKS_Courseware().checkStr(row["Courseware_CsDiscription"].ToString(), 80) + "").Replace("[she_process]", new ADOTKS_Courseware().GetSchPross(row["Schedule_Process"].ToString()).ToString());
                            }
                            else
                            {
                                // The built-in row shows an image from Courseware_Image.ashx at
                                // 192x148, the progress script, the name and the learn and exam
                                // links. It ends with a delete link that calls deletemark with the
                                // course id and user id.
                                list = list + "<li><img src='/Training/Courseware/Courseware_Image.ashx?id=" + row["Courseware_CsID"] + "' width='192' height='148' /><br />" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_Info_PeiXunXueXjd", "") + "：<script>" + jindu + "</script><br/><strong>" + row["Courseware_CsName"] + "</strong><br /> " + xuexi + ExamUrl + "<a href=\"javascript:void(0);\" class='del' onclick=\"deletemark('" + row["Courseware_CsID"] + "','" + userid + "')\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Delete", "") + "</a></li>";
                            }

                        }



                    }
                    else
                    {
                        // A null table replaces the whole list with a localized message, so no
                        // course rows are shown.
                        list = RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_Info_PeiXunnzwxzkc", "") + "";
                    }
                    //分页
                    if (myList.ToString().IndexOf("<$Page(") > 0)
                    {
                        string limit = myList.ToString().Substring(myList.ToString().IndexOf("<$Page") + 7);
                        string sum = myList.ToString().Substring(myList.ToString().IndexOf(") Page$>") - myList.ToString().IndexOf("<$Page") - 7);
                        // Skips the 7 characters of "<$Page(". For "<$Page(5) Page$>", size is
                        // "5", and the same text rebuilds the exact tag for Replace.
                        string size = myList.ToString().Substring(myList.ToString().IndexOf("<$Page") + 7, myList.ToString().IndexOf(") Page$>") - myList.ToString().IndexOf("<$Page") - 7);

                        // NewPageDown gets the page size, the total from countsum and size. When
                        // the user has no order lines, the Page tag is removed instead.
                        if ((orderlist != null && orderlist.Count > 0))
                        {
                            NewPageDown pd = new NewPageDown();
                            string sss = pd.getfanye(int.Parse(fanye), countsum, size);
                            myList.Replace("<$Page(" + size + ") Page$>", pd.getfanye(int.Parse(fanye), countsum, size));
                        }
                        else
                        {
                            myList.Replace("<$Page(" + size + ") Page$>", "");
                        }
                    }
                    else
                    {
                        // Without a Page tag, the list is closed with a clearing div and a </ul>
                        // tag, followed by PageDown's pager built from the page size and countsum.
                        PageDown pg = new PageDown();
                        list = list + "<div class='clear'></div></ul>";
                        list = list + pg.getfanye(Convert.ToInt32(fanye), countsum);
                    }
                    // Rebuilding the tag from listStr replaces exactly the block that was parsed.
                    myList = myList.Replace("<$Mylist(" + listStr + ") Mylist$>", list);
                }
            }

            //取得菜单列表
            IList<PRINOVIO_CoursewareType> list1 = null;
            // With a typeid, the menu is loaded with a filter on that type and its direct
            // children; without one, it holds the types whose parent is "0". Either list reaches
            // the template as CoursewareTypeList.
            if (!string.IsNullOrEmpty(typeId))
            {
                ADOTKS_CoursewareType act = new ADOTKS_CoursewareType();
                list1 = (IList<PRINOVIO_CoursewareType>)act.GetAll(" and CoursewareType_ParentId = '" + typeId.Replace("'", "''") + "' or CoursewareType_CtId ='" + typeId.Replace("'", "''") + "'");
            }
            else
            {
                list1 = new ADOTKS_CoursewareType().GetByParentId("0");
            }
            tmagess.Add("CoursewareTypeList", list1);
            int flag = myList.ToString().IndexOf("<$myLiarnList");
            int value1 = 0;

            string value2 = "";
            string GetList = "";
            // The myLiarnList block needs the tag past position 1 and does not depend on anyone
            // being signed in.
            if (flag > 1)
            {
                // Skips the 14 characters of "<$myLiarnList(". For
                // "<$myLiarnList(6,<li>[NAME]</li>) myLiarnList$>", listStr is
                // "6,<li>[NAME]</li>".
                string listStr = myList.ToString().Substring(flag + 14, myList.ToString().IndexOf(") myLiarnList$>") - flag - 14);

                // Without a comma, value1 stays 0 and value2 stays empty, so DJDZX is called with
                // 0 and the built-in row markup is used.
                if (listStr.Split(',').Length > 1)
                {
                    value1 = int.Parse(listStr.Split(',')[0]);
                    value2 = listStr.Substring(listStr.IndexOf(",") + 1);

                }

                DataTable dt2 = new ADOTKS_Courseware().DJDZX(value1);
                if (dt2 != null && dt2.Rows.Count > 0)
                {
                    foreach (DataRow row in dt2.Rows)
                    {


                        if (row["Courseware_CsName"].ToString().Length > 15)
                        {
                            row["Courseware_CsName"] = row["Courseware_CsName"].ToString().Substring(0, 15) + "";
                        }

                        string xuexi = "";
                        string Href_url = "";
                        if (row["Courseware_Pattern"].ToString() == "三屏分模式")
                        {
                            xuexi = " <a href='/Training/Learn/Learn_Fen.aspx?key=" + row["Courseware_CsID"] + "' target=\"_blank\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_Info_PeiXunChangLook", "") + "</a>";
                            // Unlike in the first list, Href_url here is a bare path, so a
                            // template must supply the href attribute itself.
                            Href_url = "/Training/Learn/Learn_Fen.aspx?key=" + row["Courseware_CsID"] + "";
                        }
                        else if (row["Courseware_Pattern"].ToString() == "文档模式")
                        {
                            xuexi = " <a href='/Training/Learn/Learn_FenWen.aspx?key=" + row["Courseware_CsID"] + "'   target=\"_blank\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_Info_PeiXunChangLook", "") + "</a>";
                            Href_url = "/Training/Learn/Learn_FenWen.aspx?key=" + row["Courseware_CsID"] + "";
                        }
                        else if (row["Courseware_Pattern"].ToString() == "三分屏模式")
                        {
                            xuexi = xuexi + " <a href='/Training/Learn/Learn_Fen.aspx?key=" + row["Courseware_CsID"] + "'  target=\"_blank\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_Info_PeiXunChangLook", "") + "</a>";
                            Href_url = "/Training/Learn/Learn_Fen.aspx?key=" + row["Courseware_CsID"] + "";
                        }
                        else if (row["Courseware_Pattern"].ToString() == "大屏模式")
                        {
                            xuexi = xuexi + " <a href='/Training/Learn/LearnPC.aspx?key=" + row["Courseware_CsID"] + "'  target=\"_blank\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_Info_PeiXunChangLook", "") + "</a> ";
                            Href_url = "/Training/Learn/LearnPC.aspx?key=" + row["Courseware_CsID"] + "";
                        }
                        else
                        {
                            xuexi = xuexi + " <a href='/Training/Learn/Learn_Custom.aspx?key=" + row["Courseware_CsID"] + "'  target=\"_blank\">" + row["Courseware_Pattern"] + "</a> ";
                            Href_url = "/Training/Learn/Learn_Custom.aspx?key=" + row["Courseware_CsID"] + "";
                        }
                        // Only [ID], [Href_url], [NAME] and [XUEXI] are replaced in this list.
                        if (value2 != "")
                        {
                            GetList = GetList + value2.Replace("[ID]", row["Courseware_CsID"].ToString()).Replace("[Href_url]", Href_url).Replace("[NAME]", row["Courseware_CsName"].ToString()).Replace("[XUEXI]", xuexi);
                        }
                        else
                        {
                            GetList = GetList + "<li><img src='/Training/Courseware/Courseware_Image.ashx?id=" + row["Courseware_CsID"] + "' width='192' height='148' /><br />" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_Info_PeiXunXueXjd", "") + "</script><br/><strong>" + row["Courseware_CsName"] + "</strong><br /> " + xuexi + "<a href=\"javascript:void(0);\" class='del' onclick=\"deletemark('" + row["Courseware_CsID"] + "','')\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Delete", "") + "</a></li>";
                        }
                    }
                }
                else
                {
                    // A null or empty table replaces the tag with a fixed message.
                    GetList = "暂时没有信息";
                }

                myList.Replace("<$myLiarnList(" + listStr + ") myLiarnList$>", GetList);

            }

            //获取主机地址
            string htmllink = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("DistributedUrl");
            // The DistributedUrl setting is added for every request, whether or not anyone is
            // signed in.
            tmagess.Add("DistributedUrl", htmllink);

            // TemplateOver receives the markup after both custom tags are handled, together with
            // the values added through Add.
            String str = tmagess.TemplateOver(myList.ToString());
            Response.Write(str);
            // Ends the response once the rendered page has been written.
            Response.End();
        }
    }
}
