/*
 * Builds a page from GB2312 template files: HtmlCommon reads the page, splices in included files,
 * fills two fixed placeholders, expands news and advertisement markers into HTML, and registers
 * data-access objects under names in a Velocity context. TemplateOver then evaluates a string
 * against that context using the engine HtmlCommon created, so HtmlCommon has to run on the same
 * instance before TemplateOver. Add creates the context on first use and keeps it for the
 * instance's lifetime, so repeated calls add to one shared set of names. GetPageHtml falls back to
 * a default template folder when the requested file is missing.
 */
using System;
using System.Text;
using NVelocity.App;
using System.Web.SessionState;
using NVelocity;

namespace CalroTra.Dal
{
    /// <summary>
    /// 类名：Templates
    /// 描述：模板处理
    /// 时间：2013/6/28 11:02:40
    /// </summary>
    public class Templates : IRequiresSessionState
    {
        #region 加载模板

        /// <summary> 
        /// 将网页地址中的内容作为字符串返回 
        /// </summary> 
        public string HtmlCommon(string str, string childurl = "")
        {
            // A new engine is created on every call and replaces the previous one, while the
            // context field is kept.
            vltEngine = new NVelocity.App.VelocityEngine();
            vltEngine.SetProperty("resource.loader", "file");
            vltEngine.Init();
            // Name of the active template folder under /Template, read from app settings.
            string Template = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("Template");

            str = GetPageHtml(str, Template);
            //这里处理toMHtm
            while (true)
            {
                // A marker at position 0 is never matched, because the test is index > 0.
                int index = str.IndexOf("<$tohtm");
                if (index > 0)
                {
                    // "<$tohtm(" is 8 characters, so this takes the text between "(" and the first
                    // ") tohtm$>"; e.g. "x<$tohtm(head.htm) tohtm$>" gives "head.htm". The closing
                    // marker is searched from the start of the string, not from index.
                    string htmpath = str.Substring(index + 8, str.IndexOf(") tohtm$>") - (index + 8));
                    string htmlOBJ = GetPageHtml(System.Web.HttpContext.Current.Server.MapPath("/Template/" + Template + childurl + @"/" + htmpath), Template);
                    // Replace swaps every identical marker at once, and the spliced file may
                    // itself contain markers, which the next pass of the loop expands.
                    str = str.Replace("<$tohtm(" + htmpath + ") tohtm$>", htmlOBJ);
                    continue; 
                }
                break;
            }
            // These placeholders are filled after includes are spliced in, so included files get
            // them too.
            str = str.Replace("<$name $>", RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("CustomerCompanyName"));
            str = str.Replace("<$url $>", "/Template/" + Template);
            //处理新闻
            if (str.IndexOf("<$News") > 0)
            {
                while (true)
                {
                    int index = str.IndexOf("<$News");
                    if (index > 0)
                    {
                        // "<$News(" is 7 characters; the arguments are comma-separated, e.g.
                        // "5,10,30" gives tmp = ["5","10","30"] and the call GetNewlistHTML(5,
                        // "1", 10, "30").
                        string htmpath = str.Substring(index + 7, str.IndexOf(") News$>") - (index + 7));
                        var tmp = htmpath.Split(',');
                        Mall_DAL adoMK = new Mall_DAL();
                        string htmlOBJ = "", limit = "";
                        if (tmp.Length == 3)
                        {
                            limit = tmp[2].ToString();
                            htmlOBJ = adoMK.GetNewlistHTML(Convert.ToInt32(tmp[0]), "1", Convert.ToInt16(tmp[1]), limit);
                        }
                        // With four arguments the third is passed as an image count and the fourth
                        // as limit; any other argument count leaves htmlOBJ empty, so the marker
                        // is simply removed.
                        if (tmp.Length == 4)
                        {
                            var imgcout = Convert.ToInt32(tmp[2].ToString());
                            limit = tmp[3].ToString();
                            htmlOBJ = adoMK.GetNewlistHTML(Convert.ToInt32(tmp[0]), "1", Convert.ToInt16(tmp[1]), limit, imgcout);
                        }
                        str = str.Replace("<$News(" + htmpath + ") News$>", htmlOBJ);
                        continue;
                    }
                    break;
                }
            }
            //处理广告
            if (str.IndexOf("<$ADPic") > 0)
            {
                while (true)
                {
                    int index = str.IndexOf("<$ADPic");
                    if (index > 0)
                    {
                        // The text between "<$ADPic(" and ") ADPic$>" serves both as the
                        // advertisement key and as the id in the click-count link.
                        string htmpath = str.Substring(index + 8, str.IndexOf(") ADPic$>") - (index + 8));
                        var model = new ADOTKS_Mall_AD().GetByKey(htmpath);
                        string url = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("DistributedUrl");
                        if (model != null)
                        {
                            // AD_Size is split on '*', so "300*250" gives width 300 and height
                            // 250; the image source is the DistributedUrl setting followed by
                            // AD_PhotoPath.
                            string htmlOBJ = "<a href='/Mall/AD/ClickCount.ashx?id=" + htmpath + "'><img src=\"" + url + model.AD_PhotoPath + "\" width=\"" + model.AD_Size.Split('*')[0] + "\" height=\"" + model.AD_Size.Split('*')[1] + "\" /></a>";
                            str = str.Replace("<$ADPic(" + htmpath + ") ADPic$>", htmlOBJ);
                        }
                        else
                        {
                            // An unknown key still removes the marker, so the loop does not find
                            // it again.
                            str = str.Replace("<$ADPic(" + htmpath + ") ADPic$>", "");
                        }
                        continue;
                    }
                    break;
                }
            }

            //加载属性
            Add("Mall_DAL", new Mall_DAL());
            Add("NewType", new ADOMall_NewType());
            Add("News", new ADOMall_News());
            Add("ADOTKS_CoursewareDetail", new ADOTKS_CoursewareDetail());
            Add("ADOTKS_TrainingPlan", new ADOTKS_TrainingPlan());
            Add("ADOTKS_TrainingPlanCS", new ADOTKS_TrainingPlanCS());
            Add("ADOTKS_Credit", new ADOTKS_Credit());
            // The session user is captured at the moment HtmlCommon runs, not when the template is
            // evaluated.
            Add("GetSessionUser", RM.Common.DotNetBean.RequestSession.GetSessionUser());
            Add("ADOTKS_CoursewareType", new ADOTKS_CoursewareType());
            Add("ADOTKS_Courseware", new ADOTKS_Courseware());
            Add("ADOBase_AppendProduct", new ADOBase_AppendProduct());
            Add("ADOTKS_Affichet", new ADOTKS_Affichet());
            Add("ADOMall_Links", new ADOMall_Links());
            Add("ADOMall_News", new ADOMall_News());
            Add("ADOMall_Other", new global::ADOMall_Other());
            Add("ADOTKS_QA", new ADOTKS_QA());
            Add("ADOTKS_QADetail", new ADOTKS_QADetail());
            Add("ADOTKS_QAType", new ADOTKS_QAType());
            Add("ADOTKS_Evaluation", new ADOTKS_Evaluation());
            Add("ADOBase_UserInfo", new ADOBase_UserInfo());
            Add("ADOBase_AppendProductDetail", new ADOBase_AppendProductDetail());
            Add("ADOBase_AppendShopWare", new ADOBase_AppendShopWare());
            Add("ADOTKS_Messige", new ADOTKS_Messige());
            Add("ADOFinance_OrderInfo", new ADOFinance_OrderInfo());
            Add("ADOBase_AppendProductDetail", new ADOBase_AppendProductDetail());
            Add("ADOTKS_ExaminationPaper", new ADOTKS_ExaminationPaper());
            Add("ADOTKS_CustomGroup", new ADOTKS_CustomGroup());
            Add("ADOTKS_Schedule", new ADOTKS_Schedule());
            Add("ADOTKS_CustomDetail", new ADOTKS_CustomDetail());
            Add("ADOTKS_Member_Main", new ADOTKS_Member_Main());
            Add("ADOTKS_Result", new ADOTKS_Result());
            Add("ADOTKS_ExamPlan", new ADOTKS_ExamPlan());
            Add("ADOBase_AppendProperty", new ADOBase_AppendProperty());
            Add("ADOAutomatic_certification", new ADOAutomatic_certification());
            Add("ADOTKS_LearnToSet", new ADOTKS_LearnToSet());
            Add("ADOTKS_Interacts", new ADOTKS_Interacts());

            Add("ADOTKS_LiveTelecast", new ADOTKS_LiveTelecast());
            Add("ADOBase_FrontMenu", new global::ADOBase_FrontMenu());
            Add("ADOTKS_Mall_AD", new ADOTKS_Mall_AD());
            Add("ADOTKS_Campaign", new global::ADOTKS_Campaign());

            Add("ADOTKS_ResourceLibrary", new ADOTKS_ResourceLibrary());
            return str;
        }

