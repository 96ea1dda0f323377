/*
 * Shows and saves the Member_Main form. On every request the input markup comes from WinForms, and
 * a hidden aud field marks the mode: A for adding, or U with the record's Member_ID for editing. A
 * post with more than two fields is read back. Its i_ and box_ fields are gathered into BamForm
 * entries and turned into an INSERT or UPDATE with bracketed column names and quoted values. The
 * statement runs through ZhixingSQL and is answered with an alert script that returns to
 * Member_List.aspx. Other requests carrying a Member_ID build an encrypted single-row SELECT that
 * formajax hands to the page's GetInput script.
 */
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.Model;
using System;
using System.Collections.Generic;

namespace GARMEREL.Web.Member
{
public class Member_From : GARMEREL.Web.App_Code.PageBase
{
    protected GARMEREL.Web.UserControl.LoadButton LoadButton1;
    public string myform = "";
    public string formajax = "";
    public string add = "";
    public string windowsname = "Member_Main";

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // The same window name and fun code drive GetInput here and GetInputName in the detail
            // branch, so the form fields and the selected columns come from one definition.
            string fun = "<1001>";
            WinForms win = new WinForms();
            //获取表单
            string html = "";
            myform = win.GetInput(windowsname, fun, out html);

            // A Member_ID in the query string marks an edit: aud becomes U, and the ID is carried
            // back HTML-encoded in a hidden field. Otherwise aud is A for a new record.
            if (Request.QueryString["Member_ID"] != null)
            {
                myform += "<input type=\"hidden\" id=\"aud\" name=\"aud\" value=\"U\" /><input type=\"hidden\" id=\"Member_ID\" name=\"Member_ID\" value=\"" + Server.HtmlEncode(Request.QueryString["Member_ID"].ToString()) + "\" />";
            }
            else
            {
                myform += "<input type=\"hidden\" id=\"aud\" name=\"aud\" value=\"A\" />";
            }

            #region 修改 和 增加  添加及修改时使用

