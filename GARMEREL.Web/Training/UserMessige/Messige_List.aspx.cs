/*
 * Renders a department-filtered, paged list of messages and their replies as HTML. On the first
 * request, Bind fills Depart_select with organizations. The pager's pageHandler and the
 * Unnamed1_Click button both run DataBind. DataBind reads the selected department, fetches one
 * page of messages, and appends each message followed by the replies getStr builds into Interacts.
 * The total count from the message query goes to PageControl1.RecordCount.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using RM.Common.DotNetBean;
namespace GARMEREL.Web.Training.UserMessige
{
    public partial class Messige_List : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the HTML built by DataBind; it starts empty on each request because the page
        /// object is created anew.
        /// </summary>
        public string Interacts = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Items added on the first load survive postbacks through view state, so Bind runs
            // only once.
            if (!IsPostBack)
            {
                Bind();

            }
            // Event wiring is not kept between requests, so the paging handler is attached on
            // every load, postbacks included.
            this.PageControl1.pageHandler += new System.EventHandler(PageControl1_pageHandler);
        }

        /// <summary>
        /// 下拉菜单加载数据
        /// </summary>
        public void Bind()
        {

            CalroTra.Dal.Mall_DAL dal = new CalroTra.Dal.Mall_DAL();

            System.Data.DataTable dt = dal.GetOrganizeList("");

            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (System.Data.DataRow dr in dt.Rows)
                {

                    // The option text is the organization name and the value is its ID, which
                    // DataBind and getStr read back through Depart_select.Value.
                    Depart_select.Items.Add(new System.Web.UI.WebControls.ListItem(dr["Organization_Name"].ToString(), dr["Organization_ID"].ToString()));


                }
            }

        }

        //参数类型必须和上文定义的一致  
        //注意：该方法是启用分页控件必须写的方法  
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            //执行自定义的绑定方法DataBind
            DataBind();
        }

        /// <summary>
        /// 绑定留言信息
        /// </summary>
        public void DataBind()
        {
            CalroTra.Dal.ADOTKS_Messige AMD = new CalroTra.Dal.ADOTKS_Messige();
            //总记录数
            int recordCount = 0;

            string selectorg = string.Empty;
            string sqlwhere = string.Empty;

            string uwhere = string.Empty;

            // "error", an empty value and null all mean no department is chosen. In that case the
            // condition takes every user listed in Base_StaffOrganize.
            if (Depart_select.Value != "error" && Depart_select.Value != "" && Depart_select.Value !=null)
            {
                // Doubling quotes keeps the selected ID inside its quoted SQL literal.
                selectorg = Depart_select.Value.Replace("'", "''");
                sqlwhere = "and Messige_UserID in(select User_ID from Base_StaffOrganize where Organization_ID = '" + selectorg + "')";
                uwhere = "  and cc.Messige_UserID in(select User_ID from Base_StaffOrganize where Organization_ID ='"+selectorg+"')  or  send_fid in(select dd.Send_id from PRINOVIO_Messige_Send as dd left join PRINOVIO_Messige as ee on dd.Send_FID =ee.Messige_ID  where ee.deletemark=1 and ee.Messige_UserID in(select User_ID from Base_StaffOrganize where Organization_ID = '"+selectorg+"' ) ) order by Send_Date asc ";
            }
            else
            {
                sqlwhere = "and Messige_UserID in(select User_ID from Base_StaffOrganize)";
                uwhere = "  and cc.Messige_UserID in(select User_ID from Base_StaffOrganize )  or  send_fid in(select dd.Send_id from PRINOVIO_Messige_Send as dd left join PRINOVIO_Messige as ee on dd.Send_FID =ee.Messige_ID  where ee.deletemark=1 and ee.Messige_UserID in(select User_ID from Base_StaffOrganize) ) order by Send_Date asc ";
  
            }

            //绑定分页数据  
            string userId = RequestSession.GetSessionUser().UserId.ToString();



            //信息列表
            IList<CalroTra.Models.PRINOVIO_Messige> AMDlist = AMD.GetAll(PageControl1.PageSize, sqlwhere, "Messige_Date", "desc", PageControl1.PageIndex, PageControl1.PageSize, ref recordCount);


            CalroTra.Dal.ADOTKS_Messige_Send mems = new CalroTra.Dal.ADOTKS_Messige_Send();

            IList<CalroTra.Models.PRINOVIO_Messige_Send> mlist = mems.GetAll(uwhere);

            if (AMDlist != null && AMDlist.Count > 0)
            {
                foreach (CalroTra.Models.PRINOVIO_Messige AMD1 in AMDlist)
                {
                    string fjname = "";
                    string fjdz = "";
 
                   
                    // Despite its name, fjname holds the message date formatted for display.
                    fjname = Convert.ToDateTime(AMD1.Messige_Date).ToString("yyyy-MM-dd hh:mm:ss");
                    // The attachment link is rendered only when both the file name and the path
                    // are non-empty, and both are HTML-encoded.
                    if (AMD1.Messige_FileName != null && AMD1.Messige_FileName != "" && AMD1.Messige_FilePoth != null && AMD1.Messige_FilePoth != "")
                    {
                        fjdz = "<a href=\"" + System.Web.HttpUtility.HtmlEncode(AMD1.Messige_FilePoth) + "\" target=\"_blank\">" + System.Web.HttpUtility.HtmlEncode(AMD1.Messige_FileName) + "</a>";
                    }

                    // Each message becomes a p.schart paragraph whose checkbox value is the
                    // message ID; the user name and content are HTML-encoded.
                    this.Interacts += "<p class='schart'><input type=\"checkbox\" value=\"" + AMD1.Messige_ID.ToString() + "\" name=\"checkbox\" />" + System.Web.HttpUtility.HtmlEncode(AMD1.Messige_UserName.ToString()) + "："
                    + System.Web.HttpUtility.HtmlEncode(AMD1.Messige_Content.ToString())
                    + fjdz 
                    +"<span>" + fjname + "</span></p>";
                     // Replies are appended right after their message, so the output reads
                     // message, its replies, then the next message.
                     if(getStr(AMD1.Messige_ID.ToString()) != ""&& getStr(AMD1.Messige_ID.ToString()).Length > 0)
                     {
                         this.Interacts += getStr(AMD1.Messige_ID.ToString());
                     }
                }
            }

            // recordCount was filled through ref by AMD.GetAll, giving the pager the total across
            // all pages rather than this page's count.
            PageControl1.RecordCount = recordCount;
        }



        public string getStr(string id)
        {

            string messigestr = "";
            // Takes only replies to this message with deletemark 1; the ID is inserted as given.
            string sqlwhere = " and aa.Send_FID = '" + id + "' and aa.deletemark = 1";
            // Uses the same department test as DataBind, so replies are narrowed to users of the
            // selected department.
            if (Depart_select.Value != "error" && Depart_select.Value != "" && Depart_select.Value != null)
            {
                sqlwhere += " and cc.Messige_UserID in(select User_ID from Base_StaffOrganize where  Organization_ID = '" + Depart_select.Value.Replace("'", "''")+"')";
            }
            CalroTra.Dal.ADOTKS_Messige_Send AMDs = new CalroTra.Dal.ADOTKS_Messige_Send();
            IList<CalroTra.Models.PRINOVIO_Messige_Send> AMDslist = AMDs.GetAll(sqlwhere);
            foreach (CalroTra.Models.PRINOVIO_Messige_Send AMDs1 in AMDslist)
            {

                string fjname = "";
                fjname = Convert.ToDateTime(AMDs1.Send_Date).ToString("yyyy-MM-dd hh:mm:ss");
                
                // The name attribute carries the parent message ID, tying each tchart paragraph to
                // its message. The bracketed part places the recipient name between the
                // LanguageHelper texts for Train_dui and Learn_shuo.
                messigestr += "<p class='tchart' name=\"" + id + "\"><input type=\"checkbox\" value=\"" + AMDs1.Send_ID.ToString() + "\" name=\"checkbox\" />" + System.Web.HttpUtility.HtmlEncode(AMDs1.Send_UserName.ToString()) + "：<font color='blue'>[" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Train_dui", "") + System.Web.HttpUtility.HtmlEncode(AMDs1.Send_GetUserName.ToString()) + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_shuo", "") + "]：</font>" + System.Web.HttpUtility.HtmlEncode(AMDs1.Send_Content.ToString()) + "<span>" + fjname + "</span></p>";
                   
                
            }


            // Returns an empty string when the message has no replies, which DataBind's check then
            // skips.
            return messigestr;
        }


        /// <summary>
        /// Reloads the list using whatever department is currently selected.
        /// </summary>
        protected void Unnamed1_Click(object sender, EventArgs e)
        {
            this.DataBind();
        }
    }
}