        /// <summary>
        /// 内容截取作用
        /// </summary>
        /// <param name="num">截取字数</param>
        public string Jiequ(string text, int num)
        {
            // Returns the first num characters, e.g. ("abcdef", 3) gives "abc"; text no longer
            // than num is returned unchanged.
            if (text.Length > num) 
            {
                return text.Substring(0, num);
            }
            else
                return text;
        }


        private NVelocity.App.VelocityEngine vltEngine = null;
        /// <summary>
        /// Created lazily by Add and read by TemplateOver, so values accumulate across calls on the
        /// same instance.
        /// </summary>
        NVelocity.Context.IContext context = null;

        /// <summary>
        /// 读取页面
        /// </summary>
        public string GetPageHtml(string path, string Template)
        {
            if (!RM.Common.DotNetFile.DirFileHelper.IsExistFile(path))
            {
                // Removes the Template folder name before the file name and substitutes default,
                // e.g. D:\site\Template\blue\index.htm with Template "blue" becomes
                // D:\site\Template\default\index.htm.
                path = path.Substring(0, path.LastIndexOf('\\') - Template.Length -1) + "\\default\\" + path.Substring(path.LastIndexOf('\\'));
                if (!RM.Common.DotNetFile.DirFileHelper.IsExistFile(path))
                {
                    // This message is returned as the page text rather than thrown, so callers
                    // receive it in place of the page content.
                    return "找不到对应的模板文件- Templates is NULL";
                }
            }
            // Template files are read as GB2312.
            System.IO.StreamReader sr = new System.IO.StreamReader(path, System.Text.Encoding.GetEncoding("GB2312"));
            string str = sr.ReadToEnd();
            sr.Dispose();
            sr.Close();
            return str;
        }

        /// <summary>
        /// 取值属性
        /// </summary>
        public void Add(string key, object  value)
        {
            if (context == null)
            {
                context = new NVelocity.VelocityContext();
            }
            context.Put(key, value);
        }


        /// <summary>
        /// 页面模板转换
        /// </summary>
        public string TemplateOver(string templateStr)
        {
            using (System.IO.StringWriter sw = new System.IO.StringWriter())
            {
                // Renders templateStr into the writer using the names registered through Add.
                vltEngine.Evaluate(context, sw, null, templateStr);
                string result = sw.GetStringBuilder().ToString();
                sw.Flush();
                sw.Close();
                sw.Dispose();
                return result;
            }
        }

        #endregion
    }
}