            // Only a post with more than two fields is handled as a save; anything else, including
            // a plain GET, goes to the detail branch in the matching else below.
            if (Request.Form.Count > 2)
            {
                List<BamForm> formlist = new List<BamForm>();
                #region 组织输入数据
                for (int ii = 0; ii < Request.Form.Keys.Count; ii++)
                {

                    #region -- 文本框

                    // Text inputs are posted as i_{column}; the two-character prefix is stripped,
                    // so i_Phone saves into the Phone column.
                    if (Request.Form.Keys[ii].StartsWith("i_"))
                    {
                        BamForm item = new BamForm();
                        item.BF_Name = Request.Form.Keys[ii].Substring(2);
                        item.BF_Value = Request.Form[ii].ToString();
                        formlist.Add(item);
                    }

                    #endregion

                    #region checkbox类型

                    // Checkbox groups are posted as box_{column}. If an entry with that column
                    // name is already in the list, this value plus a comma is appended to the
                    // entry at the same index and nothing new is added; otherwise the value
                    // becomes its own entry.
                    if (Request.Form.Keys[ii].StartsWith("box_"))
                    {
                        BamForm item = new BamForm();
                        item.BF_Name = Request.Form.Keys[ii].Substring(4);
                        item.BF_Value = Request.Form[ii].ToString();

                        #region 拼接checkbox值
                        int count = 0;
                        int no = 0;
                        foreach (BamForm from in formlist)
                        {
                            if (from.BF_Name == item.BF_Name)
                            {
                                BamForm myitem = formlist[count];
                                myitem.BF_Value += item.BF_Value + ",";
                                no++;
                            }
                            count++;
                        }
                        if (no == 0)
                        {
                            formlist.Add(item);
                        }
                        #endregion
                    }

                    #endregion

                }
                #endregion
                // aud selects the operation: A inserts, U updates, and any other value does
                // nothing.
                if (Request.Form["aud"] != null)
                {
                    if (Request.Form["aud"].ToString() == "A")
                    {
                        #region 插入

                        string sqlstr = "";
                        string fie = "";
                        string val = "";

                        foreach (BamForm item in formlist)
                        {
                            BamForm itemdetail = item;

                            // Column names are bracketed with ] doubled, and values are quoted
                            // with ' doubled, before being spliced into the statement.
                            fie = fie + "[" + itemdetail.BF_Name.Replace("]", "]]") + "],";
                            val = val + "'" + itemdetail.BF_Value.Replace("'", "''") + "',";

                            // A Member_Name column also adds a PYSimple column holding the name's
                            // pinyin. It is appended right after the name in both lists, so
                            // columns and values stay aligned.
                            if (itemdetail.BF_Name == "Member_Name")
                            {
                                //拼音生成
                                fie += "PYSimple,";
                                PinyinHelper pinyin = new PinyinHelper();
                                val = val + "'" + pinyin.mkPinyinString(itemdetail.BF_Value).Replace("'", "''") + "',";

                            }
                        }

                        // The trailing commas are cut off, and the row gets a new GUID key plus
                        // the session user's ID and name. A lone i_Phone=123 gives
                        // (Member_ID,UserID,UserName,[Phone]) values ('{guid}','{user id}','{user
                        // name}','123'). With no collected fields the Substring length is -1 and
                        // throws, which the outer catch reports.
                        sqlstr = "(Member_ID,UserID,UserName," + fie.Substring(0, fie.Length - 1) + ") values ('" + CommonHelper.GetGuid + "','" + RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId + "','" + RM.Common.DotNetBean.RequestSession.GetSessionUser().UserName.ToString().Replace("'", "''") + "'," + val.Substring(0, val.Length - 1) + ")";

                        string sql = "INSERT INTO Member_Main " + sqlstr;

                        // ZhixingSQL's boolean result picks the success or failure alert; both
                        // send the browser back to Member_List.aspx.
                        bool ff = win.ZhixingSQL(sql);
                        if (ff)
                        {
                            Response.Write("<script>alert('增加成功！');window.location = 'Member_List.aspx';</script>");
                        }
                        else
                        {
                            Response.Write("<script>alert('增加失败！');window.location = 'Member_List.aspx';</script>");
                        }

                        #endregion
                    }
                    else if (Request.Form["aud"].ToString() == "U")
                    {
                        #region 更新

                        string sqlstr = "";

                        foreach (BamForm item in formlist)
                        {
                            BamForm itemdetail = item;

                            // Each field becomes [column]='value', with the same escaping as the
                            // insert.
                            sqlstr = sqlstr + "[" + itemdetail.BF_Name.Replace("]", "]]") + "]='" + itemdetail.BF_Value.Replace("'", "''") + "',";

                            if (itemdetail.BF_Name == "Member_Name")
                            {
                                //拼音生成
                                PinyinHelper pinyin = new PinyinHelper();
                                sqlstr = sqlstr + "PYSimple='" + pinyin.mkPinyinString(itemdetail.BF_Value).Replace("'", "''") + "'" + ",";
                            }
                        }

                        if (Request.Form["Member_ID"] != null)
                        {
                            // The trailing comma is swapped for a space before the text replaces
                            // [*] in the UPDATE template. The Member_ID condition is then appended
                            // after WHERE 1=1.
                            sqlstr = sqlstr.Substring(0, sqlstr.Length - 1) + " ";

                            string queryString = " and Member_ID='" + Request.Form["Member_ID"].ToString().Replace("'", "''") + "'";

                            string sql = "UPDATE Member_Main SET [*] WHERE 1=1 ".Replace("[*]", sqlstr) + queryString;

                            bool ff = win.ZhixingSQL(sql);
                            if (ff)
                            {
                                queryString = queryString.Replace(" and ", "&").Replace("'", "");
                                Response.Write("<script>alert(\"编辑成功！\");window.location = 'Member_List.aspx';</script>");

                            }
                            else
                            {
                                Response.Write("<script>alert('编辑失败！');window.location = 'Member_List.aspx';</script>");
                            }
                        }
                        else
                        {
                            // Without a posted Member_ID no statement runs, and only an alert is
                            // written.
                            Response.Write("<script>alert('缺少主键参数！');</script>");
                        }

                        #endregion
                    }
                    else
                    {
                    }
                }
            }

            #endregion

            else
            {
                #region 详细

                string querystr = "";
                // Only the Member_ID query key builds a statement: a single-row SELECT of the
                // form's columns for that ID, with quotes doubled.
                for (int ii = 0; ii < Request.QueryString.Keys.Count; ii++)
                {

                    if (Request.QueryString.Keys[ii].ToString() == "Member_ID")
                    {
                        querystr = "SELECT  top 1 " + win.GetInputName(windowsname, fun) + " FROM Member_Main WHERE  Member_ID='" + Request.QueryString[ii].Replace("'", "''") + "'";
                    }

                }


                if (querystr != "")
                {
                    // The query text is DES-encrypted and embedded in a GetInput script call that
                    // formajax carries into the markup.
                    formajax = "GetInput('" + RM.Common.DotNetEncrypt.DESEncrypt.Encrypt(querystr, "YOUR_KEY") + "');";
                }

                #endregion
            }


        }

        catch (Exception ex)
        {
            // Any exception, including the Substring failures above, is written to the response as
            // its full text instead of an alert.
            Response.Write(ex.ToString());
        }
    }
}
}
