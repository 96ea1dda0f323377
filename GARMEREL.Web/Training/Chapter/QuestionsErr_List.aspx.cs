/*
 * Builds the rows of a wrong-answer statistics table from the hash store in RM.Common.DotNetRedis.
 * It reads the list of hash keys stored under ADOTKS_QuestionsErrList and loads every
 * PRINOVIO_QuestionsErr entry from each hash. It groups the entries by question id and writes one
 * row per question with the title, question-type name, courseware-type name and summed SumCount. A
 * failure in either phase is written to the QUESTIONSERR log instead of being raised, and any rows
 * already built are kept.
 */
using System;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GARMEREL.Busines;
using RM.Common.DotNetCode;
using System.Collections.Generic;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;
using RM.Common.DotNetBean;
using GARMEREL.Busines.DAL;
using CalroTra.Dal;
using RM.Common.DotNetEncrypt;
using CalroTra.Models;
using RM.Common.DotNetRedis;


namespace GARMEREL.Web.Training.Chapter
{
    public partial class QuestionsErr_List : GARMEREL.Web.App_Code.PageBase
    {
        public string TableTitle = "PRINOVIO_QuestionErr_List";
        public string TableHtml = string.Empty;
        ADOTKS_Param dal = new ADOTKS_Param();
        ADOTKS_Questions adoques = new ADOTKS_Questions();
        LogHelper log = new LogHelper("QUESTIONSERR");
        ADOTKS_QuestionTypes adoques1 = new ADOTKS_QuestionTypes();
        ADOTKS_CoursewareType dal2 = new ADOTKS_CoursewareType();
        HashOperator ado = new HashOperator();
        protected void Page_Load(object sender, EventArgs e)
        {
           
            // Runs on every request, postbacks included, so the table is rebuilt each time.
            this.DataBindGrid();

        }
        private void DataBindGrid()
        {
           

            IList<PRINOVIO_QuestionsErr> kkkkkk = new List<PRINOVIO_QuestionsErr>();

            // Each returned string is itself the key of a hash, and every field of that hash holds
            // one PRINOVIO_QuestionsErr.
            List<string> sss = ado.GetOrderAll("ADOTKS_QuestionsErrList");
            try
            {
                foreach (string ddd in sss)
                {
                    string key = ddd;
                    List<string> fff = ado.GetHashKeys(key);
                    foreach (string tt in fff)
                    {
                        PRINOVIO_QuestionsErr dddd = ado.Get<PRINOVIO_QuestionsErr>(key, tt);
                        kkkkkk.Add(dddd);
                    }
                }
            }
            catch
            {
                // A failure while loading logs every hash key, not only the one that failed.
                // Entries loaded before the failure are kept and are still grouped below.
                foreach (string kk in sss)
                {
                    string key = kk;
                    log.WriteLog("错误试题ID:" + key + "\r\n");
                }

            }
            try
            {
                // Grouping by Questions_Id merges counts spread over several hashes. For example,
                // SumCount 2 in one hash and 3 in another give a single row showing 5.
                foreach (var kkkk in kkkkkk.GroupBy(p => p.Questions_Id).ToList())
                {
                    string key2 = kkkk.Key;
                    IList<PRINOVIO_Questions> aa = adoques.GetByKey(key2);
                    // Question ids with no matching question are skipped without output.
                    if (aa != null && aa.Count > 0)
                    {
                        this.TableHtml += "<tr><td>" + aa[0].Questions_Title + "</td>";
                        this.TableHtml += "<td>" + adoques1.GetByKey(aa[0].Questions_QtId).QuestionTypes_Name + "</td>";
                        this.TableHtml += "<td>" + dal2.GetByKey(aa[0].Questions_ReferencePoint)[0].CoursewareType_CtName + "</td>";
                        this.TableHtml += "<td>" + kkkk.Sum(p => p.SumCount) + "</td></tr>";
                    }
                }

            }
            catch
            {
                // A failure while building rows logs every grouped question id. Rows appended
                // before the failure stay in TableHtml.
                foreach (var kkkk in kkkkkk.GroupBy(p => p.Questions_Id).ToList())
                {
                    string key2 = kkkk.Key;
                    log.WriteLog("错ID:" + key2 + "\r\n");
                }

            }

        }

    }
}
