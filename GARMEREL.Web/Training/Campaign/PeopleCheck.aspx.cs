/*
 * Handles self check-in for a campaign identified by the key request value, and remembers who
 * checked in through the "Velmora" cookie's "No" subkey. On load, InitData sends a visitor who
 * already carries that cookie to PeopleCheckList.aspx with a greeting. Save_Click checks the phone
 * number and matches it against the campaign's people. It then updates the matched record or adds
 * a visitor record, replaces the cookie with the person's id, and redirects by startup script.
 * Both methods rely on key, which Page_Load sets on every request before the click event runs.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Runtime.Serialization.Json;

using System.Security.Principal;
using System.Collections.Generic;

using System.Drawing.Imaging;
using System.Data.SqlClient;
using ThoughtWorks.QRCode.Codec;
using RM.Common.DotNetCode;

using RM.Common.DotNetBean;
using CalroTra.Dal;
using CalroTra.Models;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Web.Services;
using RM.Common.DotNetData;
using System.Security.Cryptography;
using System.Web.Configuration;
using Senparc.Weixin.MP;
using RM.Common.DotNetConfig;
using System.Data.OleDb;
using GARMEREL.Busines;

namespace GARMEREL.Web.Training.Campaign
{
    public partial class PeopleCheck : System.Web.UI.Page
    {
        /// <summary>
        /// Data access for campaign people, shared by InitData and Save_Click.
        /// </summary>
        ADOTKS_CampaignPeople acd = new ADOTKS_CampaignPeople();
        private string key;
        public string cou;
        public   string title;
        protected void Page_Load(object sender, EventArgs e)
        {
            // HttpRequest's indexer looks in the query string, form, cookies and server variables
            // in turn; when none has key, it stays null and InitData is skipped, but Save_Click
            // still runs.
            key = Request["key"];
            if (!string.IsNullOrEmpty(key)) InitData();


        }
        //加載數據
        private void InitData()
        {
            try
            {
                PRINOVIO_CampaignPeople jianruanbean = new PRINOVIO_CampaignPeople();
                {
                    ADOTKS_Campaign ado = new ADOTKS_Campaign();
                    PRINOVIO_Campaign campaign = new PRINOVIO_Campaign();
                    campaign = ado.GetByKey(key);
                    // If no campaign is found, reading its name throws; the empty catch swallows
                    // it, leaving title empty and skipping the cookie check.
                    title = campaign.Campaign_Name;
                    string[] keys = Request.Cookies.AllKeys;
                    foreach (string s in keys)
                    {
                        // The loop only detects whether a "Velmora" cookie came with the request.
                        if (s.Equals("Velmora"))
                        {
                            HttpCookie myCookie = Request.Cookies["Velmora"];
                            if (myCookie != null)
                            {
                                // No holds a CampaignPeople_Id written by AddCookies; a missing
                                // subkey makes Trim throw, and the catch swallows it.
                                string Quanxian = myCookie["No"].Trim();
                                jianruanbean = acd.GetByKey(Quanxian);
                                // The name is JavaScript-escaped because it sits inside a
                                // single-quoted alert string; each \\n becomes \n in the script,
                                // giving two line breaks before the note asking someone who is not
                                // this person to cancel and check in again.
                                string text = HttpUtility.JavaScriptStringEncode(jianruanbean.CampaignPeople_Name.Trim()) + "您好！\\n\\n如不是本人请取消签到后重新签到！";
                                string cs = "<script>alert('" + text + "');location.href='PeopleCheckList.aspx?key=" + HttpUtility.JavaScriptStringEncode(key) + "&ckey=" + HttpUtility.JavaScriptStringEncode(Quanxian) + "';</script>";
                                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "", cs, false);
                                // Returning ends the scan at the cookie; without it, nothing is
                                // registered and the page renders normally.
                                return;
                            }
                        }


                    }




                }


            }
            catch (Exception)
            {
            }
        }



        protected void Save_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the trimmed length is tested, so any 11-character input passes; other
                // lengths get an alert asking for a correct phone number, and processing stops.
                if (user.Value.Trim().Length != 11) 
                {
                    string vals = "<script>alert('请您输入正确的手机号！');</script>";
                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "", vals, false); return;

                }
                IList list;
                // Doubling single quotes keeps key inside the SQL string literal; a null key
                // becomes an empty string, giving the filter Campaign_Id= ''.
                list = acd.GetAll(" and Campaign_Id= '" + (key ?? "").Replace("'", "''") + "'");
                PRINOVIO_CampaignPeople Andson = new PRINOVIO_CampaignPeople();
                PRINOVIO_CampaignPeople tkscmd = new PRINOVIO_CampaignPeople();
                for (int i = 0; i < list.Count; i++)
                {
                    Andson = (PRINOVIO_CampaignPeople)list[i];

                    // A record matches only when its trimmed CampaignPeople_No equals the trimmed
                    // input and DeleteMark is 1; the first match in list order is used.
                    if (user.Value.Trim() == Andson.CampaignPeople_No.Trim() && Andson.DeleteMark == 1)
                    {
                        // For someone already checked in, the cookie decides the outcome. If it
                        // names this person, the page redirects straight to chenggong.aspx. If the
                        // request has cookies but none named "Velmora", an error alert ends
                        // processing. If "Velmora" names someone else, or no cookies came at all,
                        // the loop finishes and the record is checked in again below.
                        if (Andson.CampaignPeople_Flag == 1)
                        {
                            string[] keys = Request.Cookies.AllKeys;
                            foreach (string s in keys)
                            {
                                if (s.Equals("Velmora"))
                                {
                                    HttpCookie myCookie = Request.Cookies["Velmora"];
                                    if (myCookie != null)
                                    {
                                        if (myCookie["No"].Trim() == Andson.CampaignPeople_Id.Trim())
                                        {
                                            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "", "<script>location.href='chenggong.aspx?key=" + HttpUtility.JavaScriptStringEncode(key) + "&ckey=" + HttpUtility.JavaScriptStringEncode(Andson.CampaignPeople_Id.Trim()) + "';</script>", false);
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "", "<script>alert('出现错误！请您联系管理员！');</script>", false); return;
                                    }

                                }
                                else if (Array.IndexOf(keys, "Velmora") < 0)
                                {
                                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "", "<script>alert('出现错误！请您联系管理员！');</script>", false);
                                    return;
                                }
                            }

                        }

                        // A fresh object is filled instead of changing Andson: the flag becomes 1,
                        // name and sex come from the form, check time is now, and id, number,
                        // delete mark and remark are copied.
                        tkscmd.Campaign_Id = Andson.Campaign_Id;
                        tkscmd.CampaignPeople_Id = Andson.CampaignPeople_Id;
                        tkscmd.CampaignPeople_Flag = 1;
                        tkscmd.DeleteMark = Andson.DeleteMark;
                        tkscmd.CampaignPeople_No = Andson.CampaignPeople_No.Trim();
                        tkscmd.CampaignPeople_Name = Name.Value.Trim();
                        tkscmd.CampaignPeople_sex = sex.Value.Trim();
                        tkscmd.CampaignPeople_remark = Andson.CampaignPeople_remark;
                        tkscmd.CampaignPeople_CheckTime = DateTime.Now;
                        // A positive count from Update1 counts as success; the old cookie is
                        // expired before one carrying this person's id is added, so InitData
                        // recognises the next visit.
                        if (acd.Update1(tkscmd) > 0)
                        {
                            DelCookeis();
                            AddCookies(tkscmd.CampaignPeople_Id.Trim());
                            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "", "<script>alert('签到成功!');location.href='chenggong.aspx?key=" + HttpUtility.JavaScriptStringEncode(key) + "&ckey=" + HttpUtility.JavaScriptStringEncode(Andson.CampaignPeople_Id.Trim()) + "';</script>", false);
                            return;
                        }
                        DelCookeis();
                        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "", "<script>alert('签到失败！');location.href='shibai.aspx'</script>", false);
                        return;


                    }
                }
                {


                    // Reached only when no record matched. The person is added with an id from
                    // CommonHelper.GetGuid, the entered phone number as CampaignPeople_No, and
                    // remark "游客" (visitor).
                    tkscmd.CampaignPeople_Id = CommonHelper.GetGuid;
                    tkscmd.Campaign_Id = key;
                    tkscmd.CampaignPeople_Flag = 1;
                    tkscmd.CampaignPeople_CheckTime = DateTime.Now;
                    tkscmd.CampaignPeople_Name = Name.Value.Trim();
                    tkscmd.CampaignPeople_sex = sex.Value.Trim();
                    tkscmd.CampaignPeople_remark = "游客";
                    tkscmd.CampaignPeople_No = user.Value.Trim();
                    tkscmd.DeleteMark = 1;
                    if (acd.Add(tkscmd) > 0)
                    {
                        DelCookeis();
                        AddCookies(tkscmd.CampaignPeople_Id.Trim());
                        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "", "<script>alert('签到成功!');location.href='chenggong.aspx?key=" + HttpUtility.JavaScriptStringEncode(key) + "&ckey=" + HttpUtility.JavaScriptStringEncode(tkscmd.CampaignPeople_Id.Trim()) + "';</script>", false);
                        return;
                    }
                    DelCookeis();
                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "", "<script>alert('签到失败！');location.href='shibai.aspx'</script>", false);
                    return;

                }

            }
            catch (Exception)
            {
                // Any exception, whether from the query, a null field or a write, ends in the same
                // "no such campaign" alert.
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "", "<script>alert('没有此活动!');</script>", false);

            }


        }


        /// <summary>
        /// The new value is written only to the request-side cookie; the response gets a "Velmora"
        /// cookie expired a minute ago, which tells the browser to discard it.
        /// </summary>
        public void ModCookies(string cookName, string val)
        {
            HttpCookie cookie = Request.Cookies["Velmora"];
            cookie[cookName] = val;
            Response.Cookies["Velmora"].Expires = DateTime.Now.AddMinutes(-1);
        }


        /// <summary>
        /// Expects the "Velmora" cookie and the subkey to exist; if either is missing, the
        /// dereference throws NullReferenceException.
        /// </summary>
        public string getCookie(string cookName) //获取cookie的值
        {
            HttpCookie cookie = Request.Cookies["Velmora"];
            return cookie[cookName].Trim();
        }
        /// <summary>
        /// Creates a new "Velmora" cookie holding only the No subkey, valid for one day from now.
        /// </summary>
        public void AddCookies(string No)
        {
            HttpCookie _cookie = new HttpCookie("Velmora");
            _cookie["No"] = No;
            _cookie.Expires = DateTime.Now.AddDays(1);
            Response.Cookies.Add(_cookie);
        }

        //删除Cookeis
        public void DelCookeis()
        {
            // AllKeys is a snapshot array, so removing from Request.Cookies inside the loop does
            // not disturb the iteration.
            string[] ss = Request.Cookies.AllKeys;
            foreach (string s in ss)
            {
                if (s.Equals("Velmora"))
                {
                    HttpCookie myCookie = Request.Cookies["Velmora"];
                    if (myCookie != null)
                    {
                        // Sending the cookie back with yesterday's expiry makes the browser drop
                        // it; removing it from Request.Cookies hides it from later reads in the
                        // same request.
                        myCookie.Expires = System.DateTime.Today.AddDays(-1);
                        Response.Cookies.Add(myCookie);
                        Request.Cookies.Remove(s);
                    }
                }
            }
        }
    }
}
