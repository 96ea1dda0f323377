/*
 * Edit form for a mall advertisement. On first load with an AD_ID, it binds the stored row to the
 * controls, picks the image path, and fills the size field from a Redis hash or, on a cache miss,
 * from the database. Save_Click parses the "width*height" size, clears that cache entry, and
 * stores an optional uploaded image with a cropped thumbnail of that size. It then adds or edits
 * the row keyed by AD_ID.
 */
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetImage;
using RM.Common.DotNetRedis;
using RM.Common.DotNetUI;
using GARMEREL.Web.App_Code;
using System;
using System.Collections;
using System.Text;

namespace GARMEREL.Web.Mall.AD
{
    public partial class Mall_ADForm : PageBase
    {
        /// <summary>
        /// Image path for the form; it falls back to a placeholder image when the row has no
        /// AD_PHOTOPATH.
        /// </summary>
        public string photopath = "";
        private string ADid;
        /// <summary>
        /// Hash "PRINOVIO_MALL_AD_AD_ID" stores one field per ad id, holding that ad's size string.
        /// </summary>
        private HashOperator adoredis = new HashOperator();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Read on every request, including postbacks, because Save_Click decides between add
            // and edit from it.
            ADid = Request["AD_ID"];
            if (!IsPostBack)
            {
                // New ads (no AD_ID) start with an empty form.
                if (!string.IsNullOrEmpty(ADid))
                    if (!IsPostBack)
                        Init();
            }
        }

        public void Init()
        {
            // 绑定Form表单控件
            Hashtable ht = DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_MALL_AD", "AD_ID", ADid);
            // Controls are bound only when the lookup returned fields.
            if (ht.Count > 0 && ht != null)
            {
                ControlBindHelper.SetWebControls(Page, ht);
            }

            if (ht["AD_PHOTOPATH"]== null)
            {
                photopath = "/Training/Courseware/Office/NullPhoto.gif";
            }
            else
            {
                photopath = ht["AD_PHOTOPATH"].ToString();
            }
          

            string s;
            // Cache lookup by ad id; an empty or missing value falls through to the database
            // query.
            s = adoredis.Get<string>("PRINOVIO_MALL_AD_AD_ID", ADid);
            if (string.IsNullOrEmpty(s))
            {

                var sb = new StringBuilder();
                sb.Append("select ad_size from prinovio_mall_ad where ad_id='" + ADid.Replace("'", "''") + "'");
                s = DataFactory.SqlDataBase().GetObjectValue(sb).ToString();
                AD_Size.Value = s;//宽高度赋值

                // The value read from the database is cached with an expiry argument of 300.
                adoredis.Set<string>("PRINOVIO_MALL_AD_AD_ID", ADid, s, 300);
            }
            else
            {
                AD_Size.Value = s;//宽高度赋值
            }

        }

        protected void Save_Click(object sender, EventArgs e)
        {
   
            string hzm1 = "";
            string file_id = "";
            // A new ad gets a fresh GUID as its AD_ID field, while ADid stays empty as the key
            // passed to Submit_AddOrEdit.
            string Id = CommonHelper.GetGuid;
            Hashtable saveht = new Hashtable();
            if (!string.IsNullOrEmpty(ADid))
            {
                Id = ADid;
            }
            else
            {
                ADid = "";
            }
            string Size = AD_Size.Value;//获取页面宽高度
            int index = Size.IndexOf("*");
            int width, heigh;
            // The size must be "W*H" with both halves integers. For example, "300*200" gives index
            // 3, width 300 and heigh 200. A missing '*' or a non-numeric half shows the failure
            // message and saves nothing.
            if (index < 0 || !int.TryParse(Size.Substring(0, index), out width) || !int.TryParse(Size.Substring(index + 1), out heigh))
            {
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("SB"));
                return;
            }
            // Cleared before saving so the next Init reads the new size from the database.
            adoredis.Remove("PRINOVIO_MALL_AD_AD_ID", ADid);//移除缓存
            // AD_PhotoPath is put into the hashtable only when a file is uploaded.
            if (FileUpload1.PostedFile.FileName != "")
            {
                ImgOperate Imgope = new ImgOperate();

                string vfile = Imgope.Verifyimg(FileUpload1);

                if (vfile == "ok")
                {
                    //文件名
                    string filename = FileUpload1.PostedFile.FileName;
                    int ilasindex = filename.LastIndexOf(".");
                    hzm1 = filename.Substring(ilasindex).ToString();
                    // The file id is the current year, month, day, hour, minute, second and
                    // millisecond concatenated without padding.
                    file_id = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() +
                         DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() +
                         DateTime.Now.Millisecond.ToString();

                    string filepath = Server.MapPath("/Resources/AD/");
                    if (!System.IO.Directory.Exists(filepath))
                    {
                        try
                        {
                            System.IO.Directory.CreateDirectory(filepath);
                        }
                        catch (Exception)
                        {
                            ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("UserInfo_Form_cjsb"));
                            return;
                        }
                    }
                    filepath = filepath + file_id + hzm1;
                    FileUpload1.PostedFile.SaveAs(filepath);

                    // The thumbnail is cut to the form's size and named like 300X200_<id><ext>.
                    // The stored AD_PhotoPath points to the original file, not the thumbnail.
                    string path2 = Server.MapPath("/Resources/AD/" + width + "X" + heigh + "_" + file_id + hzm1);
                    ImgOperate.MakeThumbnail(filepath, path2, width, heigh, "Cut", 0);
                }
                else
                {
                    ShowMsgHelper.Alert_Error(vfile);
                    return;
                }
                saveht["AD_PhotoPath"] = "/Resources/AD/" + file_id + hzm1;
            }
            saveht["AD_Size"] = Size;
            saveht["AD_EndTime"] = AD_EndTime.Value;
            saveht["AD_Order"] = AD_Order.Value;
            saveht["AD_Explain"] = AD_Explain.Value;
            saveht["AD_ID"] = Id;
            saveht["DeleteMark"] = 1;
            saveht["AD_Href"] = AD_Href.Value;
            // The outcome is reported only through the success or failure alert.
            Boolean ty = DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_MALL_AD", "AD_ID", ADid, saveht);

            if (ty)
            {
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG"));
            }
            else
            {
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("SB"));
            }

        }

    }
}
