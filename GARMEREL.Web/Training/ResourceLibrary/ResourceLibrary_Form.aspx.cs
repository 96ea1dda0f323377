/*
 * Saves one or more resource-library entries posted from a form, where each field carries
 * comma-separated values that line up by position. Init serializes all courseware types to JSON in
 * JsonType for the page. Save_Click splits the fields and inserts one record for each non-empty
 * name, adding the session user, the file size and the file extension. It then clears two Redis
 * hash entries and shows a localized success or failure alert.
 */
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RM.Common.DotNetRedis;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetCode;

namespace GARMEREL.Web.Training.ResourceLibrary
{
    /// <summary>
    /// 资源库操作类
    /// </summary>
    public partial class ResourceLibrary_Form : Page, IRequiresSessionState
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Init();
        }

        public string JsonType="";
        /// <summary>
        /// Runs on postbacks too, so JsonType is rebuilt on every request.
        /// </summary>
        public void Init() 
        {
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            ADOTKS_CoursewareType ado = new ADOTKS_CoursewareType();
            IList<PRINOVIO_CoursewareType> udt = ado.GetAll();
            this.JsonType = serializer.Serialize(udt);
        }

        private HashOperator adoredis = new HashOperator();
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Save_Click(object sender, EventArgs e)
        {
            //资源名称
            string url1 = Request["Resource_Name"];
            //资源地址
            string url2 = Request["Resource_Url"];
            //资源类型ID
            string ResourceTypeID = Request["Resource_TypeID"];
            //资源类型名称
            string ResourceTypeName = Request["Resource_TypeName"];
            //编辑/在线播放
            string Resource_Code = Request["Resource_Code"];
            //是否显示
            string Resource_IsShow = Request["Resource_IsShow"];

            string Resource_Dis = Request["Resource_Dis"];

            ADOTKS_ResourceLibrary adoResource = new ADOTKS_ResourceLibrary();
            // An empty or missing name list skips all inserts and shows the failure message
            // instead.
            if (!string.IsNullOrEmpty(url1))
            {
                // The lists are matched by index, so every other comma list must hold at least as
                // many entries as this one; names "a,b" need URLs such as "u1,u2".
                string[] FileName1 = url1.Split(',');

                string[] FileName2 = url2.Split(',');

                string[] FileName3 = ResourceTypeID.Split(',');

                string[] FileName4 = ResourceTypeName.Split(',');

                string[] FileName5 = Resource_Code.Split(',');

                string[] FileName6 = Resource_IsShow.Split(',');

                // Descriptions are read as separate form values rather than split on commas, so
                // one description may itself contain commas. Positions past the end of this array
                // fall back to "" below.
                string[] FileName7 = Request.Params.GetValues("Resource_Dis") ?? new string[0];

                for (int it = 0; it < FileName1.Count(); it++)
                {
                    // A blank name, as in "a,,b", is skipped, but its position still uses up the
                    // matching entries of the other lists.
                    if (!string.IsNullOrEmpty(FileName1[it]))
                    {
                        // Each row gets a new GUID key and a creation time cut to whole seconds by
                        // the string round trip.
                        PRINOVIO_ResourceLibrary dr = new PRINOVIO_ResourceLibrary();
                        //主键
                        dr.Resource_ID = CommonHelper.GetGuid;
                        //资源名称
                        dr.Resource_Name = FileName1[it];
                        //资源描述
                        dr.Resource_Dis = it < FileName7.Length ? FileName7[it] : "";
                        //资源地址
                        dr.Resource_Url = FileName2[it];
                        //资源类型ID
                        dr.Resource_TypeID = FileName3[it];
                        //创建时间
                        dr.Resource_Date = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                        //资源类型名称
                        dr.Resource_TypeName = FileName4[it];

                        // The code and show-flag entries must parse as integers, or
                        // Convert.ToInt32 throws and the loop stops at that row.
                        dr.Resource_Code = Convert.ToInt32(FileName5[it]);
                        //是否显示
                        dr.Resource_IsShow = Convert.ToInt32(FileName6[it]);
                        //资源上传人ID
                        dr.Resource_UserId = RequestSession.GetSessionUser().UserId.ToString();
                        //资源上传人姓名
                        dr.Resource_UserName = RequestSession.GetSessionUser().UserName.ToString();
                        //文件大小
                        dr.Resource_FileSize = Convert.ToInt32(FileSize(dr.Resource_Url));
                        //文件类型
                        dr.Resource_FilePostfix = dr.Resource_Url.Substring(dr.Resource_Url.LastIndexOf(".") + 1);
                        //文件状态
                        dr.DeleteMark = 1;
                        //向数据库保存文件路径信息
                        adoResource.AddLib(dr);
                    }
                }
                // Runs once after all inserts and removes the hash entries keyed by the filter
                // text for Resource_Code 1 and 2, so those keys do not keep serving data from
                // before this save.
                adoredis.Remove(" and Resource_Code=" + 1);
                adoredis.Remove(" and Resource_Code=" + 2);
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG"));
            }
            else
            {
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("SB"));
            }
        }

        /// <summary>
        /// 获取资源文件的大小
        /// </summary>
        /// <param name="url">虚拟路径</param>
        /// <returns>返回M单位</returns>
        public long FileSize(string url)
        {
            // Maps the virtual path to disk and converts bytes to whole megabytes by integer
            // division: 5,500,000 bytes gives 5,371 KB, which gives 5 MB. Any file under 1 MB
            // gives 0.
            try
            {
                string strUrl = Request.MapPath(url);
                System.IO.FileInfo fi = new System.IO.FileInfo(strUrl);
                return fi.Length / 1024 / 1024;
            }
            catch (Exception)
            { }
            // A failure to map the path or read the file also yields 0, so the size never stops a
            // save.
            return 0;
        }

    }
}
