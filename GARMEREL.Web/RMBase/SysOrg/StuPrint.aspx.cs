/*
 * Builds the table rows of a printable information sheet for the signed-in learner. binddate reads
 * the user's base record for name and sex. It then walks the user's extended property rows,
 * matching each Property_Control_ID against fixed keys to collect the values shown under the
 * ethnicity, birth date, education, title level, work-start, profession-start, unit and major-name
 * labels, plus a photo path. All values are appended to the public TableHtml builder as four table
 * rows.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GARMEREL.Busines;
using RM.Common.DotNetData;
using T1Dal;
using CalroTra.Dal;
using CalroTra.Models;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetBean;
using GARMEREL.Busines.IDAO;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.RMBase.SysOrg
{
    public partial class StuPrint : System.Web.UI.Page
    {
        /// <summary>
        /// binddate only appends to this builder and never clears it.
        /// </summary>
        public StringBuilder TableHtml = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request, so a postback leaves TableHtml empty.
            if (!IsPostBack)
            {
                binddate();
            }
        }
        public void binddate()
        {
            //学生信息打印
            string stu_name = "";
            string stu_sex = "";
            string stu_minzu = "";
            string stu_bornTime = "";
            string stu_whcd = "";
            string stu_xzcjb = "";
            string stu_zcgzTime = "";
            string stu_csyzTime = "";
            string stu_dw = "";
            string stu_zyName = "";
            string stu_stupicpath = "";
            RM_System_IDAO bll = new RM_System_Dal();
            ADOBase_UserInfo bllUser = new ADOBase_UserInfo();
            string userCode =  RequestSession.GetSessionUser().UserId;
            Base_UserInfo userInfo = bllUser.GetByKey(userCode.ToString());
            // User_Sex "0" maps to 女. Any other value, including an empty string, maps to 男.
            string xingbie = userInfo.User_Sex.Trim();
            if (xingbie == "0")
            {
                stu_sex = "女";
            }
            else
            {
                stu_sex = "男";
            }
            stu_name = userInfo.User_Name.Trim();
            // Each returned row pairs a property control id with this user's value. Ids that match
            // none of the checks below are ignored, and a later row with the same id overwrites an
            // earlier one.
            DataTable dtPro = bll.AppendProperty_Function(userCode.ToString());
            if (DataTableHelper.IsExistRows(dtPro))
            {
                foreach (DataRow dr in dtPro.Rows)
                {
                    string proId = dr["Property_Control_ID"].ToString().Trim();
                    string proValue = dr["PropertyInstance_Value"].ToString();
                    // The checks are separate ifs using case-sensitive Equals, so "MZ" would not
                    // match "mz".
                    if (proId.Equals("mz"))
                    {
                        stu_minzu = proValue.ToString().Trim();
                    }
                    if (proId.Equals("BirthDate"))
                    {
                        stu_bornTime = proValue.ToString().Trim();
                    }
                    if (proId.Equals("whcd"))
                    {
                        stu_whcd = proValue.ToString().Trim();
                    }
                    if (proId.Equals("xzcjb"))
                    {
                        stu_xzcjb = proValue.ToString().Trim();
                    }
                    if (proId.Equals("cjgzsjDate"))
                    {
                        stu_zcgzTime = proValue.ToString().Trim();
                    }
                    if (proId.Equals("cszyDate"))
                    {
                        stu_csyzTime = proValue.ToString().Trim();
                    }
                    if (proId.Equals("dw"))
                    {
                        stu_dw = proValue.ToString().Trim();
                    }
                    if (proId.Equals("zyName"))
                    {
                        stu_zyName = proValue.ToString().Trim();
                    }
                    if (proId.Equals("stupicpath"))
                    {
                        // The stored value is an HTML fragment. The path is cut from just after
                        // href=" up to the character before the first '>'. For <a
                        // href="/p/1.jpg">, hrefIdx is 3 and gtIdx is 18, so Substring(9, 8)
                        // returns /p/1.jpg.
                        string stupic_html = proValue.ToString().Trim();
                        int hrefIdx = stupic_html.IndexOf("href=");
                        int gtIdx = stupic_html.IndexOf(">");
                        // Requires href= to be present and the first '>' to sit at least 7
                        // characters after it. Otherwise the photo path stays empty and the img
                        // src is blank.
                        if (hrefIdx >= 0 && gtIdx - hrefIdx - 7 >= 0)
                        {
                            stu_stupicpath = stupic_html.Substring(hrefIdx + 6, gtIdx - hrefIdx - 7);
                        }
                    }
                }
            }
            // Every text value goes through HtmlEncode before it is placed in a cell or the img
            // src; stu_sex is one of two fixed strings. The photo cell spans the first three rows.
            TableHtml.Append(
                    "<tr class='a'><td width='17%' class='b'><p>姓名</p></td><td width='13%' class='c'><p>" + HttpUtility.HtmlEncode(stu_name) + "</p></td>" +
                    "                                                                                              <td width='12%' class='b'><p>性别</p></td><td width='16%' class='c'><p>" + stu_sex + "</p></td>" +
                    "                                                                                                   <td width='14%' class='b'><p>民族</p></td><td width='18%' class='c'><p>" + HttpUtility.HtmlEncode(stu_minzu) + "</p></td>" +
                    "                                                                                  <td width='10%' rowspan='3'><img width='100%' src='" + HttpUtility.HtmlEncode(stu_stupicpath) + "' id='stuimg'/></td></tr>" +
                    "                                                                       <tr class='a'><td class='b'><p>出生年月</p></td><td class='c'><p>" + HttpUtility.HtmlEncode(stu_bornTime) + "</p></td><td class='b'><p>文化程度</p></td><td class='c'>" + HttpUtility.HtmlEncode(stu_whcd) + "</td><td class='b'><p>现职称级别</p></td><td class='c'>" + HttpUtility.HtmlEncode(stu_xzcjb) + "</td></tr>" +
                    "                            <tr class='a'><td class='b'><p>参加工作时间</p></td><td colspan='2' class='c'><p>" + HttpUtility.HtmlEncode(stu_zcgzTime) + "</p></td><td class='b'><p>从事专业时间</p></td><td colspan='2' class='c'><p>" + HttpUtility.HtmlEncode(stu_csyzTime) + "</p></td></tr>" +
                    "                       <tr class='a'><td class='b'><p>单位</p></td><td colspan='3' class='c'><p>" + HttpUtility.HtmlEncode(stu_dw) + "</p></td><td class='b'><p>专业名称</p></td><td colspan='2' class='c'><p>" + HttpUtility.HtmlEncode(stu_zyName) + "</p></td></tr>"
                    );
        }
    }
}
