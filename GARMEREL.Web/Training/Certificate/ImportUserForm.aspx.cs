/*
 * Imports certificate holders from an uploaded Excel workbook into PRINOVIO_CertificateUsers.
 * Save_Click saves the upload under /Resources/ and reads Sheet1 through ExcelToDS. Each
 * spreadsheet row is matched to a user by login name and full name. Matched rows are filled from
 * the certificate named by the "key" query value and collected into a DataTable whose columns
 * mirror the target table. The whole table is written in one bulk copy, and the reported message
 * compares rows read with rows imported.
 */
using RM.DataBase.DataBase.SqlServer;
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetCode;
using RM.Common.DotNetUI;
using RM.DataBase;
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.OleDb;
using CalroTra.Dal;
using CalroTra.Models;
namespace GARMEREL.Web.Training.Certificate
{
    public partial class ImportUserForm : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            // site is handed to ExcelToDS, which does not use it.
            string site = Request["site"];
            HttpPostedFile File23 = file.PostedFile;
            IDbHelper sql = new SqlServerHelper("");
            if (File23 != null)
            {
                string fileName = System.IO.Path.GetFileName(File23.FileName);
                string fileExt = System.IO.Path.GetExtension(fileName).ToLower();
                // The comparison is on the lower-cased extension, so ".XLSX" is accepted as well.
                if (fileExt != ".xls" && fileExt != ".xlsx")
                {
                    ShowMsgHelper.Alert_Error("操作失败！");
                    return;
                }
                if (fileName.Contains("\\"))
                {
                    // Keeps only the text after the last backslash, so the saved name carries no
                    // client folder part.
                    fileName = fileName.Substring(fileName.LastIndexOf("\\") + 1, fileName.Length - (fileName.LastIndexOf("\\") + 1));
                }
                string FilePath = System.Web.HttpContext.Current.Server.MapPath("/Resources/");
                FilePath = FilePath + fileName;
                // SaveAs writes to /Resources/ under the client's file name, replacing any earlier
                // upload with the same name.
                File23.SaveAs(FilePath);
                DataTable ExcelData = ExcelToDS(FilePath, site);
                DataTable datatable = new DataTable();

                // Count is the number of spreadsheet rows read. ImpCount later counts only the
                // rows that were matched.
                int Count = ExcelData.Rows.Count;
                int ImpCount = 0;
                // The table name and columns set here describe the target of the bulk copy below.
                datatable.TableName = "PRINOVIO_CertificateUsers";
                datatable.Columns.Add("CertificateUsers_Id", Type.GetType("System.String"));
                datatable.Columns.Add("CertificateUsers_Name", Type.GetType("System.String"));
                datatable.Columns.Add("CertificateUsers_UserName", Type.GetType("System.String"));
                datatable.Columns.Add("CertificateUsers_UserId", Type.GetType("System.String"));
                datatable.Columns.Add("CertificateUsers_AccountName", Type.GetType("System.String"));
                datatable.Columns.Add("CertificateUsers_Number", Type.GetType("System.String"));
                datatable.Columns.Add("DeleteMark", Type.GetType("System.Int32"));
                datatable.Columns.Add("CertificateUsers_IsEnd", Type.GetType("System.String"));
                datatable.Columns.Add("CertificateUsers_CertId", Type.GetType("System.String"));
                datatable.Columns.Add("CertificateUsers_Date", Type.GetType("System.String"));
                datatable.Columns.Add("CertificateUsers_EndDate", Type.GetType("System.String"));

                datatable.Columns.Add("CertificateUsers_Remark", Type.GetType("System.String"));
                // One buffer row is reused for every spreadsheet row. Rows.Add(row.ItemArray)
                // copies its values into a new row, and every column is overwritten on each pass.
                DataRow row = datatable.NewRow();
                // An empty sheet leads to no import and no message.
                if (ExcelData != null && ExcelData.Rows.Count > 0)
                {
                    foreach (var item in ExcelData.Rows)
                    {
                        int isEnd = 0;
                        // string.Concat turns DBNull into an empty string. Columns are looked up
                        // by the sheet's Chinese headers: login name, name, certificate number and
                        // issue date.
                        string Account = string.Concat(((DataRow)item)["登录名"]).Replace(" ", "");
                        string FullName = string.Concat(((DataRow)item)["姓名"]).Replace(" ", "");
                        string Number = string.Concat(((DataRow)item)["证书编号"]).Replace(" ", "");
                        string sDateTime = string.Concat(((DataRow)item)["颁发日期"]);
                        // A blank issue date sets IsEnd to 1 and uses the current time instead.
                        if (sDateTime == null || sDateTime == "")
                        {
                            isEnd = 1;
                            sDateTime = DateTime.Now.ToString();
                        }
                        // Both account and name must match, and only the first match is used.
                        // Unmatched rows are skipped: for 10 rows with 7 matches, the message
                        // reads 共 10 条,成功导入 7 条.
                        IList<Base_UserInfo> listUser = (IList<Base_UserInfo>)(object)new ADOBase_UserInfo().GetAll(" and User_Account = '" + Account.Replace("'", "''") + "' and User_Name ='" + FullName.Replace("'", "''") + "'");
                        // The certificate is loaded again for every row. A missing "key" query
                        // value throws at ToString.
                        PRINOVIO_Certificate _certificate = ADOTKS_Certificate.GetByKey(Request["key"].ToString());
                        if (listUser != null && listUser.Count > 0)
                        {
                            Base_UserInfo user = listUser[0];
                            PRINOVIO_CertificateUsers us = new PRINOVIO_CertificateUsers();
                            row["CertificateUsers_Id"] = CommonHelper.GetGuid;
                            row["CertificateUsers_Name"] = _certificate.Certificate_Name;
                            row["CertificateUsers_UserId"] = user.User_ID;
                            row["CertificateUsers_UserName"] = user.User_Name;
                            row["CertificateUsers_AccountName"] = user.User_Account;
                            // A blank certificate number in the sheet falls back to the
                            // certificate's own number.
                            if (Number != "" && Number != null)
                            {
                                row["CertificateUsers_Number"] = Number;
                            }
                            else
                            {
                                row["CertificateUsers_Number"] = _certificate.Certificate_Number;
                            }
                            row["DeleteMark"] = 1;
                            row["CertificateUsers_IsEnd"] = isEnd;
                            row["CertificateUsers_CertId"] = _certificate.Certificate_Id;
                            // Convert.ToDateTime throws on issue-date text it cannot parse, which
                            // aborts the whole import.
                            row["CertificateUsers_Date"] = Convert.ToDateTime(sDateTime);
                            // An end date whose text equals the shown default-date form, or is
                            // empty, counts as having no end. DateTime.MaxValue is stored instead.
                            if (_certificate.Certificate_EndDate.ToString() != "0001/1/1 0:00:00" && _certificate.Certificate_EndDate.ToString() != "" && _certificate.Certificate_EndDate != null)
                            {
                                row["CertificateUsers_EndDate"] = _certificate.Certificate_EndDate;
                            }
                            else
                            {
                                row["CertificateUsers_EndDate"] = DateTime.MaxValue;
                            }
                            row["CertificateUsers_Remark"] = "线下导入";

                            datatable.Rows.Add(row.ItemArray);
                        }
                    }

                    ImpCount = datatable.Rows.Count;
                    // All matched rows go in one SqlBulkCopyImport call. A false result shows only
                    // the failure message.
                    bool IsInport = sql.SqlBulkCopyImport(datatable);

                    if (IsInport)
                    {
                        ShowMsgHelper.AlertMsg("共 " + Count + " 条,成功导入 " + ImpCount + " 条");
                    }
                    else
                    {
                        ShowMsgHelper.Alert_Error("操作失败！");
                    }
                }
            }
        }
        /// <summary>
        /// 将Excel数据导入到DataSet中
        /// </summary>
        /// <param name="Path">Execel存放路径+Excel文件</param>
        /// <param name="ExtandName">文件后缀名</param>
        /// <returns></returns>
        private DataTable ExcelToDS(string Path, string ExtandName)
        {
            // Reads only the sheet named Sheet1 and ignores ExtandName.
            DataTable dt = ExcelHelper.ExcelToDataSet("Sheet1", Path);
            return dt;
        }
    }
}
