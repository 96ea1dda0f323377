/*
 * Builds an HTML table of one certificate holder's details into the public str builder, which the
 * page markup outputs. The record comes from the key query value, and a missing record yields only
 * a not-found message. The holder's department names are looked up separately, and a QR image is
 * appended when its file exists on disk.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Training.Certificate
{
    /// <summary>
    /// 证书详情: 一位持证人的证书 (key = CertificateUsers_Id), 证书查询 (Mall/Query) 的链接和证书二维码 (Report 自动认证时生成) 指向这里
    /// </summary>
    public class Detail : System.Web.UI.Page
    {
        public StringBuilder str = new StringBuilder();

        protected void Page_Load(object sender, EventArgs e)
        {
            PRINOVIO_CertificateUsers item = ADOTKS_CertificateUsers.GetCertById(Request["key"]);
            if (item == null)
            {
                str.Append("<div class='notCert'>" + LanguageHelper.GetKey("Mall_notzsinfo") + "</div>");
                return;
            }
            string Organization_Name = "";
            // Department names are appended with no separator, so a user in departments "Sales"
            // and "HR" shows "SalesHR".
            DataTable deptment = new GARMEREL.Busines.DAL.RM_UserInfo_Dal().InitStaffOrganizeName(item.CertificateUsers_UserId);
            if (deptment != null && deptment.Rows.Count > 0)
            {
                foreach (DataRow dr in deptment.Rows)
                {
                    Organization_Name += dr["Organization_Name"];
                }
            }
            str.Append("<table class='tableCert'><tbody>");
            Row(LanguageHelper.GetKey("Certificate_name") + "：", item.PRINOVIO_Certificate.Certificate_Name);
            Row(LanguageHelper.GetKey("User_Name") + "：", item.CertificateUsers_UserName);
            Row(LanguageHelper.GetKey("Plan_useraccount") + "：", item.CertificateUsers_AccountName);
            Row(LanguageHelper.GetKey("Certificate_Authority"), item.PRINOVIO_Certificate.Certificate_Orgran);
            Row(LanguageHelper.GetKey("Certificate_yhssbm"), Organization_Name);
            Row(LanguageHelper.GetKey("certificate_zsnum"), item.CertificateUsers_Number);
            // Both dates use the Date format string from the language resources and are joined as
            // "start至end".
            Row(LanguageHelper.GetKey("Certificate_yxq"), item.CertificateUsers_Date.ToString(LanguageHelper.GetKey("Date")) + "至" + item.CertificateUsers_EndDate.ToString(LanguageHelper.GetKey("Date")));
            str.Append("</tbody></table>");
            //自动认证发的证书带二维码
            string qr = "/Resources/zhengshu/Images/" + item.CertificateUsers_Id + ".png";
            // The image path is keyed by CertificateUsers_Id. When the file is absent, no image
            // tag is written.
            if (System.IO.File.Exists(Server.MapPath(qr)))
            {
                str.Append("<img src='" + qr + "' class='certQr' alt='' />");
            }
        }

        private void Row(string name, string value)
        {
            // Every value is HTML-encoded, with null written as empty. Label text is written as
            // is.
            str.AppendFormat("<tr><td class='tdName'>{0}</td><td class='tdValue'>{1}</td></tr>", name, HttpUtility.HtmlEncode(value ?? ""));
        }
    }
}
