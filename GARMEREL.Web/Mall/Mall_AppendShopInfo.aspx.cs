/*
 * Renders an item detail page for the query-string "id", using the template named after this page.
 * It loads the item, its property list and its photos, and splits the photos into sort-0 defaults
 * and the rest. Only when the template holds both the $AppendShopInfo and $AppendShopContent
 * markers does it build the image stack, the name, price and property block with buy and cart
 * links, the thumbnail strip and the description. It then substitutes the placeholders and a
 * breadcrumb that depends on the item type's parent. The result is written without TemplateOver,
 * and a missing or empty id redirects to Mall_List.aspx.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using System.Text;
using RM.Common.DotNetConfig;
using RM.Common.DotNetBean;
using CalroTra.Models;

namespace GARMEREL.Web.Mall
{
    public class Mall_AppendShopInfo : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string shopId = Request.QueryString["id"];//物品ID
            if (shopId != null && shopId != "")
            {
                Templates html = new Templates();//模板处理类
                string model = ConfigHelper.GetAppSettings("Template");
                StringBuilder temp = new StringBuilder();
                temp.Append(html.HtmlCommon(Server.MapPath("/Template/" + model + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm"))));

                #region 初始化参数
                string Productname = "";//物品名称

                // This default breadcrumb (home, then item list) stays only when the item or its
                // type is not found below.
                string hrefList = "<a href='/'>" + LanguageHelper.GetKey("Page_firstPage") + "</a> &gt;<a href='/Mall/Mall_AppendShopList.aspx'>" + LanguageHelper.GetKey("Mall_AppendShopInfo_ShopList") + "</a>";//路径
                StringBuilder shopinfo = new StringBuilder();//物品详细
                StringBuilder conductinfo = new StringBuilder();//描述信息
                StringBuilder shophrefphoto = new StringBuilder();//物品图片切换列表

                 Base_AppendShopWare Base_AppendShopWareobj = new Base_AppendShopWare();//物品对象
                 // The item is loaded here as well as inside the marker check, so the breadcrumb
                 // section has it even when the markers are absent.
                 Base_AppendShopWareobj = new ADOBase_AppendShopWare().GetByKey(shopId);

                 ADOBase_AppendProperty Base_AppendPropertyop = new ADOBase_AppendProperty();//属性逻辑类
                 IList<Base_AppendProperty> Base_AppendPropertyobj = Base_AppendPropertyop.GetAllByFunction(shopId);//获取属性列表

                ADOBase_AppendPhoto Base_AppendPhotoop = new ADOBase_AppendPhoto();//图片逻辑对象
                // Both filters below need this list to be non-null.
                IList<Base_AppendPhoto> Base_AppendPhotoobj = Base_AppendPhotoop.GetAllByPhotoKey(shopId);//根据物品编号获取物品图片列表

                  // Photos are split by sort value, e.g. sorts 0, 0, 2 give two default photos and
                  // one switch photo.
                  IList<Base_AppendPhoto> Product_PhotoDefault = Base_AppendPhotoobj.Where(p => p.AppendPhoto_Sort == 0).ToList();//获取默认图片
                  IList<Base_AppendPhoto> Product_PhotoSwitch = Base_AppendPhotoobj.Where(p => p.AppendPhoto_Sort != 0).ToList();//获取切换图片
                  #endregion

                #region 查询物品信息
                // Both markers must appear past position 0. They are searched without the leading
                // "<", so a template holding "<$AppendShopInfo $>" finds the marker at a position
                // of at least 1.
                if (temp.ToString().IndexOf("$AppendShopInfo") > 0 && temp.ToString().IndexOf("$AppendShopContent") > 0)
                {
                    Base_AppendShopWareobj = new ADOBase_AppendShopWare().GetByKey(shopId);//获取物品对象
                    // Without an item, the info, the description and the name all fall back to the
                    // "Null" language text, or to "" when that key has no value.
                    if (Base_AppendShopWareobj == null)
                    {
                        shopinfo.Append(LanguageHelper.GetKey("Null") ?? "");
                        conductinfo.Append(LanguageHelper.GetKey("Null") ?? "");
                        Productname = LanguageHelper.GetKey("Null") ?? "";
                    }
                    else
                    {

                        // ToList never returns null, so this block runs for every found item.
                        if (Product_PhotoDefault != null)
                        {
                            bool iscover = true;//是否封面
                            // All photos are stacked in one place; only the first is visible
                            // (display:block) and the rest start hidden. Their ids are the photo
                            // IDs that the thumbnail and option links pass to onclickconvert.
                            foreach (Base_AppendPhoto photocc in Base_AppendPhotoobj)//遍历物品图片列表
                            {

                                Base_AppendPhoto obj = photocc;
                                if (iscover)//如果是封面
                                {//默认加载封面图片
                                    shopinfo.Append(" <img id='" + obj.AppendPhoto_ID + "' style='display:block;' src='" + obj.AppendPhoto_Path + "' width='300' height='225' alt='" + Base_AppendShopWareobj.ShopWare_Name + "'" + "class='csinfo_img fl' />");
                                }
                                else//其他图片自动加载
                                {
                                    shopinfo.Append(" <img id='" + obj.AppendPhoto_ID + "' style='display:none;' src='" + obj.AppendPhoto_Path + "' width='300' height='225' alt='" + Base_AppendShopWareobj.ShopWare_Name + "'" + "class='csinfo_img fl' />");
                                }
                                iscover = false;

                            }

                        }
                        shopinfo.Append("<div class='csinfo_txtli'><h1>" + HttpUtility.HtmlEncode(Base_AppendShopWareobj.ShopWare_Name) + "</h1>");
                        shopinfo.Append("<li>"+LanguageHelper.GetKey("Mall_AppendShopInfo_Price")+":<strong style='color:red; font-size:18px;'> " + Base_AppendShopWareobj.ShopWare_Price + " </strong> "+Base_AppendShopWareobj.ShopWare_Unit+"</li>");
                        if (Base_AppendPropertyobj != null)//如果物品属性不为空
                        {
                           
                            foreach (Base_AppendProperty ap in Base_AppendPropertyobj)
                            {
                                // For type "2" the data source is split on '|' with empty entries
                                // dropped, e.g. "Red||Blue" gives Red and Blue. An option is
                                // rendered only for each non-default photo whose AppendPhoto_ObjID
                                // equals it, so an option with no matching photo shows nothing and
                                // one with two matches shows two links.
                                if (ap.Property_Control_Type == "2")//如果为下拉
                                {
                                    shopinfo.Append("<li>" + HttpUtility.HtmlEncode(ap.Property_Name) + ": ");
                                    string[] itemlist = ap.Property_Control_DataSource.Split(new char[1] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                                    for (int s = 0; s < itemlist.Count(); s++)
                                    {
                                        foreach (Base_AppendPhoto photo in Product_PhotoSwitch)
                                        {
                                            if (photo.AppendPhoto_ObjID == itemlist[s])
                                            {
                                                shopinfo.Append("<a href=\"javascript:onclickconvert('" + photo.AppendPhoto_ID + "');\" style=\"border:1px solid #ccc;margin-left:5px;\" >" + HttpUtility.HtmlEncode(itemlist[s]) + "</a>");
                                            }
                                        }
                                    }
                                    shopinfo.Append("</li>");
                                }
                                else//其他
                                {
                                    // Any other control type shows its whole data source text as
                                    // the value.
                                    shopinfo.Append("<li>" + HttpUtility.HtmlEncode(ap.Property_Name) + ": " + HttpUtility.HtmlEncode(ap.Property_Control_DataSource) + "</li>");
                                }

                            }
                        }
                        // The name is JavaScript-string-encoded and then attribute-encoded because
                        // it sits inside a JS string inside an href attribute. The buy link passes
                        // name, id, an empty value, price, the literal '1' and 'buy'; the cart
                        // link below differs only by an empty last argument.
                        shopinfo.Append("<a href=\"javascript:addByCart('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(Base_AppendShopWareobj.ShopWare_Name)) + "','" + shopId + "','','" + Base_AppendShopWareobj.ShopWare_Price + "','1','buy');\"  class='csinfo_buy' style='float:left;margin-left:10px;'>"+LanguageHelper.GetKey("Mall_AppendShopInfo_Ljgm")+"</a>");
                        shopinfo.Append("  <a href=\"javascript:addByCart('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(Base_AppendShopWareobj.ShopWare_Name)) + "','" + shopId + "','','" + Base_AppendShopWareobj.ShopWare_Price + "','1','');\" class='csinfo_buycart' id=\"csinfo_buycart\">" + LanguageHelper.GetKey("Mall_AppendShopInfo_Jrgwc") + "</a></div>");

                        //获取图片切换列表
                        if (Product_PhotoDefault != null)
                        {

                            // Thumbnails come from the sort-0 photos only, in a 300px-wide strip
                            // that scrolls horizontally.
                            shophrefphoto.Append("<div style='width:300px;overflow-x:auto;height:120px;' class='suotu'>");
                            foreach (Base_AppendPhoto photo in Product_PhotoDefault)
                            {
                                Base_AppendPhoto basephoto = photo;
                                shophrefphoto.Append("<img src='" + basephoto.AppendPhoto_Path + "' width='50' height='50' class='fl' onclick=\"onclickconvert('" + basephoto.AppendPhoto_ID + "');\"/>");

                            }
                            shophrefphoto.Append("</div>");

                        }
                        else
                        {
                            shophrefphoto.Append("");

                        }


                        //获取物品名称
                        Productname = Base_AppendShopWareobj.ShopWare_Name;
                        // Names longer than 10 characters keep their first 9 plus the
                        // "Mall_AppendShopInfo_xxdetail" text, e.g. a 12-character name shows 9
                        // characters and the suffix, while a 10-character name stays whole.
                        if (Productname.Length > 10)
                        {
                            Productname = Productname.Substring(0, 9) + LanguageHelper.GetKey("Mall_AppendShopInfo_xxdetail");
                        }
                        //获取物品描述
                        if (Base_AppendShopWareobj.ShopWare_Discription == null)
                        {
                            conductinfo.Append(LanguageHelper.GetKey("Null") ?? "");
                        }
                        else
                        {
                            // The description is placed inside a paragraph without encoding.
                            conductinfo.Append("<p>" + Base_AppendShopWareobj.ShopWare_Discription + "</p>");
                        }
                    }
                }
                #endregion

                #region 转换

                //物品名称
                temp.Replace("<$cwname $>", Productname);
                //物品图片
                temp.Replace("<$ShopPhoto $>", shophrefphoto.ToString());
                //物品描述
                temp.Replace("<$AppendShopContent $>", conductinfo.ToString());
                //物品属性
                temp.Replace("<$AppendShopInfo $>", shopinfo.ToString());
                #endregion

                #region 转换路径
                // The breadcrumb links to the item's own type when that type's parent is "0".
                // Otherwise it links to the parent, e.g. a type whose parent is 3 gives typeId=3.
                if (temp.ToString().IndexOf("<$hrefList $>") > 0)
                {
                    if (Base_AppendShopWareobj != null)
                    {
                        IList<PRINOVIO_CoursewareType> CoursewareType_CtIdList = new ADOTKS_CoursewareType().GetByKey(Base_AppendShopWareobj.ShopWare_Type);
                        if (CoursewareType_CtIdList != null && CoursewareType_CtIdList.Count > 0)
                        {
                            if (CoursewareType_CtIdList[0].CoursewareType_ParentId == "0")
                            {
                                hrefList = "<a href='/Mall/Mall_Index.aspx'>" + LanguageHelper.GetKey("Page_firstPage") + "</a> &gt;<a href='/Mall/Mall_List.aspx?typeId=" + Base_AppendShopWareobj.ShopWare_Type + "'>" + LanguageHelper.GetKey("Mall_AppendShopInfo_Shopping") + "</a>";
                            }
                            else
                            {
                                hrefList = "<a href='/Mall/Mall_Index.aspx'>" + LanguageHelper.GetKey("Page_firstPage") + "</a> &gt;<a href='/Mall/Mall_List.aspx?typeId=" + CoursewareType_CtIdList[0].CoursewareType_ParentId + "'>" + LanguageHelper.GetKey("Mall_AppendShopInfo_Shopping") + "</a>";
                            }
                        }
                    }
                }
                // The replacement runs even when the placeholder is absent, and then it changes
                // nothing.
                temp.Replace("<$hrefList $>", hrefList);
                #endregion
                // Only the placeholders replaced above, plus whatever HtmlCommon already produced,
                // differ from the template file.
                Response.Write(temp);
                Response.End();
            }
            else
            {
                Response.Redirect("Mall_List.aspx");
            }
           
        }
    }
}
