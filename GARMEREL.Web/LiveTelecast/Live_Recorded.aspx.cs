/*
 * Builds the playback page for a recorded live telecast: it loads the telecast named by the "key"
 * request value, reads its recordings, and turns them into JavaScript and HTML strings held in
 * public fields that the markup writes out. Recordings of type 1 feed varstring, where only the
 * first such row is used and handed to OnButton. Recordings of type 0 each get a numbered array
 * and player settings passed to OnButton2 in javascriptStr, plus a list item in html2. A missing
 * key or record leaves placeholder data and empty script strings.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GARMEREL.Web.LiveTelecast
{
    public partial class Live_Recorded : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            username = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserName.ToString();
            userid = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString();

            string action = Request["key"];
            if (string.IsNullOrEmpty(action))
            {
                DefaultData();
            }
            else
            {
                CalroTra.Models.PRINOVIO_LiveTelecast itemdata = new CalroTra.Dal.ADOTKS_LiveTelecast().GetByKey(action);
                if (itemdata == null)
                {
                    DefaultData();
                }
                else
                {
                    item = itemdata;

                    // Single quotes in the key are doubled before it is placed inside the quoted
                    // filter text passed to GetAll, so a quote in the key stays inside the string
                    // literal.
                    System.Data.DataTable dt = new CalroTra.Dal.ADOTKS_Recorded().GetAll(" AND " + "LiveTelecast_Id" + "='" + action.Replace("'", "''") + "' ");
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // DataTable.Select filters the rows already loaded, so no further query is
                        // made for either recording type.
                        System.Data.DataRow[] drl = dt.Select("Recorded_type=1");
                        string path = "";
                        // varstring is only set here, so it stays empty when the telecast has no
                        // recordings, and holds just the empty flvurl declaration when there are
                        // recordings but no type 1 row.
                        varstring = " var flvurl = new Array();";

                        if (drl.Length > 0)
                        {
                        if (drl[0]["Recorded_url"].ToString().IndexOf("http:") < 0)
                        {
                          
                            varstring = varstring + "flvurl.push('" +"http://" + Request.Url.Authority +pinyin.Pinyin( drl[0]["Recorded_url"].ToString()) + "');";
                            path = "http://" + Request.Url.Authority + pinyin.Pinyin(drl[0]["Recorded_url"].ToString());
                        }
                        else
                        {
                            varstring = varstring + "flvurl.push('" + pinyin.Pinyin(drl[0]["Recorded_url"].ToString()) + "');";
                            path = pinyin.Pinyin(drl[0]["Recorded_url"].ToString());
                        }
                        // fv0 reuses path from the branch above, and the Recorded_Id is passed to
                        // OnButton as a quoted string.
                        varstring = varstring + "var fv0 = {f: '" + path+ "',c: 0,p:1,b: 0,h:3};" +
                              "OnButton(fv0,'" + drl[0]["Recorded_Id"].ToString() + "');";
                        }


                        // Type 0 rows are numbered from 1, so the third row produces flvurl3, fv3
                        // and OnButton2(fv3,'id'); the numbering never clashes with fv0 above.
                        System.Data.DataRow[] drs = dt.Select("Recorded_type=0");
                        for (int i = 0; i < drs.Length; i++)
                        {
                            javascriptStr += " var flvurl" + (i + 1) + " = new Array();";
                            if (drs[i]["Recorded_url"].ToString().IndexOf("http:") < 0)
                            {
                                javascriptStr += "flvurl" + (i + 1) + ".push('" +"http://" + Request.Url.Authority + pinyin.Pinyin(drs[i]["Recorded_url"].ToString()) + "');";
                                path = "http://" + Request.Url.Authority + pinyin.Pinyin(drs[i]["Recorded_url"].ToString());
                            }
                            else
                            {
                                javascriptStr += "flvurl" + (i + 1) + ".push('" + pinyin.Pinyin(drs[i]["Recorded_url"].ToString()) + "');";
                                path = pinyin.Pinyin(drs[i]["Recorded_url"].ToString());
                            }
                            javascriptStr += "var fv" + (i + 1) + " = {f: '" + path + "',c: 0,p:1,b: 0,h:3};" +
                                "OnButton2(fv" + (i + 1) + ",'" + drs[i]["Recorded_Id"].ToString() + "');";
                            // The li id is the row's userId; the first div shows User_Name, or,
                            // when it is empty, the live_Room_an language text followed by the
                            // userId, and the second div, with id liid plus Recorded_Id, shows
                            // "userId | User_Name". A DBNull name converts to an empty string and
                            // so also takes the fallback.
                            html2 += "<li id="+ drs[i]["userId"] +">" +
                                    "<div class='stuVoie'>"+
                                      "<div class='fl'>"+(drs[i]["User_Name"] !=null && drs[i]["User_Name"].ToString() !=""?drs[i]["User_Name"]:
                                      RM.Common.DotNetConfig.LanguageHelper.GetKey("live_Room_an", "") + drs[i]["userId"])+"</div>"+
                                      "<div class='fl' id='liid"+drs[i]["Recorded_Id"]+"'>"+ drs[i]["userId"]+" | "+
                                                                                            drs[i]["User_Name"]+"</div>"+
                                    "</div>"+
                                   "</li>";
                        }
                    }

                }
            }

        }
        private void DefaultData()
        {
            item.LiveTelecast_Discription = "未知";
            item.LiveTelecast_Name = "未知";
            item.LiveTelecast_Teacher = "未知";
            item.LiveTelecast_UserGroupName = "未知";
            item.LiveTelecast_TypeName = "未知";
            item.LiveTelecast_State = 0;
        }


        public string username = "";
        public string userid = "";
        /// <summary>
        /// These three strings start empty and are only filled by Page_Load when the telecast has
        /// recordings; the markup emits them as player script and list HTML.
        /// </summary>
        public string varstring = "";
        public string html2 = "";
        public string javascriptStr = "";
        public CalroTra.Models.PRINOVIO_LiveTelecast item = new CalroTra.Models.PRINOVIO_LiveTelecast();
        /// <summary>
        /// Every recording URL passes through this helper before it is put into the script.
        /// </summary>
        RM.Common.DotNetCode.PinyinHelper pinyin = new RM.Common.DotNetCode.PinyinHelper();
    }
}
