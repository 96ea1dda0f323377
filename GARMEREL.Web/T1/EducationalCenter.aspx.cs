/*
 * Renders a student's learning-center page by filling an HTML template with tables built from the
 * student's records. Page_Load picks the template whose name matches the requested page. GetHTML
 * loads that template from the configured template folder, redirects visitors without a session to
 * the login page, and assigns each placeholder the HTML returned by one builder method. The
 * builders query T1Dal.studentInfo with stuid, which GetHTML takes from the session user. Four of
 * them append to public string fields, so each further call on the same instance adds another copy
 * of its table.
 */
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using GARMEREL.Web;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;
using CalroTra.Dal;

namespace GARMEREL.Web.T1
{
    public partial class EducationalCenter : System.Web.UI.Page, IRequiresSessionState
    {
        /// <summary>
        /// Session user id, empty until GetHTML or Page_Load sets it; every builder queries with
        /// this value.
        /// </summary>
        public string stuid = "";
        public string stuinfostr = "";
        public string stuClassstr = "";
        public string stuBaoKaoList = "";
        public string stuChengJiInfo = "";
        public string stuBaoKaoInfo = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // The template name is the last URL segment with "aspx" replaced by "htm", so
            // ".../T1/EducationalCenter.aspx" gives "EducationalCenter.htm". The query string is
            // not part of Segments, and Replace changes every "aspx" in the segment.
            Response.Write(GetHTML(Request.Url.ToString(), Request.Url.Segments[(Request.Url.Segments.Length - 1)].Replace("aspx", "htm")));
            Response.End();
            if (RequestSession.GetSessionUser() != null)
            {
                stuid = RequestSession.GetSessionUser().UserId + "";
            }
            studentinfo();
            studentClassInfo();
            studentBaoKaoList();
            studentChengJiInfo();
            studentBaoKaoInfo();
        }
        public string GetHTML(string url, string moban)
        {
            var a = new Templates();
            string templatedir = ConfigHelper.GetAppSettings("Template");
            var st = new System.Text.StringBuilder();
            // The template path is /Template/{Template app setting}/{moban}, loaded before the
            // login check below.
            st.Append(a.HtmlCommon(Server.MapPath("/Template/" + templatedir + "/" + moban)));
            //判断学员是否登陆
            if (RequestSession.GetSessionUser() != null)
            {
                stuid = RequestSession.GetSessionUser().UserId + "";

            }
            else
            {
                // Response.Redirect with a single argument ends the response, so the placeholders
                // are never filled for a signed-out visitor.
                Response.Redirect("/Mall/Slogin.aspx");
            }
            // Each key must match the placeholder name used in the template; TemplateOver
            // substitutes the values into the loaded text.
            a.Add("stuinfo", studentinfo());
            a.Add("stuclass", studentClassInfo());
            a.Add("stubaokaoinfo", studentBaoKaoInfo());
            a.Add("stubaokaolist", studentBaoKaoList());
            a.Add("stuchengji", studentChengJiInfo());
            a.Add("fujian", GetFuJianName());
            var result = a.TemplateOver(st.ToString());
            return result;
        }
        //基本信息
        public string studentinfo()
        {
            DataTable dataTable = T1Dal.studentInfo.GetStuInfo(stuid);
            string photo = "";
            var header = "/T1/Upload/0001.jpg";
            stuinfostr += "<table cellpadding='0' cellspacing='0' id='tableBasicInfo' >";

            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                // Convert.ToString turns DBNull into "", so a NULL photo column takes the
                // default-image branch.
                if (dataTable.Rows[0]["per_photo"] != null && Convert.ToString(dataTable.Rows[0]["per_photo"]) != "")
                {
                    byte[] bytes = null;
                    try
                    {
                        bytes = (byte[])dataTable.Rows[0]["per_photo"];
                    }
                    catch { }
                    // The photo is cached on disk as Photo1/{stuid}.jpg and written only when that
                    // file does not exist yet. A photo later changed in the database is not
                    // rewritten while the old file is there.
                    string img = "/T1/Upload/Photo1/" + stuid + ".jpg";
                    if (!File.Exists(Server.MapPath(img)))
                    {
                        
                        FileStream fs1 = new FileStream(Server.MapPath(img), FileMode.Create);
                        fs1.Write(bytes, 0, bytes.Length);
                        fs1.Close();
                    }

                    photo = "<img style='border-radius:50%;width:150px;height:150px;' src=\"" + img + "\" />";
                }
                else
                {
                    photo = "<img style='border-radius:50%;width:150px;height:150px;' src=\"" + header + "\" />";
                }

                //姓名

                stuinfostr += "<tr><td rowspan='7' style='width: 220px'>" + photo + "<td class='tdRight'>姓名：</td><td style='width: 200px' class='tdLeft'>" + dataTable.Rows[0]["Per_Name"].ToString() + "</td><td class='tdRight'>身份证号码：</td><td style='border-right: 1px solid #8aabe6' class='tdLeft'>" + dataTable.Rows[0]["Per_IdCardNo"].ToString() + "</td></tr>";

                //出生日期
                stuinfostr += "<tr><td class='tdRight'>出生日期：</td><td class='tdLeft'>" + dataTable.Rows[0]["Per_Birthday"].ToString() + "</td><td class='tdRight'>性别：</td><td style='border-right: 1px solid #8aabe6' class='tdLeft'>" + dataTable.Rows[0]["Per_Sex"].ToString() + "</td></tr>";
                //民族
                stuinfostr += "<tr><td class='tdRight'>民族：</td><td class='tdLeft'>" + dataTable.Rows[0]["Per_National"].ToString() + "</td><td class='tdRight'>政治面貌：</td><td style='border-right: 1px solid #8aabe6' class='tdLeft'>" + dataTable.Rows[0]["per_historydriverlicence"].ToString() + "</td></tr>";
                //籍贯
                stuinfostr += "<tr><td class='tdRight'>籍贯：</td><td class='tdLeft'>" + dataTable.Rows[0]["Per_Address"].ToString() + "</td><td class='tdRight'>最高学历：</td><td style='border-right: 1px solid #8aabe6' class='tdLeft'>" + dataTable.Rows[0]["self_c3"].ToString() + "</td></tr>";

                //身份证地址
                stuinfostr += "<tr><td class='tdRight'>身份证地址：</td><td colspan='3' style='border-right: 1px solid #8aabe6' class='tdLeft'>" + dataTable.Rows[0]["Per_Homeaddress"].ToString() + "</td></tr>";

                //手机
                stuinfostr += "<tr><td class='tdRight'>手机号码：</td><td class='tdLeft'><input type='text'id='moblie' value='" + dataTable.Rows[0]["Per_Mobile"].ToString() + "'/></td><td class='tdRight'>第二联系号码：</td><td style='border-right: 1px solid #8aabe6' class='tdLeft'><input type='text'id='diermoblie' value='" + dataTable.Rows[0]["per_postcode"].ToString() + "'/></td></tr>";

                // The editable inputs carry ids moblie, diermoblie, qq, Email and address. Their
                // values come from Per_Mobile, per_postcode, per_nationality, Per_E_Mail and
                // Per_Homeaddress, which differ from the labels shown next to them.
                stuinfostr += "<tr><td class='tdRight'> QQ：</td><td class='tdLeft'><input type='text'id='qq' value='" + dataTable.Rows[0]["per_nationality"].ToString() + "'/></td><td class='tdRight'>电子邮箱：</td><td style='border-right: 1px solid #8aabe6' class='tdLeft'><input type='text'id='Email' value='" + dataTable.Rows[0]["Per_E_Mail"].ToString() + "'/></td></tr>";

                //考籍号
                stuinfostr += "<tr><td colspan='2' class='tdRight'>考籍号：</td><td colspan='3' style='border-right: 1px solid #8aabe6' class='tdLeft'>" + dataTable.Rows[0]["Train_LearnId"].ToString() + "</td></tr>";

                //现居住地
                stuinfostr += "<tr><td colspan='2' class='tdRight'>现居住地：</td><td colspan='3' style='border-right: 1px solid #8aabe6' class='tdLeft'><input type='text'id='address' value='" + dataTable.Rows[0]["Per_Homeaddress"].ToString() + "'/></td></tr>";

                // The button invokes the client-side function BtnUpdate().
                stuinfostr += "<tr><td colspan='5' style='text-align: center; border-bottom: 1px solid #8aabe6; border-right: 1px solid #8aabe6'><input type='button'onclick='BtnUpdate()' value='确定修改'/></td></tr>";
            }
            // With no student row, the result is just an empty table element.
            stuinfostr += "</table>";




