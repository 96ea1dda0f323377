/*
 * Serves three jobs for the signed-in user, chosen by the status value. Status 1 stores an
 * uploaded file through studentInfo.AddFiles and returns an HTML link. Status 2 saves contact
 * fields through studentInfo.UpdateSudentInfo and returns "1" or "2". Any other status returns
 * JSON counts. The first two branches end the response, so only the last path reaches the counting
 * code. The counts combine exam plans, the papers those plans name, the user's results and a
 * per-user XML file of wrong questions.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Web.Script.Serialization;
using RM.Common.DotNetData;

using T1Dal;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;

namespace GARMEREL.Web.T1
{
    /// <summary>
    /// 获取图表数据接口
    /// </summary>
    public class GetGraphicData : IHttpHandler, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            string status = context.Request["status"];
            // The user id is read from the session before any branch, so every branch expects a
            // signed-in session user.
            string userid = RequestSession.GetSessionUser().UserId.ToString();
            if (status == "1")
            {
                //头像上传
                HttpPostedFile File = System.Web.HttpContext.Current.Request.Files["file"];
                LogHelper log = new LogHelper("T1LogUpload");
                if (File != null)
                {
                    log.WriteLog("go");
                    ///图片内容（注意是“文件域的”.filename属性）如：“Test.jpg”
                    string fileContentTypeStr = File.FileName.ToString();
                    /// 获取文件名即：“Test.jpg”
                    string fileName = fileContentTypeStr.Substring(fileContentTypeStr.LastIndexOf("\\") + 1);
                    ///转换文件域的图片内容为Type=Byte[]类型
                    System.IO.Stream streamTmp = File.InputStream;
                    // The buffer is sized by ContentLength and filled from the request stream. The
                    // file name above keeps only the part after the last backslash, so
                    // "C:\a\Test.jpg" gives "Test.jpg", and a name without a backslash stays whole
                    // because LastIndexOf gives -1 and the substring starts at 0.
                    byte[] imgBytesIn = new byte[File.ContentLength];
                    streamTmp.Read(imgBytesIn, 0, File.ContentLength);
                    streamTmp.Close();
                    byte[] picture = imgBytesIn;
                    // The C: path and the file name go to AddFiles together with the bytes; this
                    // handler itself writes nothing to disk.
                    string fileaddress = "C:\\" + fileName;

                    bool str = studentInfo.AddFiles(userid, picture, fileaddress, fileName);
                    if (str)
                    {
                        context.Response.Write("<center><a href='/T1/EducationalCenter.aspx'>上传成功</a></center>");
                    }
                    else
                    {
                        context.Response.Write("<center><a href='/T1/EducationalCenter.aspx'>上传失败</a></center>");
                    }
                    log.WriteLog(str + "");
                }
                else
                {

                    context.Response.Write("<center><a href='/T1/EducationalCenter.aspx'>上传失败</a></center>");
                    log.WriteLog("over");
                }
                // Ending here keeps the upload reply from being followed by the JSON of the
                // counting path.
                context.Response.End();
            }
            if (status == "2")
            {
                //修改资料
                string moblie = context.Request["moblie"];
                string diermoblie = context.Request["diermoblie"];
                string qq = context.Request["qq"];
                string Email = context.Request["Email"];
                string address = context.Request["address"];
                // The fields are passed as received (null when absent); "1" is written on success
                // and "2" otherwise, and the response then ends.
                bool str = studentInfo.UpdateSudentInfo(moblie, diermoblie, qq, Email, address, userid);
                if (str)
                {
                    context.Response.Write("1");
                }
                else
                {
                    context.Response.Write("2");
                }
                context.Response.End();
            }
            //图形化数据分析======================================
            ADOTKS_ExamPlan adoExam = new ADOTKS_ExamPlan();
            ADOTKS_ExaminationPaper adoexam = new ADOTKS_ExaminationPaper();
            //如果是人为安排的自动考试的情况下
            var exlist = adoExam.GetMyExamPlan(userid, "") as IList<PRINOVIO_ExamPlan>;
            int yuKaoNum = 0;
            int jiUganNum = 0; //考试完成量
            int weiKaoNum = 0; //未完成考试量
            int wenXiNum = 0;//错题量
            foreach (PRINOVIO_ExamPlan item in exlist)
            {
                // The plan's comma-separated paper ids become a quoted IN list: "a,b" gives
                // "'a','b'" and a single id gives "'a'".
                string[] exids = item.ExamPlan_ExamId.Split(',');
                string str = "";
                for (int i = 0; i < exids.Length; i++)
                {
                    if (i + 1 == exids.Length)
                    {
                        str += "'" + exids[i] + "'";
                    }
                    else
                    {
                        str += "'" + exids[i] + "',";
                    }
                }
                var ex = adoexam.GetAll(" and Examination_EpId in (" + str + ")") as IList<PRINOVIO_ExaminationPaper>;
                if (ex != null)
                {
                    // yuKaoNum adds the number of papers found for each plan in turn.
                    yuKaoNum += ex.Count;
                }

                // Exexams keeps a trailing comma, for example "'a','b',", and is passed that way
                // to GetUserResultExamCount, whose result is added to the completed count.
                string Exexams = "";
                foreach (PRINOVIO_ExaminationPaper item2 in ex)
                {
                    Exexams = Exexams + "'" + item2.Examination_EpId + "',";
                }
                jiUganNum += new ADOTKS_Result().GetUserResultExamCount(Exexams, userid);
            }

            // The wrong-question count is the number of ErrQuesion elements directly under the
            // Exam root of ~/Resources/ExamXml/{userid}.xml; without that file it stays 0.
            if (RM.Common.DotNetFile.DirFileHelper.IsExistFile(context.Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid))))
            {
                System.Xml.XmlDocument xdoc = XMLHelper.ReadXml(context.Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid)));
                System.Xml.XmlNode root = xdoc.DocumentElement;
                System.Xml.XmlNodeList xnlUserList = root.SelectNodes("/Exam/ErrQuesion");
                wenXiNum = xnlUserList.Count;
            }

            // Exams not yet done are total papers minus completed ones: 5 papers with 4 results
            // give 1.
            weiKaoNum = yuKaoNum - jiUganNum;
            //构建Json实例
            JavaScriptSerializer jsonJs = new JavaScriptSerializer();
            //需要进行序列化的数据
            var data = new { allRows = yuKaoNum, morRows = weiKaoNum, randRows = jiUganNum, audRows = wenXiNum };
            // allRows is the total number of papers, morRows the not-done count, randRows the
            // completed count and audRows the wrong-question count, for example
            // {"allRows":5,"morRows":1,"randRows":4,"audRows":0}.
            context.Response.Write(jsonJs.Serialize(data));
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
