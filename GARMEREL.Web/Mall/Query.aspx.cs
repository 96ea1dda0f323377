/*
 * Shows the certificates held by the logged-in user, rendered into a site template and written
 * straight to the response. Page_Load first asks Mall_Index.CreateHtml for a URL keyed by the user
 * account and redirects if one comes back. It then loads the template, sends anonymous visitors to
 * the login page, and otherwise calls BindData. BindData fills the shared str field with one table
 * per certificate, and that text replaces the "<$List $>" tag before TemplateOver produces the
 * final page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Text;
using System.Data;
using System.Net.Security;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using com.yeepay.icc;
using System.Web.Security;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using com.yeepay.utils;

namespace GARMEREL.Web.Mall
{
    public class Query :System.Web.UI.Page
    {
        /// <summary>
        /// Shared between BindData, which clears and fills it, and Page_Load, which copies it into
        /// the template.
        /// </summary>
        public StringBuilder str = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            //url
            string HtmlUrl = Request.Url.ToString();
            //生成html
            CalroTra.Dal.Templates tem = new CalroTra.Dal.Templates();
            //获取当前配置模板
            string template = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("Template");
            System.Text.StringBuilder list = new StringBuilder();

            // The key is "Query" followed by the user account, or just "Query" without a session;
            // a non-empty returned URL redirects the visitor before the template is read.
            string url_login = Mall_Index.CreateHtml(list.ToString(), "Query", "Query" + (RM.Common.DotNetBean.RequestSession.GetSessionUser() == null ? "" : RM.Common.DotNetBean.RequestSession.GetSessionUser().UserAccount.ToString()));
            if (!string.IsNullOrEmpty(url_login))
            {
                Response.Redirect(url_login);
            }

            //获取模板
            list.Append(tem.HtmlCommon(Server.MapPath("/Template/" + template + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));

            // Response.Redirect ends the response, so anonymous visitors never reach TemplateOver
            // or the write below.
            if (RM.Common.DotNetBean.RequestSession.GetSessionUser() == null)
                Response.Redirect("/Frame/Login.aspx");
            else
            {
                // The account name is the search keyword, so the list shows the certificates found
                // for the current user's account.
                BindData(RM.Common.DotNetBean.RequestSession.GetSessionUser().UserAccount.ToString());
                list.Replace("<$List $>", str.ToString());
                tem.Add("userid", RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId);
            }
            string returnvalue = tem.TemplateOver(list.ToString());
            Response.Write(returnvalue);


            Response.End();
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="keywords"></param>
        /// <returns></returns>
        private string BindData(string keywords)
        {     
            // Clearing str keeps the output from an earlier call out of this result.
            str.Clear();

            List<CalroTra.Models.PRINOVIO_CertificateUsers> ListByKeywords = CalroTra.Dal.ADOTKS_CertificateUsers.GetListByKeywords(keywords);
            // A null or empty result produces a single warning block instead of any tables.
            if (ListByKeywords == null || ListByKeywords.Count < 1)
            {
                str.Append("<div class='notCert'><img src='/LiveTelecast/Images/Warning.png' class='notCertImg' alt=''>" 
                    + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_notzsinfo") + "</div>");
                return str.ToString();
            }
            foreach (var item in ListByKeywords)
            {
                string Organization_Name = "";

                // The organization names returned for the certificate holder are concatenated with
                // no separator.
                DataTable deptment = new GARMEREL.Busines.DAL.RM_UserInfo_Dal().InitStaffOrganizeName(item.CertificateUsers_UserId);
                if (deptment != null && deptment.Rows.Count > 0)
                {
                    foreach (DataRow dr in deptment.Rows)
                    {
                        Organization_Name += dr["Organization_Name"];
                    }
                }
                str.Append("<table class='tableCert'>");
                // The heading shows the certificate icon and name, linking to the detail page
                // keyed by the CertificateUsers_Id.
                str.AppendFormat(@"<thead><tr><td class='tdTitle' colspan='2'><img src='{2}' class='tdImg' alt=''/><a href='/Training/Certificate/Detail.aspx?key={0}' class='detailLink' target='_blank'>{1}</a></td></tr></thead><tbody>",
                  item.CertificateUsers_Id, item.PRINOVIO_Certificate.Certificate_Name, item.PRINOVIO_Certificate.Certificate_Icon);

                str.AppendFormat(@"<tr><td class='tdName'>" 
                    + RM.Common.DotNetConfig.LanguageHelper.GetKey("Certificate_name") + "：</td><td class='tdValue'><a href='/Training/Certificate/Detail.aspx?key={0}' class='detailLink' target='_blank'>{1}</a></td></tr>",
                    item.CertificateUsers_Id, item.PRINOVIO_Certificate.Certificate_Name);

                str.AppendFormat(@"<tr><td class='tdName'>" 
                    + RM.Common.DotNetConfig.LanguageHelper.GetKey("User_Name") + "：</td><td class='tdValue'>{0}</td></tr>", item.CertificateUsers_UserName);
                    
                str.AppendFormat(@"<tr><td class='tdName'>" 
                    + RM.Common.DotNetConfig.LanguageHelper.GetKey("Plan_useraccount") + "：</td><td class='tdValue'>{0}</td></tr>", item.CertificateUsers_AccountName);
                
                str.AppendFormat(@"<tr><td class='tdName'>" 
                        + RM.Common.DotNetConfig.LanguageHelper.GetKey("Certificate_Authority") + "</td><td class='tdValue'>{0}</td></tr>", item.PRINOVIO_Certificate.Certificate_Orgran);
                str.AppendFormat(@"<tr><td class='tdName'>"
                        + RM.Common.DotNetConfig.LanguageHelper.GetKey("Certificate_yhssbm") + "</td><td class='tdValue'>{0}</td></tr>", Organization_Name);
                str.AppendFormat(@"<tr><td class='tdName'>" 
                        + RM.Common.DotNetConfig.LanguageHelper.GetKey("certificate_zsnum") + "</td><td class='tdValue'>{0}</td></tr>", item.CertificateUsers_Number);
                // Both dates are formatted with the pattern stored under the localized "Date" key
                // and joined with "至".
                str.AppendFormat(@"<tr><td class='tdName'>"
                        + RM.Common.DotNetConfig.LanguageHelper.GetKey("Certificate_yxq") + "</td><td class='tdValue'>{0}至{1}</td></tr>",
                        item.CertificateUsers_Date.ToString(RM.Common.DotNetConfig.LanguageHelper.GetKey("Date")), item.CertificateUsers_EndDate.ToString(RM.Common.DotNetConfig.LanguageHelper.GetKey("Date")));
                    str.AppendFormat(@"</tbody></table>");
                
            }


            // Returns the same text that str now holds.
            return str.ToString();
       }
        
        
    }
}
