/*
 * Renders the main frame page from the configured template for a logged-in session user. A request
 * without a session user has its session abandoned and is redirected to /Index.htm. On a
 * non-postback load, the template file named after this page is read. The <$OpenUrl $> marker is
 * replaced with the OpenUrl setting when that setting is non-empty. The HTML is then written
 * directly and the response ends.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using GARMEREL.Busines.DAL;

namespace GARMEREL.Web.Frame
{
    public partial class MainPet : System.Web.UI.Page
    {
        /// <summary>
        /// Filled from the OpenUrl app setting and used to replace the template marker.
        /// </summary>
        public string openurl;
        protected void Page_Load(object sender, EventArgs e)
        {

            //防止没有绕过登陆界面直接访问MainPet页面的方式
            if (RM.Common.DotNetBean.RequestSession.GetSessionUser() == null)
            {
                // Abandon plus Clear throws away any session state before the redirect; Redirect
                // with only a URL also ends the response.
                Session.Abandon();
                Session.Clear();
                Response.Redirect("/Index.htm");

            }

            //SSO登录
            if (RM.Common.DotNetBean.RequestSession.GetSessionUser() == null)
            {

                if (Request.UrlReferrer != null)
                {
                    string ss = Request.UrlReferrer.AbsoluteUri;
                    openurl = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("OpenUrl");
                    if (ss.Contains(openurl))
                    {
                        Frame frame = new Frame(); //获取登陆接口权限等
                        string FlagLogin = frame.GetLogin(RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("OpenUserName"), RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("OpenUserpwd"));
                        if (FlagLogin != "3")
                        {
                            Response.Write("<center>SSO授权失败!请检查接口是否正确！</center>");
                            Response.End();
                        }
                        else
                        {
                            Response.Redirect(Request.FilePath.ToString());
                        }

                    }
                    else
                    {

                        Response.Write("<center>SSO授权失败!请检查接口是否正确！</center>");
                        Response.End();
                    }
                }
                else
                {

                    if (Request["OpenUrl"]!=null)
                    {
                        string OpenUrlWeb = Request["OpenUrl"];
                        string Name = Request["OpenUserName"];
                        string pwd = Request["OpenUserpwd"];
                        string returnurl = Request["retURL"];
                        Frame frame = new Frame(); //获取登陆接口权限等
                        string FlagLogin = frame.GetLogin(Name, pwd);
                        if (FlagLogin != "3")
                        {
                            Response.Write("<center>SSO授权失败!请检查接口是否正确！</center>");
                            Response.End();
                        }
                        else
                        {
                            Response.Redirect(returnurl);
                        }
                       
                    }
                    else
                    {
                        Response.Redirect("Login.aspx");
                    }
                 
                }
               
            }
            //SSO登录结束

            if (!IsPostBack)
            {
                CalroTra.Dal.Templates CMModel_temp = new CalroTra.Dal.Templates();
                string Template = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("Template");
                System.Text.StringBuilder Maindo_Windows = new System.Text.StringBuilder();
                // As on the login page, the last URL segment selects the template, e.g.
                // MainPet.aspx reads MainPet.htm.
                Maindo_Windows.Append(CMModel_temp.HtmlCommon(Server.MapPath("/Template/" + Template + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));
                openurl = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("OpenUrl");
                if (Maindo_Windows.ToString().IndexOf("<$OpenUrl $>") > 0)//外部登录地址...
                {

                    // An empty or missing setting leaves the marker text in the page rather than
                    // writing an empty address.
                    if (openurl != "" && openurl != null)//防止为空时写入错误
                    {
                        Maindo_Windows.Replace("<$OpenUrl $>", openurl);
                    }

                }
                // Writes the builder's text directly, and End keeps the .aspx markup from being
                // appended.
                Response.Write(Maindo_Windows);
                Response.End();


            }
        }


    }
}
