/*
 * Renders the session user's paged credit history into the template. The template holds a block
 * "<$MyList(first,rowPattern) MyList$>". The code splits out the first comma-separated value and
 * the row pattern, fetches one page of credit records, repeats the pattern per row and appends
 * closing tags and the pager. It then replaces the whole block and fills <$SUM$> with the total.
 * Without a session user or the block, the template is written unchanged and TemplateOver is never
 * called.
 */
using System;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using RM.Common.DotNetConfig;
using CalroTra.Dal;
using RM.Common.DotNetBean;
using System.Data;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;
namespace GARMEREL.Web.Mall
{
    public class Mall_MyCredit : System.Web.UI.Page, IRequiresSessionState
    {
        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            Templates html = new Templates();//模板处理类
            string model = ConfigHelper.GetAppSettings("Template");
            #region   //头部以及底部链接
            StringBuilder temp = new StringBuilder();
            temp.Append(html.HtmlCommon(Server.MapPath("/Template/" + model + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm"))));
            //替换公共模板控制器
            #endregion

            #region 解压表格
            int ListStart = temp.ToString().IndexOf("<$MyList");
           
            if (RequestSession.GetSessionUser() != null)
            {
                if (ListStart > 0)
                {
                    // ListStart + 9 skips the nine characters of "<$MyList(". For
                    // "<$MyList(10,<tr>..</tr>) MyList$>" this gives "10,<tr>..</tr>".
                    string ss = temp.ToString().Substring(ListStart + 9, temp.ToString().IndexOf(") MyList$>") - ListStart - 9);
                    string pagenumber = "";//解析出分页
                    string list = "";//解析出表格内容
                    // Only the first comma splits, so commas inside the row pattern are kept. With
                    // no comma the pattern is empty and rows add nothing.
                    if (ss.Split(',').Length > 1)
                    {
                        pagenumber = ss.Split(',')[0];
                        list = ss.Substring(ss.IndexOf(",") + 1);
                    }
                    else
                    {
                        pagenumber = ss;
                    }
                    // The page defaults to 1, and a non-numeric "page" value makes Convert.ToInt32
                    // throw. The lookup fills count by ref for the pager.
                    int num = Request["page"] == null ? 1 : Convert.ToInt32(Request["page"]);
                    int count = 0;
                    string f = "";
                    string sum = "";
                  
                   DataTable  CoursewareTypeList = (new CalroTra.Dal.ADOTKS_Credit()).GetCreditByPage(RequestSession.GetSessionUser().UserId.ToString(), int.Parse(pagenumber), num, ref count);

                   if (CoursewareTypeList != null && CoursewareTypeList.Rows.Count > 0)
                   {
                       // The total is read from the first row's "sum" column.
                       sum = CoursewareTypeList.Rows[0]["sum"].ToString();
                       foreach (DataRow dr in CoursewareTypeList.Rows)
                       {
                           // Each row fills the [date], [credit] and [Explain] placeholders of the
                           // pattern.
                           f += list.Replace("[date]", dr["Credit_date"].ToString()).Replace("[credit]", dr["credit"].ToString()).Replace("[Explain]", dr["CreditExplain"].ToString());
                       }
                   }
                   else
                   {
                       // With no records, one pattern copy is emitted with only [date] replaced;
                       // the other placeholders stay literal.
                       f += list.Replace("[date]",LanguageHelper.GetKey("Null")??"");
                   }
                    PageDown pagehelp = new PageDown();
                    // These closing tags assume the template's own text before the block opens the
                    // table and its tbody.
                    f+="</tbody><div class='clear'></div></table>";
                    f += pagehelp.getfanye(int.Parse(pagenumber), count);
                    // The block is rebuilt from ss so the replacement matches the exact template
                    // text.
                    temp.Replace("<$MyList(" + ss + ") MyList$>", f);

                    // With no records, sum stays empty and only the label and colon appear.
                    temp.Replace("<$SUM$>", LanguageHelper.GetKey("Mylearn-MyCredit")+":"+sum );
                }
            }
            #endregion

            Response.Write(temp);
            Response.End();
        }
    }
}
