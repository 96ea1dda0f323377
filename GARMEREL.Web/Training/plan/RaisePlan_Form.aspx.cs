/*
 * Edits a training plan record and the courseware rows attached to it. Any request that carries
 * form fields is saved by GetAllForm. GetAllForm first rewrites the courseware rows through
 * TPCSFunction, then gathers control values, the upload and the dates into a Hashtable and adds or
 * updates the plan row. A first load with a key fills the controls from the stored row in
 * BindDate. BindDate also builds getuserlist, a script string the markup runs to redraw the
 * courseware list. Radio buttons and RaisePlanQualified codes map the same way in both directions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


using GARMEREL.Busines;
using CalroTra.Models;
using CalroTra.Dal;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.IDAO;
using RM.Common.DotNetUI;
using RM.Common.DotNetBean;
using RM.Common.DotNetData;
using RM.Common.DotNetImage;
using System.Web.SessionState;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
using System.Security.Cryptography;
using RM.Common.DotNetRedis;

namespace GARMEREL.Web.Training.plan
{
    public partial class RaisePlan_Form : App_Code.PageBase
    {
        /// <summary>
        /// Plan id from the request; empty means a new plan.
        /// </summary>
        string _key;
        public string img_url = "";
        /// <summary>
        /// Read by the markup as JavaScript, so each piece appended to it has to be a complete
        /// statement.
        /// </summary>
        public string getuserlist = "";

        ADOTKS_RaisePlanCS csdal = new ADOTKS_RaisePlanCS();
        HashOperator adoredis = new HashOperator();

        protected void Page_Load(object sender, EventArgs e)
        {
            _key = Request["key"];
            // Saving happens before the IsPostBack test, on any request with form fields and not
            // only on postbacks.
            if (Request.Form.Count > 0)
            {
                GetAllForm();
            }
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(_key))
                {
                    BindDate();
                }
            }
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns></returns>
        public void BindDate()
        {
            // Stored plan row as a Hashtable keyed by column name, which SetWebControls matches to
            // controls.
            Hashtable _table = DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_RaisePlan", "RaisePlanID", _key);
            if (_table.Count > 0 && _table != null)
            {
                RM.Common.DotNetUI.ControlBindHelper.SetWebControls(this.Page, _table);
            }

            //培养开始和结束时间
            string RaisePlanStarData = "";
            string RaisePlanEndData = "";

            img_url = _table["RaisePlanImg"] + "";
            if (_table["RaisePlanStarData"] != null && _table["RaisePlanStarData"].ToString() != "")
            {
                // The date is printed with the language's Date pattern, then parsed back with that
                // pattern under en-US and printed again, so the text box holds the form that
                // GetAllForm later parses under en-US.
                RaisePlanStarData = Convert.ToDateTime(_table["RaisePlanStarData"] + "").ToString(RM.Common.DotNetConfig.LanguageHelper.GetKey("Date"));
                RaisePlanStarData = DateTime.ParseExact(RaisePlanStarData, RM.Common.DotNetConfig.LanguageHelper.GetKey("Date"), System.Globalization.CultureInfo.GetCultureInfo("en-US")).ToString(RM.Common.DotNetConfig.LanguageHelper.GetKey("Date"));
            }
            if (_table["RaisePlanEndData"] != null && _table["RaisePlanEndData"].ToString() != "")
            {
                RaisePlanEndData = Convert.ToDateTime(_table["RaisePlanEndData"]).ToString(RM.Common.DotNetConfig.LanguageHelper.GetKey("Date"));
                RaisePlanEndData = DateTime.ParseExact(RaisePlanEndData, RM.Common.DotNetConfig.LanguageHelper.GetKey("Date"), System.Globalization.CultureInfo.GetCultureInfo("en-US")).ToString(RM.Common.DotNetConfig.LanguageHelper.GetKey("Date"));
            }
            this.RaisePlanStarData.Value = RaisePlanStarData;
            this.RaisePlanEndData.Value = RaisePlanEndData;
            // "1" checks bmzdkq and "2" checks yapkq; any other value, or none, checks noplay.
            if ((_table["RaisePlanQualified"] + "") != "")
            {
                if (_table["RaisePlanQualified"].ToString() == "1")
                {
                    this.bmzdkq.Checked = true;
                }
                else if (_table["RaisePlanQualified"].ToString() == "2")
                {
                    this.yapkq.Checked = true;
                }
                else
                {
                    this.noplay.Checked = true;
                }
            }
            else
            {
                this.noplay.Checked = true;
            }
            // Any value other than "0", even a missing one (null + "" is ""), checks ms; only "0"
            // checks ws.
            if ((_table["RaisePlanType"] + "") != "0")
            {
                ms.Checked = true;
            }
            else
            {
                ws.Checked = true;
            }

            // Quotes in the key are doubled inside the filter, and rows come back sorted by
            // PCSperiod ascending, which is the order the addNew calls are built in.
            IList cslist = csdal.GetAll(" and RaisePlanID='" + _key.Replace("'", "''") + "' order by PCSperiod asc");
            if (cslist != null)
            {
                getuserlist += "$(\"#cslist\").show();";
            }
            // A null list loops zero times. Each row adds one call with the id and name escaped
            // for JavaScript and the numbers written raw, e.g.
            // addNew('c1','Intro','2','1','3','1','0');
            foreach (PRINOVIO_RaisePlanCS model1 in cslist ?? new ArrayList())
            {
                if (string.IsNullOrEmpty(model1.PCLearning + ""))
                {
                    // An empty learning value becomes 0 so the last argument is never blank.
                    model1.PCLearning = 0;
                }
                getuserlist += "addNew('" + HttpUtility.JavaScriptStringEncode(model1.Courseware_CsID + "") + "','" + HttpUtility.JavaScriptStringEncode(model1.Courseware_CsName + "") + "','" + model1.PCScredit + "','" + model1.PCStype + "','" + model1.PCSperiod + "','1','" + model1.PCLearning + "');";
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <returns></returns>
        public void GetAllForm()
        {
            string id = "";
            if (string.IsNullOrEmpty(_key))
            {
                // A new plan gets a fresh guid, which is stored in RaisePlanID below.
                id = CommonHelper.GetGuid;
            }
            else
            {
                id = _key;
            }
            // Courseware rows are replaced before the plan row is written, so they are already
            // rewritten even if the save below fails.
            TPCSFunction(id);
            Hashtable _table = new Hashtable();
            //获取页面所有控件值 HashTable 格式为  sql语句 列= '值'

            _table = RM.Common.DotNetUI.ControlBindHelper.GetWebControls(this.Page);

            // bmzdkq stores "1", yapkq stores "2" and anything else stores "0", matching how
            // BindDate reads the value back.
            string celue = Request.Form["celue"];
            if (celue == "bmzdkq")
            {
                _table["RaisePlanQualified"] = "1";
            }
            else if (celue == "yapkq")
            {
                _table["RaisePlanQualified"] = "2";
            }
            else
            {
                _table["RaisePlanQualified"] = "0";
            }
            if (FileUpload1.PostedFile.FileName != "")
            {
                    string fileExtension = "";    //图片扩展名
                    string newName = "";    //新图片名
                    ImgOperate imgope = new ImgOperate();
                    string flagimg = imgope.Verifyimg(FileUpload1);
                    if (flagimg == "ok")
                    {
                        string orstr = FileUpload1.PostedFile.FileName;
                        // The extension runs from the last dot, so "photo.v2.png" gives ".png".
                        int aa = orstr.LastIndexOf(".");
                        fileExtension = orstr.Substring(aa).ToString();   //图片格式
                        // Year, month, day, hour, minute, second and millisecond are joined
                        // without padding or separators.
                        newName = DateTime.Now.Year + "" + DateTime.Now.Month + "" + DateTime.Now.Day + DateTime.Now.Hour.ToString() + "" + DateTime.Now.Minute + "" + DateTime.Now.Second + "" + DateTime.Now.Millisecond + ""; ;  //新图片名
                        //图片要存放的服务器路径
                        string path = Server.MapPath("/Resources/RaisePlanImg/");
                        if (!System.IO.Directory.Exists(path))
                        {
                            //判断是否存在该文件夹，如果没有就创建该文件夹
                            try
                            {
                                System.IO.Directory.CreateDirectory(path);
                            }
                            catch (Exception)
                            {
                                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("UserInfo_Form_cjsb"));
                                return;
                            }
                        }
                        path = path + newName + fileExtension;
                        FileUpload1.PostedFile.SaveAs(path);
                        //如果图片格式验证没有问题用Common.DotNetImage.ImgOperate.MakeThumbnail方法生成出缩放图
                        string imgUri = Server.MapPath("/Resources/News/Img/fengmian.jpg");
                        // The thumbnail is written to the fixed News/Img/fengmian.jpg; the path
                        // stored below points at the full upload.
                        ImgOperate.MakeThumbnail(path, imgUri, 300, 400, "Cut", 0);
                    }
                    else
                    {
                        ShowMsgHelper.Alert_Error(flagimg);
                        return;
                    }

                _table["RaisePlanImg"] = "/Resources/RaisePlanImg/" + newName + fileExtension;
            }
            else
            {
                // With no new file the image column is set empty, so a save without an upload
                // clears the stored image path.
                _table["RaisePlanImg"] = "";
            }
            _table["RaisePlanAddData"] = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            if (RaisePlanStarData.Value != "")
            {
                // The entered date is parsed with the language's Date pattern under en-US and
                // stored as yyyy-MM-dd.
                _table["RaisePlanStarData"] = DateTime.ParseExact(RaisePlanStarData.Value, RM.Common.DotNetConfig.LanguageHelper.GetKey("Date"), System.Globalization.CultureInfo.GetCultureInfo("en-US")).ToString("yyyy-MM-dd");
            }
            if (RaisePlanEndData.Value != "")
            {
                _table["RaisePlanEndData"] = DateTime.ParseExact(RaisePlanEndData.Value, RM.Common.DotNetConfig.LanguageHelper.GetKey("Date"), System.Globalization.CultureInfo.GetCultureInfo("en-US")).ToString("yyyy-MM-dd");
            }
            _table["User_ID"] = RequestSession.GetSessionUser().UserId.ToString();
            _table["User_Name"] = RequestSession.GetSessionUser().UserName.ToString();
            // Every save sets these flags and the owner from the session user, whether the plan is
            // new or edited.
            _table["DeleteMark"] = 1;
            _table["RaisePlanState"] = 0;
            _table["RaisePlanID"] = id;
            _table["RaisePlanType"] = Request.Form["RaisePlanType"];

            // _key is empty for a new plan; the row id is always in the table as RaisePlanID.
            bool flag = DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_RaisePlan", "RaisePlanID", _key, _table);
            if (flag)
            {
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG"));
                Response.Redirect("/Training/plan/RaisePlan_List.aspx");
            }
            else
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Plan_yonghuNum"));
            }
        }

        private void TPCSFunction(string ID)
        {
            // All rows for the plan are deleted first, then one row is added for each checked box,
            // so a save with no boxes checked leaves the plan with no courseware.
            csdal.Delete(ID);
            if (string.IsNullOrEmpty(Request.Form["checkbox_cs"]))
            {

            }
            else
            {
                string cs = Request.Form["checkbox_cs"].ToString();
                string[] arrCS = cs.Split(',');//课件GID

                for (int i = 0; i < arrCS.Length; i++)
                {
                    string csguid = arrCS[i];//CheckBox Value 课件GID|算法ID|课件类型
                    // Each value splits on '|': part 0 is the suffix of the companion fields and
                    // part 1 is stored as Courseware_CsID. For "a|c1|2" the row reads
                    // checkbox_name_a, checkbox_score_a and so on.
                    string[] cs_guid_arr = csguid.Split('|');
                    string str_CsName = Request.Form["checkbox_name_" + cs_guid_arr[0]].ToString();
                    string[] arr_CsName = str_CsName.Split(',');
                    PRINOVIO_RaisePlanCS csmodel = new PRINOVIO_RaisePlanCS();
                    csmodel.Courseware_CsID = arrCS[i].Split('|')[1];
                    csmodel.Courseware_CsName = Request.Form["checkbox_name_" + cs_guid_arr[0]];
                    // Convert.ToInt32 turns a missing field into 0 but throws on text that is not
                    // a number; only the learning value below is guarded by try.
                    csmodel.PCScredit = Convert.ToInt32(Request.Form["checkbox_score_" + cs_guid_arr[0]]);
                    csmodel.RPCSID = CommonHelper.GetGuid;
                    csmodel.PCStype = Convert.ToInt32(Request.Form["checkbox_select_" + cs_guid_arr[0]]);
                    csmodel.RaisePlanID = ID;
                    csmodel.PCSperiod = Convert.ToInt32(Request.Form["checkbox_date_" + cs_guid_arr[0]]);
                    try
                    {
                        if (string.IsNullOrEmpty(Request.Form["checkbox_Lear_" + cs_guid_arr[0]]))
                        {
                            csmodel.PCLearning = 0;
                        }
                        else
                        {
                            csmodel.PCLearning = Convert.ToInt32(Request.Form["checkbox_Lear_" + cs_guid_arr[0]]);
                        }

                    }
                    catch
                    {
                        csmodel.PCLearning = 0;
                    }

                    csdal.Add(csmodel);
                }
            }
        }
    }
}