            // The field is returned, so text from an earlier call on the same page instance stays
            // in front of this table.
            return stuinfostr;
        }

        //班级列表
        public string studentClassInfo()
        {

            // Each class becomes one row. With no rows the header is skipped too, and the method
            // returns the field unchanged ("" on first call).
            DataTable ClassInfo = T1Dal.studentInfo.GetStuClassInfo(stuid);

            if (ClassInfo != null && ClassInfo.Rows.Count > 0)
            {
                stuClassstr += @"<table  id='divClassInfo' cellspacing='0' cellpadding='0'><thead><tr><td>班级名称</td><td>开班时间</td><td>结束时间</td><td>老师姓名</td><td>教室</td><td>类型</td><td style='border-right:1px solid #8aabe6'>状态</td></tr></thead><tbody>";
                for (int i = 0; i < ClassInfo.Rows.Count; i++)
                {
                    stuClassstr += "<tr><td>" + ClassInfo.Rows[i]["ProductName"].ToString() + "</td><td>" + ClassInfo.Rows[i]["btime"].ToString() + "</td><td>" + ClassInfo.Rows[i]["etime"].ToString() + "</td><td>" + ClassInfo.Rows[i]["TeacherName"].ToString() + "</td><td>" + ClassInfo.Rows[i]["ClassroomName"].ToString() + "</td><td>" + ClassInfo.Rows[i]["type"].ToString() + "</td><td style='border-right:1px solid #8aabe6'>" + ClassInfo.Rows[i]["status"].ToString() + "</td></tr>";
                }
                stuClassstr += "</tbody></table>";
            }

            return stuClassstr;
        }


        //可报科目信息
        public string studentBaoKaoInfo()
        {
            // This is the same query studentBaoKaoList uses. Here ks_result fills the status
            // column, while the other table shows the fixed status "已报考" (registered).
            DataTable dataTable = T1Dal.studentInfo.GetStuBaoKaoList(stuid);
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                stuBaoKaoInfo += "<table  id='divBaokaoInfo'  cellspacing='0' cellpadding='0'><thead><tr><td>学员编号</td><td>报考科目</td><td>考试日期</td><td>状态</td><td>考试地点</td><td style='border-right:1px solid #8aabe6'>报考日期</td></tr></thead><tbody>";
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    stuBaoKaoInfo += "<tr><td>" + dataTable.Rows[i]["stu_id"].ToString() + "</td><td>" + dataTable.Rows[i]["tz_name"].ToString() + "</td><td>" + dataTable.Rows[i]["ks_date"].ToString() + "</td><td>" + dataTable.Rows[i]["ks_result"].ToString() + "</td><td>" + dataTable.Rows[i]["ks_address"].ToString() + "</td><td style='border-right:1px solid #8aabe6'>" + dataTable.Rows[i]["cz_date"].ToString() + "</td></tr>";
                }

                stuBaoKaoInfo += "</tbody></table>";



            }
            return stuBaoKaoInfo;
        }


        //已报科目信息
        public string studentBaoKaoList()
        {
            DataTable dataTable = T1Dal.studentInfo.GetStuBaoKaoList(stuid);
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                stuBaoKaoList += "<table  id='divMineBaokaoInfo'  cellspacing='0' cellpadding='0'><thead><tr><td>学员编号</td><td>报考科目</td><td>考试日期</td><td>状态</td><td>考试地点</td><td style='border-right:1px solid #8aabe6'>报考日期</td></tr></thead><tbody>";
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    stuBaoKaoList += "<tr><td>" + dataTable.Rows[i]["stu_id"].ToString() + "</td><td>" + dataTable.Rows[i]["tz_name"].ToString() + "</td><td>" + dataTable.Rows[i]["ks_date"].ToString() + "</td><td>已报考</td><td>" + dataTable.Rows[i]["ks_address"].ToString() + "</td><td style='border-right:1px solid #8aabe6'>" + dataTable.Rows[i]["cz_date"].ToString() + "</td></tr>";
                }

                stuBaoKaoList += "</tbody></table>";
            }
            return stuBaoKaoList;
        }


        //成绩信息
        public string studentChengJiInfo()
        {
            // In the score table, the last column repeats ks_date under the operation-date header.
            DataTable dataTable = T1Dal.studentInfo.GetStuChengJiList(stuid);
            if (dataTable != null && dataTable.Rows.Count > 0)
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    stuChengJiInfo += "<table  id='divChengjiInfo'  cellspacing='0' cellpadding='0'><thead><tr><td>学员编号</td><td>报考科目</td><td>考试日期</td><td>考试成绩</td><td>考试结果</td> <td style='border-right:1px solid #8aabe6'>操作日期</td></tr></thead><tbody>";
                    for (int i = 0; i < dataTable.Rows.Count; i++)
                    {
                        stuChengJiInfo += "<tr><td>" + dataTable.Rows[i]["stu_id"].ToString() + "</td><td>" + dataTable.Rows[i]["tz_name"].ToString() + "</td><td>" + dataTable.Rows[i]["ks_date"].ToString() + "</td><td>" + dataTable.Rows[i]["score"].ToString() + "</td><td>" + dataTable.Rows[i]["ks_result"].ToString() + "</td><td style='border-right:1px solid #8aabe6'>" + dataTable.Rows[i]["ks_date"].ToString() + "</td></tr>";
                    }

                    stuChengJiInfo += "</tbody></table>";

                }
            return stuChengJiInfo;
        }

        /// <summary>
        /// The attachment list is built in a local string, so unlike the other builders, repeated
        /// calls do not accumulate.
        /// </summary>
        public string GetFuJianName()
        {
            string jiaohai = "";

            DataTable dataTable = T1Dal.studentInfo.GetFuJIanName(stuid);//上传附件

            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                jiaohai = "<table id='FiJianXinXi'><thead><td>上传文件名</td><td>上传日期</td></thead>";

                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    // savedate is shown as yyyy-MM-dd; Convert.ToDateTime throws when savedate is
                    // NULL.
                    jiaohai += "<tr><td>" + dataTable.Rows[i]["remark"] + "</td><td>" + Convert.ToDateTime(dataTable.Rows[i]["savedate"]).ToString("yyyy-MM-dd") + "</td></tr>";
                }
                jiaohai += "</table>";
            }
            return jiaohai;
        }

    }
}
