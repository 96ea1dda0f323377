/*
 * Shows the registration and server status page, and saves the site name and logo settings.
 * Page_Load localizes the two button captions, builds a machine code from the server MAC, reads
 * the version and registration settings and fetches the license record through GetMac. DataLoad
 * then fills the protected status fields and the two input boxes. Each Get helper wraps one
 * process or runtime query and falls back to the Zhuce_wz text on any exception. Button1_Click
 * shows the text returned by Zidong, and Save_Click checks and stores an optional logo before
 * writing CustomerCompanyName to the configuration.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetUI;
using System.IO;
namespace GARMEREL.Web.RMBase.SysConfig
{
    using RM.Common.DotNetConfig;
    using RM.Common.DotNetData;
    using RM.Common.DotNetFile;
    using RM.DataBase;
    using RM.Common.DotNetCode;

    public class Zhuce : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.FileUpload FileUpload1;
        protected System.Web.UI.WebControls.Button Button2;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.HtmlControls.HtmlInputText web_name;
        protected System.Web.UI.HtmlControls.HtmlInputText anzhuang_url;
        protected System.Web.UI.WebControls.FileUpload FileUpload2;
        protected System.Web.UI.WebControls.LinkButton Save;

        /// <summary>
        /// Display strings that DataLoad fills on every load; each one holds formatted text, not
        /// raw numbers.
        /// </summary>
        protected string ServerOS;
        protected string CpuSum;
        protected string CpuType;
        protected string ServerSoft;
        protected string MachineName;
        protected string ServerName;
        protected string ServerPath;
        protected string ServerNet;
        protected string ServerArea;
        protected string ServerTimeOut;
        protected string ServerStart;
        protected string PrStart;
        protected string AspNetN;
        protected string AspNetCpu;
        protected string ServerSessions;
        protected string ServerApp;
        protected string ServerCache;
        protected string ServerAppN;
        protected string ServerFso;
        protected string RunTime;

        /// <summary>
        /// Server MAC address with the colons stripped, so AA:BB:CC:DD:EE:FF becomes AABBCCDDEEFF.
        /// </summary>
        public string jiexiema = "";

        public string Version = "";
        public string DataVersion = "";
        public string jihuo = "";
        public string banben = "";
        public string edate = "";
       
        

       
        protected void Page_Load(object sender, EventArgs e)
        {


            Button1.Text = LanguageHelper.GetKey("Zhuce_zd");
            Button2.Text = LanguageHelper.GetKey("Zhuce_sd");

            RM.DataBase.GetMac dm = new RM.DataBase.GetMac();
            jiexiema = dm.GetserverMac().Replace(":", "");
            Version = ConfigHelper.GetAppSettings("Version");
            DataVersion = ConfigHelper.GetAppSettings("DataVersion");
            // An empty RegistrationCode setting selects the Zhuce_wjh text; any other value
            // selects the Zhuce_yjh text.
            jihuo = ConfigHelper.GetAppSettings("RegistrationCode") == "" ? LanguageHelper.GetKey("Zhuce_wjh") : LanguageHelper.GetKey("Zhuce_yjh");

          
                // When no license record comes back, banben and edate keep their empty defaults.
                RM.DataBase.Shouquan m = dm.GetZhengshu();
                if (m != null)
                {
                    banben = m.ZcType;

                    // An end date of exactly 3013-01-01 is shown as the Zhuce_wxz text instead of
                    // a date; other dates use the format string stored under the Date language
                    // key.
                    if (m.Edate == Convert.ToDateTime("3013-01-01"))
                    {
                        edate =LanguageHelper.GetKey("Zhuce_wxz");
                    }
                    else
                    {
                        edate = m.Edate.ToString(LanguageHelper.GetKey("Date"));
                    }
                }

          
            DataLoad();

        }
        #region DataLoad 加载数据
        private void DataLoad()
        {
            //开始计算代码运行时间。
            DateTime startTime = DateTime.Now;
            ServerOS = Environment.OSVersion.ToString();
            CpuSum = Environment.GetEnvironmentVariable("NUMBER_OF_PROCESSORS");
            MachineName = Server.MachineName;              //服务器名称
            ServerName = Request.ServerVariables["SERVER_NAME"];            //服务器IP
            ServerPath = Request.ServerVariables["APPL_PHYSICAL_PATH"];     //网站目录
            ServerNet = ".NET CLR " + Environment.Version.ToString();          //.net信息
            // TickCount is milliseconds since the system started, and dividing by 3,600,000 gives
            // hours, so 9,000,000 ms shows as 2.50.
            ServerStart = (Environment.TickCount / 3600000.0).ToString("N2");  //服务器到本次启动的时间
            PrStart = GetPrStart();             //iis应用程序池启动时间
            AspNetN = GetAspNetN();             //.NET内存
            AspNetCpu = GetAspNetCpu();         //.NETCPU占用总秒数
            // The session count covers only the current visitor's session items, while the
            // application and cache counts cover the whole application.
            ServerSessions = Session.Contents.Count.ToString ();
            ServerApp = Application.Contents.Count.ToString();
            ServerCache = Cache.Count.ToString();
            ServerAppN = GetServerAppN();       //应用程序内存
            // Checks whether this COM class can be created on the server.
            ServerFso = Check("Scripting.FileSystemObject");
            ServerTimeOut = Server.ScriptTimeout.ToString() + LanguageHelper.GetKey("MS");
            web_name.Value = ConfigHelper.GetAppSettings("CustomerCompanyName").ToString();
            anzhuang_url.Value = Request.ServerVariables["APPL_PHYSICAL_PATH"];
            DateTime endTime = DateTime.Now;
            this.EnableViewState = false;
            //计算代码运行时间，输出。
            RunTime = (endTime - startTime).TotalMilliseconds.ToString();
        }
        #endregion
        #region GetServerAppN 应用程序内存
        private string GetServerAppN()
        {
            string SServerAppN;
            try
            {
                // GetTotalMemory(false) reports managed heap bytes without forcing a collection;
                // dividing by 1,048,576 gives megabytes, so 52,428,800 bytes shows as 50.00M.
                SServerAppN = (GC.GetTotalMemory(false) / 1048576.0).ToString("N2") + "M";
            }
            catch
            {
                SServerAppN = LanguageHelper.GetKey("Zhuce_wz");
            }
            return SServerAppN;
        }
        #endregion
        #region GetAspNetN .NET内存
        private string GetAspNetN()
        {
            string SAspNetN;
            try
            {
                // WorkingSet64 is the physical memory of the whole process in bytes, so it
                // includes native memory beyond the managed heap measured by GetServerAppN.
                SAspNetN = (System.Diagnostics.Process.GetCurrentProcess().WorkingSet64 / 1048576.0).ToString("N2") + "M";
            }
            catch
            {
                SAspNetN = LanguageHelper.GetKey("Zhuce_wz");
            }
            return SAspNetN;
        }
        #endregion
        #region GetAspNetCpu .NETCPU占用总秒数
        private string GetAspNetCpu()
        {
            string SAspNetCpu;
            try
            {
                // Total CPU time of the process in seconds, rounded to a whole number by the N0
                // format.
                SAspNetCpu = System.Diagnostics.Process.GetCurrentProcess().TotalProcessorTime.TotalSeconds.ToString("N0");
            }
            catch
            {
                SAspNetCpu = LanguageHelper.GetKey("Zhuce_wz");
            }
            return SAspNetCpu;
        }
        #endregion
        #region GetPrStart  启动时间
        private string GetPrStart()
        {
            string SGetPrStart;
            try
            {
                // Start time of the hosting process, formatted with the current culture.
                SGetPrStart = System.Diagnostics.Process.GetCurrentProcess().StartTime.ToString();
            }
            catch
            {
                SGetPrStart = LanguageHelper.GetKey("Zhuce_wz");
            }
            return SGetPrStart;
        }
        #endregion
        #region Check 获取Com组件
        /// <summary>
        /// 获取Com组件
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private string Check(string obj)
        {
            try
            {
                // Creating the object by its ProgID is the test itself; only success or failure
                // decides the returned text.
                Object tmpdim = Server.CreateObject(obj);
                return LanguageHelper.GetKey("Zhuce_zc");
            }
            catch
            {
                return LanguageHelper.GetKey("Zhuce_bzc");
            }
        }
        #endregion
        
        protected void Button1_Click(object sender, EventArgs e)
        {
            
            RM.DataBase.GetMac dm = new RM.DataBase.GetMac();
            
            // Whatever text Zidong returns is shown to the user as a warning.
            string aa=dm.Zidong();

            ShowMsgHelper.showWarningMsg(aa);

           

        }
        protected void Save_Click(object sender, EventArgs e)
        {
           
            // The name is read from the posted form field rather than from the web_name control,
            // which this local variable shadows.
            string web_name = Request["web_name"].ToString();
            string anzhuang_url = this.anzhuang_url.Value;
            string str_fileName = "";
            // With no file chosen, the upload block is skipped and only the company name is saved.
            if (FileUpload2.PostedFile.FileName != "")
            {
                RM.Common.DotNetImage.ImgOperate io = new RM.Common.DotNetImage.ImgOperate();
                string template = ConfigHelper.GetAppSettings("Template");
                // Verifyimg returns ok for an accepted image; any other result is shown as an
                // error, and the method then returns without saving anything.
                string strReg = io.Verifyimg(FileUpload2);
                if (strReg == "ok")
                {

                    //判断文件格式
                    string strImgPath = FileUpload2.PostedFile.FileName;
                    int pos = strImgPath.LastIndexOf(".");
                    // Takes the extension from the last dot onwards, so banner.final.png gives
                    // .png and the file is stored as logo.png.
                    str_fileName = strImgPath.Substring(pos).ToString();
                    //判断文件格式END
                    //保存logo
                    string path = Server.MapPath("/Template/" + template + "/Images/logo/");//自动创建文件夹
                    if (!Directory.Exists(path))
                    {
                        try
                        {
                            Directory.CreateDirectory(path);
                        }
                        catch (Exception)
                        {
                            ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("UserInfo_Form_cjsb"));
                            return;
                        }
                    }

                    path = path + "logo" + str_fileName;//保存主路径+logo命名
                    // An existing logo with the same extension is removed before saving; logos
                    // with other extensions stay in the folder.
                    if (FileHelper.IsExistFile(path))
                    {
                        FileHelper.DeleteFile(path);
                    }
                    FileUpload2.PostedFile.SaveAs(path);//保存图片
                }
                else
                {
                    ShowMsgHelper.Alert_Error(strReg);
                    ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("zhuce_scpnggs"));
                    return;
                }
            }

            // Reached only when there was no upload or the upload succeeded, because every failure
            // path above returns first.
            ConfigHelper.SetValue("CustomerCompanyName", web_name);

            ShowMsgHelper.Alert(LanguageHelper.GetKey("CG_ShuaXin"));

        }

      

        public string company_logo = "";
        public string webname = "";
     
    }
}
