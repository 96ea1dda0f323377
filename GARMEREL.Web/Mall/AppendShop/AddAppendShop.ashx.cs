/*
 * HTTP handler that saves a mall shop item from posted form fields and files. It deletes the
 * existing photos, properties and record for the posted key, reinserts the record, and then parses
 * AppendProperty_value into property rows. For each option it stores a 200x200 and a 600x600 photo
 * record. Replies are single codes: "1" success, "2" missing key or failed insert, "3" rejected
 * image, "4" directory creation failure. Response.End stops processing after each reply. A session
 * "picture" value takes precedence over the posted ShopPhoto and is cleared once read.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetConfig;
using System.Collections.Generic;
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.IDAO;
using System.IO;
using RM.Common.DotNetImage;
using RM.Common.DotNetBean;
using RM.Common.DotNetUI;
using RM.Common.DotNetCode;

namespace GARMEREL.Web.Mall.AppendShop
{
    /// <summary>
    /// AddAppendShop 的摘要说明
    /// </summary>
    public class AddAppendShop : IHttpHandler, IRequiresSessionState
    {
        
        /// <summary>
        /// 图片和视频稍等
        /// </summary>
        List<string> appendlist = new List<string>();
        /// <summary>
        /// 本次请求内图片编号序号
        /// </summary>
        int photoSeq = 0;
        /// <summary>
        /// Builds the item in a fixed order: delete old data, insert the record, then store each
        /// property entry and its photos.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {         
            //文件上传同时上传其他值
            RM_System_IDAO idao = new RM_System_Dal();
            // Used for all photo inserts in the property loop.
            ADOBase_AppendPhoto tdao = new ADOBase_AppendPhoto();
            #region 基本表
            string ShopWare_Name = context.Request.Form["ShopWare_Name"];
            string ShopWare_Type = context.Request.Form["ShopWare_Type"];
            string ShopWare_Price = context.Request.Form["ShopWare_Price"];
            string ShopWare_Unit = context.Request.Form["ShopWare_Unit"];
            string ShopWare_Discription = context.Request.Form["ShopWare_Discription"];
            string Key = context.Request.Form["KeyF"];
            string ShopWare_Dispatching = context.Request.Form["ShopWare_Dispatching"];
            string ShopWare_City = context.Request.Form["ShopWare_City"];
            string AppendProperty_value = context.Request.Form["AppendProperty_value"];
            string ShopPhoto = context.Request.Form["ShopPhoto"];
            #endregion
            string[] arr = new string[]{};
            string imgpath = "";
            //获得是编辑时
            if (Key == null||Key=="")
            {
                // Without a key, the handler replies "2" and Response.End stops the request.
                context.Response.Write("2");
                context.Response.End();
            }
            // A missing or non-numeric price or dispatching value makes int.Parse throw here.
            int iShopWare_Price = int.Parse(ShopWare_Price);
            int iShopWare_Dispatching = int.Parse(ShopWare_Dispatching);
            //先删除原有图片
            ADOBase_AppendPhoto tdao1 = new ADOBase_AppendPhoto();
            // An edit is a delete followed by an insert with the same key. If the insert below
            // fails, the item's old data has already been removed.
            int status = tdao1.DeleteShopPhoto(Key);
            //删除原有属性
            ADOBase_AppendProperty tdao2 = new ADOBase_AppendProperty();
            status = tdao2.DeleteList(Key);
            ADOBase_AppendShopWare tdao3 = new ADOBase_AppendShopWare();
            status = tdao3.Delete(Key);


            // An image path left in the session takes precedence over the posted ShopPhoto field.
            if (context.Session["picture"]!=null)
            {
               imgpath= context.Session["picture"] + "";
            }
            else
            {
                imgpath = ShopPhoto;
            }
            // Cleared so a later request does not reuse this image.
            context.Session["picture"] = null;
            Base_AppendShopWare bas = new Base_AppendShopWare() {  ShopWare_Name=ShopWare_Name,Deletemark=1,
                ShopWare_CreateDate=DateTime.Now,ShopWare_Discription=ShopWare_Discription,ShopWare_ID=Key,ShopWare_Photo= imgpath,ShopWare_Price=iShopWare_Price ,
            ShopWare_Type=ShopWare_Type,ShopWare_Unit=ShopWare_Unit,ShopWare_City=ShopWare_City,ShopWare_Dispatching=iShopWare_Dispatching };
            ADOBase_AppendShopWare tdao4 = new ADOBase_AppendShopWare();
            // With no property values, a successful insert replies "1" and ends here. Otherwise
            // execution falls through to the property parsing.
            if (tdao4.Add(bas)>0)
            {
            
                if (AppendProperty_value != null && AppendProperty_value != "")
                {
                }
                else
                {
                    context.Response.Write("1");
                    context.Response.End();
                 }

            }
            else
            {
                context.Response.Write("2");
                context.Response.End();
            }

            //附表
            string strpFunction = "";
            string strtypeid = "";
            string strvalue = "";
            if (AppendProperty_value != null && AppendProperty_value != "")
            {
                // Entries are comma separated, each entry holds ';'-separated "name|value"
                // segments, and empty entries are dropped. For example,
                // "Pfunction|Color;typeid|2;selectvalue1|Red" gives name Color, type 2 and values
                // "Red|".
                arr = AppendProperty_value.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            }
            
            #region 属性存储
            // arr starts as an empty array, so the loop runs zero times when nothing was posted.
            if (arr != null)
            {
                for (int j = 0; j < arr.Count(); j++)
                {
                    // The values and sort counter reset for each entry. The name and type id keep
                    // the previous entry's values when an entry omits them.
                    strvalue = "";
                    int k = 1;
                    string[] strarr = arr[j].Split(';');
                    for (int i = 0; i < strarr.Count(); i++)
                    {
                        if (strarr[i].StartsWith("Pfunction"))
                        {
                            strpFunction = strarr[i].Substring(strarr[i].IndexOf("|") + 1);
                        }
                        else if (strarr[i].StartsWith("typeid"))
                        {
                            strtypeid = strarr[i].Substring(strarr[i].IndexOf("|") + 1);
                        }
                        else if (strarr[i].StartsWith("value"))
                        {
                            strvalue = strarr[i].Substring(strarr[i].IndexOf("|") + 1);
                            
                        }
                        else if (strarr[i].StartsWith("selectvalue"))
                        {

                            string gid = strarr[i].Substring(0, strarr[i].IndexOf("|"));
                            // Consecutive segments with the same control name are skipped, so
                            // "selectvalue1|Red;selectvalue1|Blue" keeps only Red.
                            if (i > 0 && (gid == strarr[i - 1].Substring(0, strarr[i - 1].IndexOf("|"))))
                            {
                                continue;
                            }
                            string t_value = strarr[i].Substring(strarr[i].IndexOf("|") + 1);
                            string controlname = strarr[i].Substring(0, strarr[i].IndexOf('|'));
                            strvalue = strvalue + t_value + "|";
                            // The text field paired with the control has the same suffix after the
                            // first "ue". For "selectvalue1", that suffix is "1", so the field
                            // read is textfield1.
                            imgpath = context.Request.Form["textfield" + controlname.Substring(controlname.IndexOf("ue") + 2)];
                            // A path that already points under /Resources/Img reuses the existing
                            // image, and no file is read.
                            if (imgpath.Contains("/Resources/Img"))
                            {
                                string file_id = "";
                                // The time parts are followed by "_" and a per-request counter, so
                                // two photos saved in the same millisecond still get distinct ids.
                                file_id = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() +
                                     DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + DateTime.Now.Millisecond.ToString() + "_" + (++photoSeq).ToString();//编号与上传图片顺序对应,植入多上传
                                Base_AppendPhoto api = new Base_AppendPhoto()
                                {
                                    AppendPhoto_ID = file_id,
                                    AppendPhoto_Key = Key,
                                    AppendPhoto_Path = imgpath,
                                    AppendPhoto_Sort = k,
                                    AppendPhoto_ObjID = t_value,
                                    AppendPhot_CreateDate = DateTime.Now,
                                 };
                                // The large version is located by swapping the 200x200_ prefix for
                                // 600x600_.
                                imgpath = imgpath.Replace("200x200_", "600x600_");
                                Base_AppendPhoto api1 = new Base_AppendPhoto()
                                {
                                    AppendPhoto_ID = file_id + "_600",
                                    AppendPhoto_Key = Key,
                                    AppendPhoto_Path = imgpath,
                                    AppendPhoto_Sort = k,
                                    AppendPhoto_ObjID = t_value,
                                    AppendPhot_CreateDate = DateTime.Now,
                                };
                               
                                    // Both records must be inserted or the reply is "2". The
                                    // second insert is not attempted if the first fails.
                                    if (tdao.Add(api) > 0 && tdao.Add(api1)>0)
                                    { }
                                    else
                                    {
                                        context.Response.Write("2");
                                        context.Response.End();
                                    }
                            }
                            else
                            {
                                #region 添加新属性值
                                
                                //获取图片
                                HttpPostedFile file = HttpContext.Current.Request.Files[controlname];
                                string hzm1 = "";

                                ImgOperate imgope = new ImgOperate();
                                if (file != null)
                                {
                                    string file_id = "";


                                    #region 生成文件编号；生成保存文件
                                    // Anything Verifyimg does not report as "ok" replies "3".
                                    if (imgope.Verifyimg(file) == "ok")
                                    {
                                        //文件名
                                        string filename = file.FileName;
                                        int ilasindex = filename.LastIndexOf(".");
                                        hzm1 = filename.Substring(ilasindex).ToString();
                                        file_id = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() +
                                             DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + DateTime.Now.Millisecond.ToString() + "_" + (++photoSeq).ToString();//编号与上传图片顺序对应,植入多上传

                                        //检查上传文件目录,没有则创建

                                        string filepath = HttpContext.Current.Server.MapPath("/Resources/Img/");
                                        if (!Directory.Exists(filepath))
                                        {
                                            try
                                            {
                                                Directory.CreateDirectory(filepath);
                                            }
                                            catch (Exception)
                                            {
                                                context.Response.Write("4");
                                                context.Response.End();
                                            }
                                        }
                                        // The original is saved under the id, then cropped into
                                        // two square "Cut" versions prefixed 200x200_ and
                                        // 600x600_.
                                        filepath = filepath + file_id + hzm1;

                                        file.SaveAs(filepath);
                                        string path2 = HttpContext.Current.Server.MapPath("/Resources/Img/" + "200x200_" + file_id + hzm1);

                                        //生成缩略图大小图片，原图保留，取尺寸中最小值进行正方形缩放，以处理高宽不一致情况，以免变形
                                      ImgOperate.MakeThumbnail(filepath, path2, 200, 200, "Cut", 0);
                                        string path3 = HttpContext.Current.Server.MapPath("/Resources/Img/" + "600x600_" + file_id + hzm1);

                                        //生成缩略图大小图片，原图保留，取尺寸中最小值进行正方形缩放，以处理高宽不一致情况，以免变形
                                        ImgOperate.MakeThumbnail(filepath, path3, 600, 600, "Cut", 0);
                                    }
                                    else
                                    {
                                        context.Response.Write("3");
                                        context.Response.End();
                                    }


                                    #endregion

                                    #region 存储
                                    // The records point to the two cropped files, not the
                                    // original; the 600 record's id is suffixed "_600".
                                    Base_AppendPhoto api = new Base_AppendPhoto()
                                    {
                                        AppendPhoto_ID = file_id,
                                        AppendPhoto_Key = Key,
                                        AppendPhoto_Path = "/Resources/Img/" + "200x200_" + file_id + hzm1,
                                        AppendPhoto_Sort = k,
                                        AppendPhoto_ObjID = t_value,
                                        AppendPhot_CreateDate = DateTime.Now,
                                    };
                                    Base_AppendPhoto api1 = new Base_AppendPhoto()
                                    {
                                        AppendPhoto_ID = file_id + "_600",
                                        AppendPhoto_Key = Key,
                                        AppendPhoto_Path = "/Resources/Img/" + "600x600_" + file_id + hzm1,
                                        AppendPhoto_Sort = k,
                                        AppendPhoto_ObjID = t_value,
                                        AppendPhot_CreateDate = DateTime.Now,
                                    };

                                    if (tdao.Add(api) > 0 && tdao.Add(api1) > 0)
                                    {
                                        
                                    }
                                    else
                                    {
                                        context.Response.Write("2");
                                        context.Response.End();
                                    }
                                    #endregion
                                    // k advances only after a newly uploaded photo, so it orders
                                    // the uploaded photos within one entry.
                                    k++;
                                }
                                #endregion

                            }

                        }
                        

                    }
                    //筛选控件类型

                    string Imgtype = "";
                    // Type ids 1 and 3 map to "txt", 2 to "select" and 5 to "textarea"; any other
                    // id leaves the style empty.
                    switch (strtypeid)
                    {
                        case "1":
                            Imgtype = "txt";
                            break;
                        case "2":
                            Imgtype = "select";
                            break;
                        case "3":
                            Imgtype = "txt";
                            break;
                        case "5":
                            Imgtype = "textarea";
                            break;
                        default:
                            break;
                    }
                    // The control id is the pinyin form of the property name.
                    string controName = new PinyinHelper().Pinyin(strpFunction);

                    // The property row stores the pipe-joined option values as its data source and
                    // links to the item through Property_Function. It also reads the current
                    // session user for the creator fields.
                    Base_AppendProperty bap = new Base_AppendProperty()
                    {
                        CreateDate = DateTime.Now.ToString(),
                        CreateUserId = RequestSession.GetSessionUser().UserId + "",
                        CreateUserName = RequestSession.GetSessionUser().UserName + "",
                        DeleteMark = "1",
                        Property_Colspan = "0",
                        Property_Control_DataSource = strvalue,
                        Property_Control_Style = Imgtype,
                        Property_Control_ID =controName ,
                        Property_Control_Length = "206px",
                        Property_Control_Type = strtypeid,
                        Property_Function = Key,
                        Property_ID = CommonHelper.GetGuid,
                        Property_Name = strpFunction
                    };
                    // On success, the option values are turned into a quoted, comma-separated list
                    // with single quotes doubled. For example, "Red|Blue|" becomes 'Red','Blue',
                    // which is passed with the key to DeleteShopPhoto.
                    int status1 = tdao2.AddShop(bap);
                    if (status1 > 0)
                    {
                        //删除不在当前属性值中的图片
                        string shtml = "";
                        string[] shvalue = strvalue.Split(new Char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < shvalue.Count(); i++)
                        {
                            if ((i + 1) == shvalue.Count())
                            {
                                shtml = shtml + "'" + shvalue[i].Replace("'", "''") + "'";
                            }
                            else
                            {
                                shtml = shtml + "'" + shvalue[i].Replace("'", "''") + "',";
                            }
                        }
                        ADOBase_AppendPhoto photo = new ADOBase_AppendPhoto();
                        photo.DeleteShopPhoto(Key, shtml);


                    }
                    else
                    {
                        context.Response.Write("2");
                        context.Response.End();
                    }


                }
                // Reached only after every entry was stored without an earlier reply.
                context.Response.Write("1");
                context.Response.End();
             
            }
            #endregion

        }

        /// <summary>
        /// Returning false gives each request a new handler instance, so photoSeq and the other
        /// fields start fresh.
        /// </summary>
        public bool IsReusable {
            get {
                return false;
            }
        }
    }
}
