/*
 * Imports campaign participants from an uploaded Excel workbook into PRINOVIO_CampaignPeople for
 * the campaign whose id arrives in the "id" request value. Page_Load captures that id. Save_Click
 * saves the upload to a temp file and reads Sheet1 into the shared dt table. It then checks each
 * row against the database and against the other rows (through CountPhone), and copies valid rows
 * into an import table that is bulk-inserted in one call. Rejected rows collect in ErrorTable
 * through Verification; when any exist, the page streams them back as an .xls download through
 * ToExcel instead of showing a success alert.
 */
using System;
using System.Data;
using System.Text;
using System.IO;
using System.Web.UI;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetEncrypt;
using RM.Common.DotNetCode;
using RM.DataBase;
using RM.Common.DotNetUI;
using GARMEREL.Busines;
using System.Collections;
using System.Collections.Generic;
using RM.DataBase.DataBase.SqlServer;

using System.Web;
using System.Web.UI.WebControls;


namespace GARMEREL.Web.Training.Campaign
{
    public partial class InportCampaignPeople : System.Web.UI.Page
    {
        /// <summary>
        /// Database helper used only for the single SqlBulkCopyImport call at the end of
        /// Save_Click.
        /// </summary>
        private IDbHelper idb = new SqlServerHelper("");
        /// <summary>
        /// Rows read from Sheet1 of the uploaded workbook. Save_Click fills it, and CountPhone
        /// scans it again for every row, so it must be loaded before any validation runs.
        /// </summary>
        private DataTable dt = new DataTable();
        /// <summary>
        /// Holds rows that failed validation: their phone, name and sex plus an error message. Its
        /// columns are added in Save_Click, so Verification only works after that point.
        /// </summary>
        private DataTable ErrorTable = new DataTable();
        private string cid;
        /// <summary>
        /// Public flag set to 1 when rejected rows are returned as a download; otherwise it stays
        /// 0.
        /// </summary>
        public int fl = 0;

