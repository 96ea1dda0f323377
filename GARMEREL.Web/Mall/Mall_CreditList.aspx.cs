/*
 * Renders a paged credit ranking. It loads the page's HTML template, finds a <$MyList(...)
 * MyList$> marker and replaces it with one filled row per record from ADOTKS_Credit, followed by
 * closing table tags and pager HTML. The marker text holds the page size and, after the first
 * comma, a row pattern with [Num], [Name] and [credit] placeholders. The signed-in user's own row
 * shows the name inside a red div. The HTML is written directly and the response is ended.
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
using RM.Common.DotNetUI;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using CalroTra.Dal;

    namespace GARMEREL.Web.Mall
    {
        public partial class Mall_CreditList : System.Web.UI.Page, IRequiresSessionState
        {
            protected void Page_Load(object sender, EventArgs e)
            {
                string url = Request.Url.ToString();
                Templates temp = new Templates();
                string template = ConfigHelper.GetAppSettings("Template");
                StringBuilder sb = new StringBuilder();
                // The template file comes from the last URL segment with "aspx" swapped for "htm".
                // For example, a request ending in Mall_CreditList.aspx reads /Template/<Template
                // setting>/Mall_CreditList.htm.
                sb.Append(temp.HtmlCommon(Server.MapPath("/Template/" + template + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm"))));
                int startIndex = sb.ToString().IndexOf("<$MyList");

                string usercode = RequestSession.GetSessionUser().UserId.ToString();

                if (startIndex > 0)
                {
                    // Skips the 9 characters of "<$MyList(" and stops before ") MyList$>". For
                    // example, "<$MyList(10,<tr>…</tr>) MyList$>" yields "10,<tr>…</tr>".
                    string _str = sb.ToString().Substring(startIndex + 9, sb.ToString().IndexOf(") MyList$>") - startIndex - 9);
                
                    string pagesize = "";
                    string template_str = "";
                    string _fields = "";
                    // Only the first comma splits, so "10,<td>[Num]</td>,<td>[Name]</td>" gives
                    // page size "10" and keeps the rest, commas included, as the pattern. With no
                    // comma, the whole text is the page size and each row renders as an empty
                    // string.
                    if (_str.Split(',').Length > 1)
                    {
                        pagesize = _str.Split(',')[0];
                        _fields = _str.Substring(_str.IndexOf(",") + 1);
                    }
                    else
                    {
                        pagesize = _str;
                    }
                    int pageindex = Request["page"] == null ? 1 : Convert.ToInt32(Request["page"]);
                    int total = 0;//总记录数
                    string items = "";

                    // total is filled through ref with the overall record count, which later sizes
                    // the pager.
                    DataTable credit = new ADOTKS_Credit().GetCreateByUserId(int.Parse(pagesize), pageindex, ref total);

                    //获取积分
                    int num = (pageindex - 1) * (int.Parse(pagesize)) + 1;
                
                    // Rank numbers continue across pages: with page size 10, page 3 starts at
                    // (3-1)*10+1 = 21, and num rises by one per row.
                    if (credit != null && credit.Rows.Count > 0)
                    {
                        foreach (DataRow Dr in credit.Rows)
                        {
                            if (Dr["User_id"].ToString() == usercode)
                            {
                                items += _fields.Replace("[Num]", num.ToString())
                                .Replace("[Name]", "<div style='color:red'>"+HttpUtility.HtmlEncode(Dr["User_Name"].ToString())+"</div>")
                                .Replace("[credit]", Dr["credit"].ToString());
                            }
                            else
                            {
                                items += _fields.Replace("[Num]", num.ToString())
                                .Replace("[Name]", HttpUtility.HtmlEncode(Dr["User_Name"].ToString()))
                                .Replace("[credit]", Dr["credit"].ToString());
                            }
                            num++;
                        }
    
                    }
                    else
                    {
                        // When no rows come back, a single row is rendered with the localized
                        // "Null" text in all three placeholders.
                        items += _fields.Replace("[Num]", LanguageHelper.GetKey("Null"))
                        .Replace("[Name]", LanguageHelper.GetKey("Null"))
                        .Replace("[credit]", LanguageHelper.GetKey("Null"));
                    }
                    PageDown pagedown = new PageDown();
                    items += "</tbody><div class='clear'></div></table>";
                    items += pagedown.getfanye(int.Parse(pagesize), total);
                    sb.Replace("<$MyList(" + _str + ") MyList$>", items);
                }
                Response.Write(sb);
                Response.End();
            }
        }
    }
