/*
 * Builds a read-only summary of one training plan, chosen by the key query value, as three HTML
 * strings: panbase for title, period and description, getuserlist for participant rows and
 * gecslist for course rows. InitData runs only on the first, non-postback request and only when a
 * key is given, so otherwise all three stay empty. Plan name and description are HTML-encoded
 * before output.
 */
using System;
using System.Text;
using GARMEREL.Busines;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using GARMEREL.Web.App_Code;
using CalroTra.Dal;
using CalroTra.Models;


namespace GARMEREL.Web.Training.plan
{
    public partial class Plan_Reports : PageBase
    {
        public string panbase = "";
        public string getuserlist = "";
        public string gecslist = "";
        string _key;
        ADOTKS_TrainingPlan pandal = new ADOTKS_TrainingPlan();
        ADOTKS_TrainingPlanUser userdal = new ADOTKS_TrainingPlanUser();
        ADOTKS_TrainingPlanCS csdal = new ADOTKS_TrainingPlanCS();

        protected void Page_Load(object sender, EventArgs e)
        {
            _key = Request["key"]; 
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(_key))
                {
                    InitData();
                }
            }            
        }


        private void InitData()
        {
            PRINOVIO_TrainingPlan mode=pandal.GetByKey(_key);
            StringBuilder parpod = new StringBuilder();
            // DateTime.MinValue marks an unset date: both unset gives the Plan_bxzdata text,
            // otherwise each set date is printed as yyyy-MM-dd with its label, so a plan with only
            // an end date shows just the Plan_jzrqz part.
            if (mode.PlanStarData == DateTime.MinValue && mode.PlanEndData == DateTime.MinValue)
            {
                parpod.Append(LanguageHelper.GetKey("Plan_bxzdata", ""));  
            }
            else
            {
                if (mode.PlanStarData > DateTime.MinValue)
                    parpod.AppendFormat("{0}"+LanguageHelper.GetKey("Plan_qksjh","")+"&nbsp;&nbsp;", mode.PlanStarData.ToString("yyyy-MM-dd"));
                if (mode.PlanEndData > DateTime.MinValue)
                    parpod.AppendFormat(LanguageHelper.GetKey("Plan_jzrqz", "") + "{0}", mode.PlanEndData.ToString("yyyy-MM-dd"));
            }
            panbase = "<h1>" + Server.HtmlEncode(mode.PlanName) + "</h1>" + LanguageHelper.GetKey("ChapterPlan_Form_qzsj", "") + "："+parpod+"<br />" + LanguageHelper.GetKey("ChapterPlan_Form_jhms", "") + "：" + Server.HtmlEncode(mode.PlanDescribe) + "<br />"; 
           var list= userdal.GetAll(" and PlanID='"+_key.Replace("'", "''")+"'"); 
            foreach (var item in list)
            {
                getuserlist += "<tr><td>" + item.PUserClass + "</td><td>" + item.PUserClassName + "</td></tr>";
            }
            var csli= csdal.GetAll(" and PlanID='" + _key.Replace("'", "''") + "'");
            foreach (var m in csli)
            {
                // PCStype 0 shows the Plan_xuanxiuke label; any other value, including 1, shows
                // Plan_bixiuke.
                var type = m.PCStype == 0 ? LanguageHelper.GetKey("Plan_xuanxiuke",""):LanguageHelper.GetKey("Plan_bixiuke","");

                // Each course name links to LearnPC.aspx with the courseware ID as Key, opening in
                // a new tab.
                gecslist += "<tr><td><a href='/Training/Learn/LearnPC.aspx?Key=" + m.Courseware_CsID + "' target='_blank'>" + m.Courseware_CsName + "</a></td><td>"+m.PCScredit+"</td><td>" + type + "</td><td>" + m.PCSperiod + "</td></tr>";

            }
        }

    }
}
