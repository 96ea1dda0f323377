/*
 * Imports exam scores from an uploaded Excel file into PRINOVIO_Result. ExamKey and passmark from
 * the request are copied into hidden fields. When a FileUpload1 file is posted, they are read from
 * the form again. The file is saved under /Resources/ExcelTemp with a timestamp name, and Sheet1
 * is read into a DataTable. Rows with an empty first cell are dropped, and each remaining row
 * becomes one parameterized INSERT. All the INSERTs go to the database in a single
 * BatchExecuteBySql call. Any exception writes its text to the response and its message to the
 * Global log.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using CalroTra.Models;
using System.Data;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
using RM.Common.DotNetUI;
namespace GARMEREL.Web.Training.Exam
{
    public partial class CorrectExam_Import : System.Web.UI.Page
    {
        /// <summary>
        /// Set only on an upload post. It is stored as Result_ExamId on every imported row.
        /// </summary>
        public string examKey = "";
        public string passmark = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            ADOTKS_Result addresult = new ADOTKS_Result();
            if (Request["ExamKey"] != null)
            {
                this.txtExamKey.Value = Request["ExamKey"];
            }
            if (Request["passmark"] != null)
            {
                this.txtpassmark.Value = Request["passmark"];
            }
            // Null when no file input was posted, such as on a first GET. In that case only the
            // hidden fields above are filled.
            System.Web.HttpPostedFile myfile = Request.Files["FileUpload1"];
            if (myfile != null)
            {
                //试卷ID 这是用于大于某个分数是合格的考试,暂时还是用得到的
                examKey = Request.Form["ExamKey"];
                //及格分数线
                passmark = Request.Form["passmark"];
                string fileExt = "";
                string currentdatetime = "";
                // An empty FileName means the form was posted without a chosen file, so nothing is
                // imported.
                if (myfile.FileName != "")
                {
                    
                    try
                    {
                        #region 保存文件
                        string filename = myfile.FileName;//获取文件名称
                        // Takes the extension from the last dot, so "scores.v2.XLSX" gives
                        // ".XLSX", which the case-insensitive check accepts. A name with no dot
                        // makes Substring(-1) throw, and the catch below handles it.
                        int extIndex = filename.LastIndexOf(".");
                        fileExt = filename.Substring(extIndex).ToString();//获取文件的后缀名xls
                        if (!fileExt.Equals(".xls", StringComparison.OrdinalIgnoreCase) && !fileExt.Equals(".xlsx", StringComparison.OrdinalIgnoreCase))
                        {
                            ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("ExamImport_wjjxczyc"));
                            return;
                        }
                        // A 14-digit yyyyMMddHHmmss stamp, which with the extension becomes the
                        // saved file name.
                        currentdatetime = DateTime.Now.ToString("yyyyMMddHHmmss");//获取当前系统时间


                        string spath = Server.MapPath("/Resources/ExcelTemp/");	//获取服务器Excel文件的保存目录
                        // The folder is created on first use. If creation fails, a localized error
                        // is shown and the import stops.
                        if (!System.IO.Directory.Exists(spath))
                        {
                            try
                            {
                                System.IO.Directory.CreateDirectory(spath);
                            }
                            catch (Exception)
                            {
                                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("ExamImport_fwqpzycqlxgly"));
                                return;
                            }
                        }
                        spath = spath + currentdatetime + fileExt;	//拼合Excel文件名          
                        myfile.SaveAs(spath);	//保存Excel文件
                        #endregion

                        string fullfilename;	       //设置要导入的Excel文件名（完全）：目录+文件名
                        DataTable dtexcel = new DataTable();	 //保存Excel文件中的数据
                        fullfilename = Server.MapPath("/Resources/ExcelTemp/" + currentdatetime + fileExt);	 //设置详细目录
                        // Reads the sheet named Sheet1 from the saved copy. A null result is
                        // treated as an unreadable file.
                        dtexcel = RM.Common.DotNetUI.ExcelHelper.ExcelToDataSet("Sheet1", fullfilename);	//将Excel数据导入DataTable中
                        if (dtexcel == null)
                        {
                            ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("ExamImport_wjjxczyc"));
                            return;
                        }
                        // Copies into a table whose columns are added by name only, so they are
                        // string columns. Rows whose first cell is empty, such as trailing blank
                        // rows, are skipped.
                        DataTable dt = new DataTable();
                        foreach (System.Data.DataColumn dc in dtexcel.Columns)
                        {
                            dt.Columns.Add(dc.ColumnName);
                        }
                        foreach (DataRow dr in dtexcel.Rows)
                        {
                            if (!string.IsNullOrEmpty(dr[0].ToString()))
                            {
                                dt.Rows.Add(dr.ItemArray);
                            }
                        }
                        dtexcel = dt;
                        if (dtexcel != null && dtexcel.Rows.Count > 0)
                        {
                            //将DateTable中的数据导入数据库里
                            DataTable dttable = dtexcel;
                            // Parallel arrays: entry i of sbarry is the INSERT for row i, and
                            // entry i of objarry holds its parameters.
                            StringBuilder[] sbarry = new StringBuilder[dtexcel.Rows.Count];	        //保存数据库语句
                            object[] objarry = new object[dtexcel.Rows.Count];	

                            for (int i = 0; i < dtexcel.Rows.Count; i++)
                            {
                                // Cells are read by header text. A sheet lacking one of these
                                // headers makes the DataRow indexer throw, and the catch ends the
                                // import.
                                string stuaccount = dtexcel.Rows[i]["登录账户"].ToString();
                                string stuname = dtexcel.Rows[i]["学员姓名"].ToString();
                                string stuid = stuaccount;
                                // Looks up the user by account and name together and keeps the
                                // first match's User_ID. With no match, the account text itself is
                                // stored as the member id.
                                var list = new ADOBase_UserInfo().GetAll(1," and user_account='"+stuaccount.Replace("'", "''")+"' and user_name='"+stuname.Replace("'", "''")+"'");
                                if(list!=null && list.Count>0)
                                {
                                    foreach(var user in list)
                                    {
                                        stuid = user.User_ID;
                                        break;
                                    }
                                }
                                string score = dtexcel.Rows[i]["成绩"].ToString();
                                string sumscore = dtexcel.Rows[i]["总分"].ToString();
                                string examplanname= dtexcel.Rows[i]["考试计划名称"].ToString();
                                string memo = dtexcel.Rows[i]["备注"].ToString();
                                // Looks up the exam plan by name and takes the first row's
                                // ExamPlan_Id. If none matches, epid stays null.
                                var examplandt = new ADOTKS_ExamPlan().GetAll2(" and aa.examplan_name='"+ examplanname.Replace("'", "''") + "' ");
                                string epid = null;
                                if(examplandt!=null && examplandt.Rows.Count>0)
                                {
                                    epid = examplandt.Rows[0]["ExamPlan_Id"].ToString();
                                }
                                string accuracy = (Convert.ToDouble(score)/  Convert.ToDouble(sumscore)).ToString("0.00");
                                //根据及格分数判断是否及格
                                int isthrough = ((Convert.ToDouble(score) < Convert.ToDouble(passmark)) ? 0 : 1);
                                
                                // A new GUID per row, so importing the same sheet twice inserts a
                                // second set of rows.
                                string result_id = CommonHelper.GetGuid;
                                sbarry[i] = new StringBuilder("INSERT INTO PRINOVIO_Result (Result_Accuracy,Result_Id,Result_ToUserName,Result_ExamPlanId,Result_State,Result_ExamId,Result_SumScore,Result_CreateDate,Result_ResultToMember,Result_Discription,DeleteMark,Result_IsThrough) " +
                                                              "VALUES (@Result_Accuracy,@Result_Id,@Result_ToUserName,@Result_ExamPlanId,@Result_State,@Result_ExamId,@Result_SumScore,@Result_CreateDate,@Result_ResultToMember,@Result_Discription,@DeleteMark,@Result_IsThrough)");
                                SqlParam[] parammodel = { 
													      new SqlParam("@Result_Accuracy",accuracy),
													      new SqlParam("@Result_Id",result_id),
													      new SqlParam("@Result_ExamPlanId",epid),
													      new SqlParam("@Result_State",0),
													      new SqlParam("@Result_ToUserName",stuname),
													      new SqlParam("@Result_ResultToMember",stuid),
													      new SqlParam("@Result_ExamId",examKey),
													      new SqlParam("@Result_CreateDate",DateTime.Now),
													      new SqlParam("@Result_SumScore",score),
                                                          new SqlParam("@Result_Discription",memo),
													      new SqlParam("@DeleteMark",1),
													    new SqlParam("@Result_IsThrough",isthrough)
						                                 };
                                objarry[i] = parammodel;
                            }
                            // One call carries every row's statement and parameters.
                            int result = DataFactory.SqlDataBase().BatchExecuteBySql(sbarry,objarry);
                        }
                    }
                    catch (Exception ex)//解析出错
                    {
                        // The full exception text goes to the response, while only the message is
                        // written to the log.
                        var msg = ex.ToString();
                        Response.Write(msg);
                        LogHelper logHelper = new LogHelper("Global");
                        logHelper.WriteLog("-----------批量导入学员成绩数据异常-----------\r\n" + ex.Message + "\r\n");
                        return; //退出本页面执行
                    }
                }

            }
        }
    }
}
