/*
 * Renders the learner's home page from an HTML template rather than from page markup. The template
 * named after the requested page is loaded, and tags for teacher, learner, all courses and passed
 * courses are filled through a Templates instance. The result is then written, cached by URL, and
 * the response ended. studentinfo edits the template text itself, replacing <$Mylist(...) Mylist$>
 * blocks with course entries, and writes photo files to disk; TeacherInfo does the same for the
 * class teacher's photo. Both depend on stuid, which GetHTML sets from the session first.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using System.Data;
using RM.Common.DotNetBean;
using T1Dal;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using System.Text;

namespace GARMEREL.Web.T1
{
    public partial class index : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        public string teaname = "";
        public string teaphone = "";
        public string teamoblie = "";
        public string teaQQ = "";
        public string stuid = "";//学员Id
        public string name = "";
        public string photourl;
        public string topphotourl;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The template file is the last URL segment with "aspx" replaced by "htm", so
            // /T1/index.aspx uses index.htm.
            Response.Write(GetHTML(Request.Url.ToString(), Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")));
            Response.End();
        }
        /// <summary>
        /// 板式生成方法
        /// </summary>
        /// <param name="url"></param>
        /// <param name="moban"></param>
        /// <returns></returns>
        public string GetHTML(string url, string moban)
        {
            Templates html = new Templates();
            string Templatedir = ConfigHelper.GetAppSettings("Template");
            StringBuilder strmoban = new StringBuilder();
            // The template folder comes from the Template app setting, giving
            // /Template/{setting}/index.htm.
            strmoban.Append(html.HtmlCommon(Server.MapPath("/Template/" + Templatedir + "/" + moban)));
            if (RequestSession.GetSessionUser()!=null)
            {
                stuid = RequestSession.GetSessionUser().UserId.ToString();
            }
            else
            {
                // Without a session user the browser is sent to the login page; Response.Redirect
                // with one argument ends the response, so the tags below are not built.
                Response.Redirect("/Mall/Slogin.aspx");
            }
            html.Add("tea", TeacherInfo(html));
            // studentinfo must run before TemplateOver because it rewrites strmoban in place; the
            // rendered string is taken from strmoban only afterwards.
            html.Add("stu", studentinfo(html, strmoban));
            html.Add("allke", studentInfo.GetKeCheng(stuid));
            html.Add("yiguoke", studentInfo.GetYiGuoKeCheng(stuid));

            string ahtml = html.TemplateOver(strmoban.ToString());
            // The finished HTML is stored in the cache under the full request URL, query string
            // included.
            CacheHelper.Insert(url, ahtml);
            return ahtml;
        }
        /// <summary>
        ///  修改左侧学员的头像
        /// </summary>
        /// <returns></returns>
        public DataTable studentinfo(Templates html, StringBuilder htmls) {
            // The first personnel row supplies the photo and every row supplies a course list;
            // with no rows, only the default avatar tag is set and the template is left untouched.
            DataTable dt = studentInfo.GetStuInfo(stuid);
            string src = "/T1/Upload/0001.jpg";
            if (dt != null && dt.Rows.Count > 0)
            {
                // A DB null turns into an empty string when concatenated, so only a stored value
                // takes this branch. The value is then cast to byte[] and written to
                // /T1/Upload/Photo1/{stuid}.jpg, replacing any earlier file.
                if (dt.Rows[0]["per_photo"] != null && dt.Rows[0]["per_photo"] + "" != "")
                {

                    byte[] strBuffer = (byte[])dt.Rows[0]["per_photo"];
                    string pat = "/T1/Upload/Photo1/" + stuid + ".jpg";
                    if (!System.IO.File.Exists(Server.MapPath(pat)))
                    {
                        System.IO.FileStream fs = new System.IO.FileStream(Server.MapPath(pat), System.IO.FileMode.Create);
                        fs.Write(strBuffer, 0, strBuffer.Length);
                        fs.Close();
                    }
                    else
                    {
                        System.IO.File.Delete(Server.MapPath(pat));
                        System.IO.FileStream fs = new System.IO.FileStream(Server.MapPath(pat), System.IO.FileMode.Create);
                        fs.Write(strBuffer, 0, strBuffer.Length);
                        fs.Close();
                    }

                    //生成小辑图像
                    string urldir = Server.MapPath("/Resources/" + stuid + "/Img/");
                    // A second copy goes to /Resources/{stuid}/Img/fengmian.jpg; folder and write
                    // failures are swallowed so the page still renders.
                    if (!System.IO.Directory.Exists(urldir)) {
                        try {
                            System.IO.Directory.CreateDirectory(urldir);
                        }
                        catch {
                        }
                    }
                    try {
                        string urlurl = "/Resources/" + stuid + "/Img/fengmian.jpg";
                        System.IO.FileStream fss = new System.IO.FileStream(Server.MapPath(urlurl), System.IO.FileMode.Create);
                        fss.Write(strBuffer, 0, strBuffer.Length);
                        fss.Close();
                    }
                    catch
                    {
                       
                    }

                    // The src tag points at the freshly written photo, or at /T1/Upload/0001.jpg
                    // when none is stored.
                    html.Add("src", pat);
                }
                else
                {
                    html.Add("src", src);
                }
                ADOTKS_Courseware coust = new ADOTKS_Courseware();
                ADOTKS_CoursewareType cout = new ADOTKS_CoursewareType();

                foreach (DataRow item in dt.Rows)
                {
                    // Each personnel row consumes the first remaining <$Mylist block, because
                    // every path below replaces that block. A block at position 0 is not picked up
                    // by the > 0 test.
                    int typeIndex = htmls.ToString().IndexOf("<$Mylist");
                    if (typeIndex > 0) {
                        // Takes the text between "<$Mylist(" (9 characters) and ") Mylist$>": for
                        // "<$Mylist(5,<li>[NAME]</li>) Mylist$>", datastr is "5,<li>[NAME]</li>".
                        string datastr = htmls.ToString().Substring(typeIndex + 9, htmls.ToString().IndexOf(") Mylist$>") - typeIndex - 9);
                        string commonName = "";
                        string degreeName = "3";
                        string buildstr = "";
                        // The part before the first comma becomes the number passed to
                        // GetUserCsProcessT1, and the rest becomes the per-course HTML pattern.
                        // Without a comma, the number stays 3 and the pattern stays empty, so the
                        // block is replaced by nothing. A non-numeric first part makes
                        // Convert.ToInt32 throw.
                        if (datastr.Split(',').Length > 1)
                        {
                            degreeName = datastr.Split(',')[0];
                            commonName = datastr.Substring(datastr.IndexOf(",") + 1);
                        }
                            // The two course-type names come from the same personnel fields as in
                            // examplan.ashx and follow the hyphenated three-part shape of child
                            // course types; quotes are doubled for the SQL literal.
                            string wherestr = " and CoursewareType_CtName in('" + (item["per_feptletelanleee"]
                            + "-" + item["per_recordcode"] + "-" + item["self_c1"]).Replace("'", "''") + "','" + (item["per_feptletelanleee"]
                            + "-" + item["self_c4"] + "-" + item["per_phone"]).Replace("'", "''") + "')";
                            int model = 0;
                            DataTable dtlist = coust.GetUserCsProcessT1(wherestr, stuid, 1, Convert.ToInt32(degreeName), out model);
                            if (dtlist != null)
                            {
                                foreach (DataRow ditem in dtlist.Rows)
                                {
                                    // The exam link appears only when Exacount is above 0, and its
                                    // label comes from the LanguageHelper key Mylearn-ks.
                                    string exambuildstr = Convert.ToInt32(ditem["Exacount"]) <= 0 ? "" : " | <a href='javascript:void(0);' onclick=\"getExamList('" + ditem["Courseware_CsID"] + "')\">" + LanguageHelper.GetKey("Mylearn-ks", "") + "</a>";
                                    // Names longer than 15 characters are cut to their first 15,
                                    // changing the row in dtlist before it is substituted.
                                    if (ditem["Courseware_CsName"].ToString().Length > 15)
                                    {
                                        ditem["Courseware_CsName"] = ditem["Courseware_CsName"].ToString().Substring(0, 15) + "";
                                    }
                                    string progress ="";
                                    // Without a stored Schedule_Process the progress script is
                                    // getprogress(0, Courseware_SumDate); otherwise it is
                                    // getprogress(Schedule_Process).
                                    if (ditem["Schedule_Process"]+"" =="")
                                    {
                                        progress = "getprogress(0," + ditem["Courseware_SumDate"] + ")";
                                    }
                                    else
                                    {
                                        progress = "getprogress(" + ditem["Schedule_Process"] + ")";
                                    }
                                   

                                    string isnet = ""; 
                                    // The link target depends on Courseware_Pattern. Three known
                                    // pattern names map to Learn_Fen, Learn_FenWen and LearnPC.
                                    // Any other pattern, including an empty one, goes to
                                    // Learn_Custom with the pattern text as its label. Courses
                                    // created by OpenDataSynchronous carry the pattern that maps
                                    // to LearnPC.
                                    if (ditem["Courseware_Pattern"] + "" == "三屏分模式")
                                    {
                                        isnet = " <a href='/Training/Learn/Learn_Fen.aspx?key=" + ditem["Courseware_CsID"] + "' target=\"_blank\">" + LanguageHelper.GetKey("Mall_Info_PeiXunChangLook", "") + "</a>";
                                    }
                                    else if (ditem["Courseware_Pattern"] + "" == "文档模式")
                                    {
                                        isnet = " <a href='/Training/Learn/Learn_FenWen.aspx?key=" + ditem["Courseware_CsID"] + "'   target=\"_blank\">" + LanguageHelper.GetKey("Mall_Info_PeiXunChangLook", "") + "</a>";
                                    }
                                    else if (ditem["Courseware_Pattern"] + "" == "大屏模式")
                                    {
                                        isnet = isnet + " <a href='/Training/Learn/LearnPC.aspx?key=" + ditem["Courseware_CsID"] + "'  target=\"_blank\">" + LanguageHelper.GetKey("Mall_Info_PeiXunChangLook", "") + "</a> ";
                                    }
                                    else
                                    {
                                        isnet = isnet + " <a href='/Training/Learn/Learn_Custom.aspx?key=" + ditem["Courseware_CsID"] + "'  target=\"_blank\">" + ditem["Courseware_Pattern"] + "</a> ";
                                    }
                                    // The placeholders [ID], [SCRIPT], [NAME], [XUEXI], [USERID],
                                    // [WBKC], [Kaoshi] and [Count] are replaced for each course,
                                    // and the results are concatenated in row order.
                                    if (commonName!="") {
                                        buildstr = buildstr + commonName.Replace("[ID]", ditem["Courseware_CsID"] + "").Replace("[SCRIPT]", "<script>" + progress + "</script>").Replace("[NAME]", ditem["Courseware_CsName"] + "").Replace("[XUEXI]", isnet).Replace("[USERID]", stuid)
                                        .Replace("[WBKC]", ditem["Courseware_OutSide"] + "").Replace("[Kaoshi]", exambuildstr).Replace("[Count]", ditem["Courseware_CsTeachingCount"] + "");
                                    }
                                    
                                }
                                // The whole block, rebuilt from datastr, is swapped for the
                                // concatenated entries; when GetUserCsProcessT1 returns null, the
                                // block is removed.
                                htmls.Replace("<$Mylist(" + datastr + ") Mylist$>", buildstr);
                            }
                            else
                            {
                                htmls.Replace("<$Mylist(" + datastr + ") Mylist$>", "");
                            }
                        }
                    }
                }
            else
            {
                html.Add("src", src);
            }
            return dt;
        }
        /// <summary>
        /// 班组老师信息
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        public DataTable TeacherInfo(Templates html)
        {
            // Sets the teaimg tag on every path: the teacher's stored photo when it can be
            // written, otherwise the default avatar.
            string src = "/T1/Upload/0001.jpg";
            DataTable dt = studentInfo.GetTeacherInfo(stuid);
            if (dt != null && dt.Rows.Count > 0)
            {
                teaphone = dt.Rows[0]["tel"].ToString();
                // Convert.ToString gives an empty string for DB null, so only a stored photo is
                // written, to /T1/Upload/Photo2/{tel}.jpg.
                if (dt.Rows[0]["photo"] != null && Convert.ToString(dt.Rows[0]["photo"]) != "" + "")
                {
                    string fileaddress = "";
                    byte[] picture = null;
                    // Any failure while casting or writing the photo falls back to the default
                    // image in the catch.
                    try
                    {
                        picture = (byte[])dt.Rows[0]["photo"];
                        fileaddress = "/T1/Upload/Photo2/" + teaphone + ".jpg";
                        if (!System.IO.File.Exists(Server.MapPath(fileaddress)))
                        {
                            System.IO.FileStream fs = new System.IO.FileStream(Server.MapPath(fileaddress), System.IO.FileMode.Create);
                            fs.Write(picture, 0, picture.Length);
                            fs.Close();
                        }
                        else
                        {
                            System.IO.File.Delete(Server.MapPath(fileaddress));
                            System.IO.FileStream fs = new System.IO.FileStream(Server.MapPath(fileaddress), System.IO.FileMode.Create);
                            fs.Write(picture, 0, picture.Length);
                            fs.Close();
                        }

                        html.Add("teaimg", "<img style='border-radius:50%;width:130px;height:130px;' src=\"" + fileaddress + "\" />");
                    }
                    catch
                    {
                        html.Add("teaimg", "<img style='border-radius:50%;width:130px;height:130px;' src=\"" + src + "\" />");
                    }
                }
                else
                {
                    html.Add("teaimg", "<img style='border-radius:50%;width:130px;height:130px;' src=\"" + src + "\" />");
                }
            }
            else {
                html.Add("teaimg", "<img style='border-radius:50%;width:130px;height:130px;' src=\"" + src + "\" />");
            }
            return dt;
        }
    }
}