        /// <summary>
        /// Queried once per spreadsheet row to find an existing participant with the same campaign
        /// and phone number.
        /// </summary>
        private ADOTKS_CampaignPeople acpdal = new ADOTKS_CampaignPeople();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Read on every request, including the postback that runs Save_Click. That handler
            // uses it both in the duplicate query and as each imported row's Campaign_Id.
            cid = Request["id"];
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            HttpPostedFile f = file.PostedFile;
            if (f != null)
            {
                string sFileName = f.FileName;
                // Some browsers send the full client path. For "C:\Users\x\list.xlsx", cutting at
                // the last backslash leaves "list.xlsx", and Path.GetFileName then strips any
                // forward-slash path as well.
                if (sFileName.Contains(@"\"))
                {
                    sFileName = sFileName.Substring(sFileName.LastIndexOf("\\") + 1);
                }
                sFileName = Path.GetFileName(sFileName);

                // The upload is stored in the temp folder under a fresh GUID name, so concurrent
                // uploads never share a file. Only the original extension is kept, so ".xlsx"
                // stays ".xlsx".
                string sValue = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                sValue += Path.GetExtension(sFileName);
                file.PostedFile.SaveAs(sValue);
                dt = ExcelToDS(sValue);
                //数据表结构体
                DataTable importTable = new DataTable();
                // Defines the target table for the bulk import. Phone, password, name and sex
                // columns are added only when the sheet has the matching Chinese heading, so the
                // imported column set follows the spreadsheet's layout.
                importTable.TableName = "PRINOVIO_CampaignPeople";
                importTable.Columns.Add("CampaignPeople_Id", System.Type.GetType("System.String"));
                importTable.Columns.Add("Campaign_Id", System.Type.GetType("System.String"));
                importTable.Columns.Add("DeleteMark", System.Type.GetType("System.String"));
                importTable.Columns.Add("CampaignPeople_Flag", System.Type.GetType("System.String"));
                if (dt.Columns.Contains("手机号"))
                {
                    importTable.Columns.Add("CampaignPeople_No", System.Type.GetType("System.String"));
                }
                if (dt.Columns.Contains("密码"))
                {
                    importTable.Columns.Add("CampaignPeople_Pwd", System.Type.GetType("System.String"));
                }
                if (dt.Columns.Contains("姓名"))
                {
                    importTable.Columns.Add("CampaignPeople_Name", System.Type.GetType("System.String"));
                }
                if (dt.Columns.Contains("性别"))
                {
                    importTable.Columns.Add("CampaignPeople_sex", System.Type.GetType("System.String"));
                }
                importTable.Columns.Add("CampaignPeople_remark", System.Type.GetType("System.String"));

                // One row object serves as a buffer. Each valid record overwrites its fields, and
                // Rows.Add(ItemArray) copies those values into a new row, so the buffer itself is
                // never attached to the table.
                DataRow importRow = importTable.NewRow();
                // The error table always has phone, name, sex and message columns, whatever
                // columns the sheet has.
                ErrorTable.Columns.Add("手机号", System.Type.GetType("System.String"));
                ErrorTable.Columns.Add("姓名", System.Type.GetType("System.String"));
                ErrorTable.Columns.Add("性别", System.Type.GetType("System.String"));
                ErrorTable.Columns.Add("错误信息", System.Type.GetType("System.String"));
                try
                {
                    foreach (DataRow item in dt.Rows)
                    {
                        bool cw = false;
                        string err = "";
                        try
                        {
                            // Looks up an existing participant with this campaign id and phone
                            // number. Spaces are removed and single quotes are doubled inside the
                            // SQL literals, and any match marks the row as already stored.
                            IList acplist = acpdal.GetAll(" and Campaign_Id = '" + cid.Trim().Replace("'", "''") + "' and CampaignPeople_No = '" + item["手机号"].ToString().Replace(" ", "").Trim().Replace("'", "''") + "'");
                            if (acplist.Count > 0)
                            {
                                err += " [数据库中存在此数据] ";
                                cw = true;
                            }
                        }
                        catch (Exception)
                        {
                            // A failed lookup does not reject the row by itself; the checks below
                            // still decide.
                            cw = false;
                        }

                        // CountPhone counts this row too, so a count above 1 means the number
                        // appears elsewhere in the sheet, and every copy, the first included, is
                        // rejected. The number must also be exactly 11 characters once spaces are
                        // gone; for example, "138 0000 0000" becomes 11 characters and passes.
                        if (CountPhone(item["手机号"].ToString().Replace(" ", "")) > 1 || item["手机号"].ToString().Replace(" ", "").Trim().Length != 11)
                        {
                            err += " [手机号重复或手机号错误] ";
                            cw = true;
                        }
                        // A name made only of spaces counts as empty.
                        if (string.IsNullOrEmpty(item["姓名"].ToString().Replace(" ", "")))
                        {
                            err += " [姓名为空] ";
                            cw = true;
                        }
                        // Messages accumulate, so one row can carry several bracketed errors. For
                        // example, a number already in the database that also has 10 digits gets
                        // both messages.
                        if (cw)
                        {
                            Verification(item, err);//存储错误数据
                        }
                        else
                        {
                            // Each imported row gets its own new participant id.
                            string guid = CommonHelper.GetGuid;
                            importRow["CampaignPeople_Id"] = guid;//人员id
                            importRow["Campaign_Id"] = cid;//活动id
                            importRow["DeleteMark"] = "1";//删除标志
                            importRow["CampaignPeople_Flag"] = "0";
                            if (dt.Columns.Contains("手机号"))
                            {
                                importRow["CampaignPeople_No"] = item["手机号"].ToString().Replace(" ", "");//手机
                            }
                            if (dt.Columns.Contains("密码"))
                            {
                                // The password is stored only as its Md5Helper hash, taken after
                                // spaces are removed.
                                importRow["CampaignPeople_Pwd"] = Md5Helper.MD5(item["密码"].ToString().Replace(" ", ""), 32);//密码
                            }
                            if (dt.Columns.Contains("姓名"))
                            {
                                importRow["CampaignPeople_Name"] = item["姓名"].ToString().Replace(" ", "");//姓名
                            }
                            if (dt.Columns.Contains("性别"))
                            {
                                importRow["CampaignPeople_sex"] = item["性别"].ToString().Replace(" ", "");//性别
                            }
                            importRow["CampaignPeople_remark"] = "活动人员";
                            // Adding the ItemArray creates a fresh row from the buffer's current
                            // values.
                            importTable.Rows.Add(importRow.ItemArray);
                        }

                    }
                }
                catch (Exception ex)
                {
                    // If reading fails partway, the error is written to the response, but rows
                    // collected up to that point are still bulk-imported below.
                    Response.Write("读取数据错误：" + ex.ToString());
                }
                try
                {
                    // All valid rows go to the database in one bulk call; rows rejected during
                    // validation are never sent.
                    bool flag = idb.SqlBulkCopyImport(importTable);
                    if (flag)
                    {
                        // When rows were rejected, the response becomes the error workbook instead
                        // of a success alert. It is named after the upload with "error" appended,
                        // so "people.xlsx" gives "peopleerror.xls".
                        if (ErrorTable.Rows.Count > 0 && ErrorTable != null)
                        {
                            fl = 1;
                            string excelname = "";
                            if (sFileName.Contains("."))
                            {
                                excelname = sFileName.Substring(0, sFileName.LastIndexOf("."));
                            }
                            else
                            {
                                excelname = sFileName;
                            }
                            ToExcel(ErrorTable, excelname + "error");
                        }
                        else
                        {
                            ShowMsgHelper.AlertMsg("操作成功！");
                        }
                    }
                    else
                    {
                        ShowMsgHelper.Alert_Error("操作失败！");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write("导入数据库时错误：" + ex.ToString());
                }
            }
            else
            {
                ShowMsgHelper.Alert_Error("文件不能为空！");
            }
           
        }

        /// <summary>
        /// Counts the rows in dt whose phone, with spaces removed, equals the given value. It runs
        /// once per row, so validation costs rows squared comparisons: 200 rows make 40,000.
        /// </summary>
        private int CountPhone(string phone)
        {
            int n = 0;
            foreach (DataRow r in dt.Rows)
            {
                if (r["手机号"].ToString().Replace(" ", "") == phone)
                {
                    n++;
                }
            }
            return n;
        }

        /// <summary>
        /// Copies a rejected row's phone, name and sex (spaces removed) and its trimmed message
        /// into ErrorTable. This requires the sheet to have the sex column, because that cell is
        /// read directly.
        /// </summary>
        private void Verification(DataRow item, string err)
        {
            DataRow dr = ErrorTable.NewRow();
            dr["手机号"] = item["手机号"].ToString().Replace(" ", "");
            dr["姓名"] = item["姓名"].ToString().Replace(" ", "");
            dr["性别"] = item["性别"].ToString().Replace(" ", "");
            dr["错误信息"] = err.Trim();
            ErrorTable.Rows.Add(dr);
        }

        /// <summary>
        /// Reads only the worksheet named Sheet1.
        /// </summary>
        private DataTable ExcelToDS(string Path)
        {
            DataTable ds = ExcelHelper.ExcelToDataSet("Sheet1", Path);
            return ds;
        }

        /// <summary>
        /// Sends the table as an HTML table under an .xls file name, which Excel opens as a
        /// spreadsheet. The file name is URL-encoded as UTF-8 so Chinese names survive the header.
        /// </summary>
        public void ToExcel(DataTable dt,string tablename)
        {
            DataGrid dg = new DataGrid();
            dg.DataSource = dt;
            dg.DataBind();
            HttpContext.Current.Response.Charset = "GB2312";
            string fileName = HttpUtility.UrlEncode(tablename.Trim(), Encoding.UTF8);
            string attachment = "attachment;filename=" + fileName + ".xls";
            //数据格式 xsl
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.UTF8;
            HttpContext.Current.Response.ContentType = "application/ms-excel";
            HttpContext.Current.Response.AppendHeader("content-disposition", attachment);
            System.IO.StringWriter sw = new System.IO.StringWriter();
            HtmlTextWriter htw = new HtmlTextWriter(sw);
            dg.RenderControl(htw);
            HttpContext.Current.Response.Write("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
            // The "@" number format makes Excel treat every cell as text, so 11-digit phone
            // numbers are not turned into numbers or scientific notation.
            string style = "<style>td{mso-number-format:\"\\@\";}</style>";
            HttpContext.Current.Response.Write(style);
            HttpContext.Current.Response.Write("</head><body>");
            HttpContext.Current.Response.Write(sw);
            HttpContext.Current.Response.Write("</body></html>");
            // Ending the response here keeps anything else the page would render out of the
            // downloaded file.
            HttpContext.Current.Response.End();
        }
    }
}
