/*
 * Lists certificate holders in one paged HTML table drawn from two sources: offline people from
 * GetAllUnderPer and online users from GetAllOnlinePer. The search button builds a SQL filter on
 * one of three allowed columns and passes it to DataBind. Paging events call DataBind with no
 * filter. DataBind renames the filter's columns for the online query, leaves the row markup in
 * htmlStr, and sets the pager's record count from the totals returned by reference.
 */
using RM.Common.DotNetBean;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetData;
using RM.Common.DotNetCode;
using CalroTra.Models;
using System.Web.Script.Serialization;
using CalroTra.Dal;
using System.Data.SqlClient;
using System.Data;
using Senparc.Weixin.MP;


namespace GARMEREL.Web.Training.Certificate
{
    public partial class UnderlineUser_List : System.Web.UI.Page
    {
        /// <summary>
        /// htmlStr is the final row markup; htmlStr_ and htmlStr1 accumulate the offline and online
        /// rows it is built from.
        /// </summary>
        public string htmlStr = "";
        public string htmlStr_ = "";
        public string htmlStr1 = "";
        protected void Page_Load(object sender, EventArgs e)
        {



            // DataBind runs when PageControl1 raises pageHandler, not directly from Page_Load.
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
            if (!IsPostBack)
            {
                // The option values are exactly the column names lbtSearch_Click accepts.
                Searchwhere.Items.Add(new ListItem("姓名", "C_name"));
                Searchwhere.Items.Add(new ListItem("登录名", "C_loginname"));
                Searchwhere.Items.Add(new ListItem("身份证", "C_identitycard"));
            }
        }
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBind();
        }
        /// <summary>
        /// sql is a WHERE fragment starting with " and ", or null for no filter.
        /// </summary>
        public void DataBind(string sql=null )
        {
            int total = 0;
              System.Data.DataTable list = new System.Data.DataTable();
              list = new ADOTKS_CertificateUsers2().GetAllUnderPer(sql, null, PageControl1.PageIndex, PageControl1.PageSize, ref total);
              foreach (DataRow dr in list.Rows)
            {
                htmlStr_ = htmlStr_+ "<tr><td style=\"width: 20px; text-align: left;\"><input type=\"checkbox\" value=" + dr["id"] + " keyname=" + dr["姓名"] + " name=\"checkbox\"></td>";
                htmlStr_ = htmlStr_ + "<td>" + dr["登录名"] + "</td>";
                htmlStr_ = htmlStr_ + "<td>" + dr["姓名"] + "</td>";
                htmlStr_ = htmlStr_ + "<td>" + dr["英文名"] + "</td>";
                htmlStr_ = htmlStr_ + "<td>" + dr["编号"] + "</td>";
                // Each row makes its own GetByKey call with 证书id to show the certificate name.
                htmlStr_ = htmlStr_ + "<td>" + ADOTKS_Certificate.GetByKey(dr["证书id"].ToString()).Certificate_Name + "</td>";
                htmlStr_ = htmlStr_ + "<td>" + dr["说明"] + "</td>";
                htmlStr_ = htmlStr_ + "<td>" + dr["身份证"] + "</td>";
                // Only the string "1" shows 男士; any other value, including empty or DBNull, shows
                // 女士.
                if (dr["性别"].ToString() == "1")
                {
                    htmlStr_ = htmlStr_ + "<td>男士</td>";
                }
                else
                {
                    htmlStr_ = htmlStr_ + "<td>女士</td>";
                }
                htmlStr_ = htmlStr_ + "<td>" + dr["生日"] + "</td>";
                htmlStr_ = htmlStr_ + "<td>" + dr["手机"] + "</td>";
                htmlStr_ = htmlStr_ + "<td>" + dr["固定电话"] + "</td>";
                htmlStr_ = htmlStr_ + "<td>" + dr["邮箱"] + "</td>";
                htmlStr_ = htmlStr_ + "<td>" + dr["邮编"] + "</td>";
                htmlStr_ = htmlStr_ + "<td>" + dr["入职时间"] + "</td>";
                htmlStr_ = htmlStr_ + "<td>" + dr["学历"] + "</td>";
                htmlStr_ = htmlStr_ + "<td>" + dr["政治面貌"] + "</td>";
            }
            int t1 = 0;
            var list1 = new System.Data.DataTable();
            // The offline column names in the filter are rewritten to online ones: C_name becomes
            // User_Name and C_loginname becomes User_Account. C_identitycard becomes "null like",
            // which SQL evaluates to unknown, so an identity-card search returns no online rows. A
            // null sql is passed here as "".
            list1 = new ADOTKS_CertificateUsers2().GetAllOnlinePer((sql ?? "").Replace(" and C_name like", " and User_Name like").Replace(" and C_loginname like", " and User_Account like").Replace(" and C_identitycard like", " and null like"), null, PageControl1.PageIndex, PageControl1.PageSize, ref t1);
            foreach (DataRow dr in list1.Rows)
            {
                htmlStr1 = htmlStr1 + "<tr><td style=\"width: 20px; text-align: left;\"><input type=\"checkbox\" value=" + dr["id"] + " keyname=" + dr["姓名"] + " name=\"checkbox\"></td>";
                htmlStr1 = htmlStr1 + "<td>" + dr["登录名"] + "</td>";
                htmlStr1 = htmlStr1 + "<td>" + dr["姓名"] + "</td>";
                htmlStr1 = htmlStr1 + "<td>" + dr["英文名"] + "</td>";
                htmlStr1 = htmlStr1 + "<td>" + dr["编号"] + "</td>";
                // Online users show all their certificate names, joined by GetCentificateUnder.
                htmlStr1 = htmlStr1 + "<td>" + GetCentificateUnder(dr["id"].ToString()).ToString() + "</td>";
                htmlStr1 = htmlStr1 + "<td>" + dr["说明"] + "</td>";
                htmlStr1 = htmlStr1 + "<td>" + dr["身份证"] + "</td>";
                if (dr["性别"].ToString() == "1")
                {
                    htmlStr1 = htmlStr1 + "<td>男士</td>";
                }
                else
                {
                    htmlStr1 = htmlStr1 + "<td>女士</td>";
                }
                htmlStr1 = htmlStr1 + "<td>" + dr["生日"] + "</td>";
                htmlStr1 = htmlStr1 + "<td>" + dr["手机"] + "</td>";
                htmlStr1 = htmlStr1 + "<td>" + dr["固定电话"] + "</td>";
                htmlStr1 = htmlStr1 + "<td>" + dr["邮箱"] + "</td>";
                htmlStr1 = htmlStr1 + "<td>" + dr["邮编"] + "</td>";
                htmlStr1 = htmlStr1 + "<td>" + dr["入职时间"] + "</td>";
                htmlStr1 = htmlStr1 + "<td>" + dr["学历"] + "</td>";
                htmlStr1 = htmlStr1 + "<td>" + dr["政治面貌"] + "</td>";
            }
            // With an action request value, only offline rows and their count are used. Otherwise
            // both lists are concatenated using the same page index and size. For example, with
            // PageSize 10 and totals of 25 and 5, RecordCount is 30 and page 1 shows 10 + 5 = 15
            // rows.
            if (!string.IsNullOrEmpty(Request["action"]))
            {
                htmlStr = htmlStr_;
                PageControl1.RecordCount = Convert.ToInt32(total);
            }
            else {

                htmlStr = htmlStr_ + htmlStr1;
                PageControl1.RecordCount = Convert.ToInt32(total+t1);
            }
        }
        /// <summary>
        /// Joins the user's certificate names with "、" and no trailing separator: names A, B, C
        /// give "A、B、C", and an empty list gives "".
        /// </summary>
        public string GetCentificateUnder(string User_id)
        {
            string vals = "";
            int i = 1;
            IList<PRINOVIO_CertificateUsers> list = (IList<PRINOVIO_CertificateUsers>)ADOTKS_CertificateUsers.GetCertByUser_id(User_id);
            foreach (PRINOVIO_CertificateUsers model in list)
            {
                if (i == list.Count)
                {
                    vals += model.CertificateUsers_Name;
                }
                else
                {
                    vals += model.CertificateUsers_Name + "、";
                }
                i++;
            }
            return vals;
        }

        protected void lbtSearch_Click(object sender, EventArgs e)
        {
            // An empty search box does nothing, leaving the current rows as they are.
            if (!string.IsNullOrEmpty(txt_Search.Value))
            {
                string field = Searchwhere.Value;
                // Only the three dropdown column names are accepted, because field is placed
                // directly into the SQL text.
                if (field != "C_name" && field != "C_loginname" && field != "C_identitycard") return;
                // Quotes are doubled inside the N'' literal: C_name with O'Neil yields " and
                // C_name like N'%O''Neil%' ", and DataBind turns it into User_Name for the online
                // query.
                DataBind(" and " + field + " like N'%" + txt_Search.Value.Trim().Replace("'", "''") + "%' ");
                
            }
        }


    }
}
