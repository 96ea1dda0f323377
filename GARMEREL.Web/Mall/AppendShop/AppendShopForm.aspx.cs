/*
 * Builds the add and edit form for a mall shop ware record and the editable rows of its extended
 * properties. Page_Load fills the unit and dispatching lists, then takes Key from the query
 * string: it either makes a new GUID or loads the stored ware and its type id. InitLoad then fills
 * the type list and selects that type, renders the property rows as HTML with a client script, and
 * copies the ware's fields into the controls. Finally, the photos stored under the key with sort 0
 * are gathered for the markup. Key, TypeId and bas are shared state that Page_Load sets before
 * InitLoad reads them.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GARMEREL.Busines;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;
using GARMEREL.Web.UserControl;
using System.Collections.Generic;
using RM.Common.DotNetCode;
using CalroTra.Dal;
using CalroTra.Models;
using GARMEREL.Web.App_Code;

namespace GARMEREL.Web.Mall.AppendShop
{
    public partial class AppendShopForm : PageBase
    {
        /// <summary>
        /// Holds the record key from the query string, or a fresh GUID for a new record; properties
        /// and photos are looked up by it.
        /// </summary>
        public string Key = "";
        /// <summary>
        /// Holds the HTML rows of the extended properties, built by AppendLoad and copied into the
        /// AppendProperty_value hidden field.
        /// </summary>
        public string appenstr = "";
        /// <summary>
        /// Holds the client script emitted by AppendLoad, which inserts those rows into the page
        /// and sets the row counters.
        /// </summary>
        public string str = "";
        /// <summary>
        /// Holds the type id of the loaded ware; when it is non-empty, GetTreeNode selects the
        /// matching child type.
        /// </summary>
        public string TypeId = "";
        public List<Base_AppendPhoto> photos; //已有的物品图片 (排序为 0), 页面列出, 可删除
        /// <summary>
        /// Starts as an empty instance, so a new record binds that instance's default values. It is
        /// replaced by the stored ware, or by null when the key is not found.
        /// </summary>
        private Base_AppendShopWare bas = new Base_AppendShopWare();
        private ADOTKS_CoursewareType adoPrinovioType = new ADOTKS_CoursewareType();
        protected void Page_Load(object sender, EventArgs e)
        {
            #region 下拉列表赋值

            //单位
            ShopWare_Unit.Items.Add(new ListItem(LanguageHelper.GetKey("Courseware_UY"), LanguageHelper.GetKey("Courseware_UY")));
            ShopWare_Unit.Items.Add(new ListItem(LanguageHelper.GetKey("Courseware_UYT"), LanguageHelper.GetKey("Courseware_UYT")));
            ShopWare_Unit.Items.Add(new ListItem(LanguageHelper.GetKey("Courseware_UYY"), LanguageHelper.GetKey("Courseware_UYY")));
            ShopWare_Unit.Items.Add(new ListItem(LanguageHelper.GetKey("Courseware_UYN"), LanguageHelper.GetKey("Courseware_UYN")));

            //配送类型
            ShopWare_Dispatching.Items.Add(new ListItem(LanguageHelper.GetKey("Mall_xuyao"), "0"));
            ShopWare_Dispatching.Items.Add(new ListItem(LanguageHelper.GetKey("Mall_buxuyao"), "1"));
            #endregion

            //获取主键
            Key = Request.QueryString["Key"];
            // A missing or empty key means a new record: a new GUID keys its properties and
            // photos, and TypeId stays empty, so no type is preselected.
            if (Key == null || Key == "")
            {
                Key = CommonHelper.GetGuid;
            }
            else
            {
                bas = (Base_AppendShopWare)new ADOBase_AppendShopWare().GetByKey(Key);
                if (bas != null)
                    TypeId = bas.ShopWare_Type;
            }
            // Runs after TypeId is set, because the type selection in GetTreeNode reads it.
            InitLoad();//加载页面信息 
            // Keeps only photos with sort 0 for listing; AppendLoad separately uses
            // GetAllByPhotoKeyNotSort to match images to option values.
            photos = new ADOBase_AppendPhoto().GetAllByPhotoKey(Key).FindAll(p => p.AppendPhoto_Sort == 0);
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        public void InitLoad()
        {
            InitParentId();
            AppendLoad();
            AppendShopWareLoad();
        }

        /// <summary>
        /// 加载页面信息
        /// </summary>
        public void AppendShopWareLoad()
        {
            // A key with no stored ware leaves these controls as rendered.
            if (bas != null)
            {
                this.ShopWare_Name.Value = bas.ShopWare_Name;
                this.ShopWare_Price.Value = bas.ShopWare_Price.ToString();
                this.ShopWare_Unit.Value = bas.ShopWare_Unit;
                this.ShopWare_Discription.Value = bas.ShopWare_Discription;
                this.ShopWare_City.Value = bas.ShopWare_City;
                // Works as an index because the dispatching items were added as "0" then "1", so a
                // stored 0 selects the first item and a stored 1 the second.
                this.ShopWare_Dispatching.SelectedIndex = bas.ShopWare_Dispatching;
                ShopPhoto.Value = bas.ShopWare_Photo;

            }
        }

        /// <summary>
        /// 加载扩展属性列表
        /// </summary>
        public void AppendLoad()
        {
            //获取照片地址
            IList<Base_AppendPhoto> photoList = (IList<Base_AppendPhoto>)new ADOBase_AppendPhoto().GetAllByPhotoKeyNotSort(Key);
            //获取扩展属性列表
            IList<Base_AppendProperty> list = (IList<Base_AppendProperty>)new ADOBase_AppendProperty().GetAllByFunction(Key);
            // lie is the 1-based row number appended to each id and name in a row, so row 2 gets
            // Pfunction2, typeid2 and value2.
            int lie = 1;
            string one = "";
            string s2 = "";
            string data = "";
            string str4 = "";
            string ss = "";
            // Written unchanged into the client script as count.
            int iCount = 4;
            List<string> lis = new List<string>();
            // Each property yields one tr whose first cell holds its name. The select in the
            // second cell marks the option matching Property_Control_Type, and the third cell's
            // input depends on that type.
            foreach (Base_AppendProperty bap in list)
            {
                appenstr += "<tr style='text-algin:left;' id=\"hang" + lie + "\" valign=\"top\" >";
                appenstr += "<td style=\" text-algin:left;width:250px;\"> <input id=\",Pfunction" + lie + "\" name=\"Pfunction" + lie + "\" type=\"text\" value=\"" + HttpUtility.HtmlEncode(bap.Property_Name) + "\" /></td>";

                // Type 1 gets a plain text input holding the data source, and the add-item link is
                // hidden.
                if (bap.Property_Control_Type == "1")
                {
                    one = " selected=\"selected\"";
                    appenstr += "<td style=\" text-algin:left;width:300px;\">" + LanguageHelper.GetKey("Mall_zdyformat") + ": <select name=\"typeid" + lie + "\" onchange=\"AppendStyel('" + lie + "')\"  id=\"typeid" + lie + "\"><option value='1' " + one + ">" + LanguageHelper.GetKey("Mall_wenben") + "</option><option value='2' >" + LanguageHelper.GetKey("Mall_duoxuan") + "</option><option value='3'>" + LanguageHelper.GetKey("Mall_riqi") + "</option><option value='5' >" + LanguageHelper.GetKey("Mall_srhdwz") + "</option></select></td>";

                    appenstr += "<td id=\"ths" + lie + "\"style=\" text-algin:left;width:500px;\">" + LanguageHelper.GetKey("Mall_zdynr") + ": <input id=\"value" + lie + "\" name=\"value" + lie + "\" type=\"text\" value=\"" + HttpUtility.HtmlEncode(bap.Property_Control_DataSource) + "\" /></td>";
                    appenstr += "<td  style=\" text-algin:center;width:150px;\"><a href='#' onclick=\"DelTitle('" + lie + "')\">" + LanguageHelper.GetKey("Delete") + "</a> <a href='#' style=\"display:none;\" id=\"a" + lie + "\" onclick=\"selectdown('" + lie + "')\">" + LanguageHelper.GetKey("Mall_additem") + "</a></td>";
                    appenstr += "</tr>";
                }
                else if (bap.Property_Control_Type == "3")
                {
                    // Type 3 gets a text input that opens WdatePicker on click, with its value
                    // normalized by FormatDateValue.
                    s2 = " selected=\"selected\"";
                    appenstr += "<td style=\" text-algin:left;width:300px;\">" + LanguageHelper.GetKey("Mall_zdyformat") + ": <select name=\"typeid" + lie + "\" onchange=\"AppendStyel('" + lie + "')\"  id=\"typeid" + lie + "\"><option value='1' >" + LanguageHelper.GetKey("Mall_wenben") + "</option><option value='2' >" + LanguageHelper.GetKey("Mall_duoxuan") + "</option><option value='3'" + s2 + ">" + LanguageHelper.GetKey("Mall_riqi") + "</option><option value='5' >" + LanguageHelper.GetKey("Mall_srhdwz") + "</option></select></td>";
                    appenstr += "<td id=\"ths" + lie + "\"style=\" text-algin:left;width:500px;\">" + LanguageHelper.GetKey("Mall_zdynr") + ": <input id=\"value" + lie + "\"  name=\"value" + lie + "\"type=\"text\"  onclick=\"WdatePicker()\" value=\"" + HttpUtility.HtmlEncode(FormatDateValue(bap.Property_Control_DataSource)) + "\" /></td>";
                    appenstr += "<td  style=\" text-align:center;width:150px;\"><a href='#' onclick=\"DelTitle('" + lie + "')\">" + LanguageHelper.GetKey("Delete") + "</a> <a href='#' style=\"display:none;\" id=\"a" + lie + "\" onclick=\"selectdown('" + lie + "')\">" + LanguageHelper.GetKey("Mall_additem") + "</a></td>";
                    appenstr += "</tr>";
                }
                else if (bap.Property_Control_Type == "2" && bap.Property_Control_DataSource != null)
                {
                    // Type 2 with a data source treats the source as a '|' list of option values.
                    // Each option is rendered as a paragraph with a value box, an image path box
                    // and a file input.
                    bool hasValue = false;
                    // Empty entries are dropped, so "a||b|" gives two options, a and b, numbered 1
                    // and 2.
                    string[] arr = bap.Property_Control_DataSource.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < arr.Count(); i++)
                    {
                        // Each photo whose AppendPhoto_ObjID text equals the option value adds a
                        // paragraph showing its path, so two matching photos give two paragraphs.
                        foreach (Base_AppendPhoto bpd in photoList)
                        {
                            string value = arr[i];
                            if (bpd.AppendPhoto_ObjID.ToString() ==value)
                             {
                                hasValue = true;
                                // Ids join the option number and the row number with no separator:
                                // option 2 of row 3 gives p23, selectvalue23 and textfield23.
                                ss += "<p id=\"p" + (i+1) + lie + "\"  class=\"file-box\">" + LanguageHelper.GetKey("Mall_item") + " " + (i+1) + ": <input id=\"selectvalue" + (i + 1) +lie +"\" name=\"selectvalue \" type=\"text\" value=\"" + HttpUtility.HtmlEncode(arr[i]) + "\" />  <input class=\"btn\" type=\"button\" value=\"" + LanguageHelper.GetKey("Ques_uploadImg") + "\">   <input type='text' name='textfield" + (i+1) + lie + "' value='"+HttpUtility.HtmlEncode(bpd.AppendPhoto_Path)+"' id='textfield" + (i + 1) + lie + "' class='txt' />  <input id=\"ph" + (i + 1) + "\" class=\"file\" type=\"file\"   onchange=\"document.getElementById('textfield" + (i + 1) + lie + "').value=this.value\" size=\"28\" name=\"selectvalue" + (i+1) +lie +"\">    <a href='#' onclick=\"deleteselectdown('" + (i + 1) + lie + "')\">" + LanguageHelper.GetKey("Delete") + "</a></p> ";
                             }
                        }
                        // With no matching photo, the option gets one paragraph with an empty path
                        // box.
                        if (!hasValue)
                        {
                        ss += "<p id=\"p" + (i+1) + lie + "\"  class=\"file-box\">" + LanguageHelper.GetKey("Mall_item") + " " + (i+1) + ": <input id=\"selectvalue" + (i + 1) + lie + "\" name=\"selectvalue \" type=\"text\" value=\"" + HttpUtility.HtmlEncode(arr[i]) + "\" />  <input class=\"btn\" type=\"button\" value=\"" + LanguageHelper.GetKey("Ques_uploadImg") + "\">   <input type='text' name='textfield" + (i + 1) + lie + "' id='textfield" + (i + 1) + lie + "' class='txt' />  <input id=\"ph" + (i + 1) + "\" class=\"file\" type=\"file\" onchange=\"document.getElementById('textfield" + (i + 1) + lie + "').value=this.value\" size=\"28\" name=\"selectvalue" + (i+1) + lie +"\">    <a href='#' onclick=\"deleteselectdown('" + (i + 1) + lie + "')\">" + LanguageHelper.GetKey("Delete") + "</a></p> ";
                        }
                        // Reset so the next option starts its own photo search.
                        hasValue = false;

                    }


                    // Option 2 is selected, and only this type shows the add-item link, so the
                    // client can add more options.
                    s2 = " selected=\"selected\"";
                    appenstr += "<td style=\" text-algin:left;width:300px;\">" + LanguageHelper.GetKey("Mall_zdyformat") + ": <select name=\"typeid" + lie + "\" onchange=\"AppendStyel('" + lie + "')\"  id=\"typeid" + lie + "\"><option value='1' >" + LanguageHelper.GetKey("Mall_wenben") + "</option><option value='2' "+s2+">" + LanguageHelper.GetKey("Mall_duoxuan") + "</option><option value='3'>" + LanguageHelper.GetKey("Mall_riqi") + "</option><option value='5' >" + LanguageHelper.GetKey("Mall_srhdwz") + "</option></select></td>";
                    appenstr += "<td id=\"ths" + lie + "\"style=\" text-algin:left;width:500px;\">" + ss + "</td>";
                    appenstr += "<td  style=\" text-align:center;width:150px;\"><a href='#' onclick=\"DelTitle('" + lie + "')\">" + LanguageHelper.GetKey("Delete") + "</a> <a href='#' style=\"display:inline;\" id=\"a" + lie + "\" onclick=\"selectdown('" + lie + "')\">" + LanguageHelper.GetKey("Mall_additem") + "</a></td>";
                    appenstr += "</tr>";

                }
                else
                {
                    // Every other type, including type 2 with a null data source, lands here: the
                    // row gets a textarea, and option 5 is selected.
                    str4 = " selected=\"selected\"";
                    appenstr += "<td style=\" text-algin:left;width:300px;\">" + LanguageHelper.GetKey("Mall_zdyformat") + ": <select name=\"typeid" + lie + "\" onchange=\"AppendStyel('" + lie + "')\"  id=\"typeid" + lie + "\"><option value='1' >" + LanguageHelper.GetKey("Mall_wenben") + "</option><option value='2' >" + LanguageHelper.GetKey("Mall_duoxuan") + "</option><option value='3'>" + LanguageHelper.GetKey("Mall_riqi") + "</option><option value='5' " + str4 + ">" + LanguageHelper.GetKey("Mall_srhdwz") + "</option></select></td>";
                    appenstr += "<td id=\"ths" + lie + "\"style=\" text-algin:left;width:500px;\"><textarea id=\"value" + lie + "\" name=\"value" + lie + "\">" + HttpUtility.HtmlEncode(bap.Property_Control_DataSource) + "</textarea></td>";
                    appenstr += "<td  style=\" text-align:center;width:150px;\"><a href='#' onclick=\"DelTitle('" + lie + "')\">" + LanguageHelper.GetKey("Delete") + "</a> <a href='#' style=\"display:none;\" id=\"a" + lie + "\" onclick=\"selectdown('" + lie + "')\">" + LanguageHelper.GetKey("Mall_additem") + "</a></td>";
                    appenstr += "</tr>";
                }
                lie++;
                // Cleared so one row's option paragraphs are not repeated in the next row.
                ss = "";
            }
            this.AppendProperty_value.Value = appenstr;
            // After the loop, lie is one past the last row, so 3 properties leave selectcount at
            // 4, the next unused row number.
            str += "<script type=\"text/javascript\">$(\"#trappend\").append($(\"#AppendProperty_value\").val());var selectcount=" + lie + ";var count=" + iCount + "</script>";
        }

        /// <summary>
        /// Returns a parseable value in the current culture's default DateTime.ToString format; any
        /// other value, null included, comes back unchanged.
        /// </summary>
        private string FormatDateValue(string s)
        {
            DateTime d;
            return DateTime.TryParse(s, out d) ? d.ToString() : s;
        }

        /// <summary>
        /// 加载类型
        /// </summary>
        public void InitParentId()
        {

            // Types form a tree through CoursewareType_ParentId, and roots have parent '0'.
            DataTable dt = adoPrinovioType.GetAllTable();
            if (DataTableHelper.IsExistRows(dt))
            {
                DataView dv = new DataView(dt);
                dv.RowFilter = "CoursewareType_ParentId = '0'";

                // Each root is added and followed at once by its direct children, giving a
                // two-level list. GetTreeNode does not recurse, so deeper types are not listed.
                foreach (DataRowView rowView in dv)
                {
                    ShopWare_Type.Items.Add(new ListItem(rowView["CoursewareType_CtName"].ToString(), rowView["CoursewareType_CtId"].ToString()));
                    GetTreeNode(rowView["CoursewareType_CtId"].ToString(), dt);
                }
            }
            else
            {
                // With no rows, the list gets a single Nodata item whose value is its text.
                ShopWare_Type.Items.Add(new ListItem(LanguageHelper.GetKey("Nodata")));
            }
        }
        /// <summary>
        /// 绑定子类型
        /// </summary>
        public void GetTreeNode(string parentID, DataTable dtNode)
        {
            // Filters the same table down to the direct children of parentID.
            DataView dv = new DataView(dtNode);
            dv.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";
            if (dv.Count > 0)
            {
                if (string.IsNullOrEmpty(TypeId))
                {
                    foreach (DataRowView rowView in dv)
                    {
                        // The full-width space and dash indent each child under its root.
                        ShopWare_Type.Items.Add(new ListItem("　- " + rowView["CoursewareType_CtName"], rowView["CoursewareType_CtId"].ToString()));
                    }
                }
                else
                {
                    foreach (DataRowView rowView in dv)
                    {
                        ShopWare_Type.Items.Add(new ListItem("　- " + rowView["CoursewareType_CtName"], rowView["CoursewareType_CtId"].ToString()));
                        // The selection is set only when TypeId matches a child type, so a root
                        // type id is not selected here.
                        if (rowView["CoursewareType_CtId"].ToString() == TypeId)
                            this.ShopWare_Type.Value = TypeId;
                    }
                }
            }

        }
    }
}
