/*
 * Edit form for a custom exam, a named group of exam papers with an icon and a description. The
 * first load fills the coursetype drop-down as a flattened courseware-type tree and loads the
 * record named by the "key" request value. It then lists exam papers with those already linked to
 * the record checked. Save stores an optional 32x32 icon, replaces every link row in
 * PRINOVIO_Exam_Custom with the checked papers, and adds or edits the PRINOVIO_CustomExam row.
 * Changing the course type rebuilds the paper list filtered by exam type.
 */
using GARMEREL.Busines;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using RM.Common.DotNetImage;
using RM.Common.DotNetJson;
using RM.Common.DotNetUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using CalroTra.Models;
using System.Data;
using System.Collections;
using System.Text;
using RM.Common.DotNetRedis;
using RM.Common.DotNetConfig;


namespace GARMEREL.Web.Training.ExamPlan
{
    public class CustomExam_Form : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected HtmlInputText CustomName;
        protected HtmlImage Image1;
        protected FileUpload FileUpload1;
        protected DropDownList coursetype;
        protected CheckBoxList cblExamPlan;
        protected HtmlTextArea Customdes;
        protected LinkButton Save;
        /// <summary>
        /// Holds the "key" request value; empty means a new record, and Save_Click then uses a
        /// fresh GUID.
        /// </summary>
        string _key = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Read on every request, postbacks included, so Save_Click sees the same key as the
            // first load.
            _key = Request["key"];
            if (!IsPostBack)
            {
                DataTable dt = new ADOTKS_CoursewareType().GetAllTable();

                DataView dv = new DataView(dt);
                // Rows whose parent id is '0' are the top level; each is added without a prefix
                // before its subtree.
                dv.RowFilter = " CoursewareType_ParentId = '0'";
                int a = 0;
                foreach (DataRowView rowView in dv)
                {
                    // Gives top-level rows "node-0", "node-1", and so on; the recursion extends
                    // these as "node-0-1", "node-0-1-1".
                    string parentTRID = "node-" + a.ToString();


                    coursetype.Items.Add(new ListItem((rowView["CoursewareType_CtName"].ToString()), (rowView["CoursewareType_CtId"].ToString())));
                    string SortCode = string.IsNullOrEmpty(rowView["CoursewareType_SortCode"].ToString()) ? "0" : rowView["CoursewareType_SortCode"].ToString();
                    GetTableTreeNode(rowView["CoursewareType_CtId"].ToString(), dt, parentTRID, SortCode);

                    a++;
                }
                if (!string.IsNullOrEmpty(_key))
                {
                    Hashtable ht = DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_CustomExam", "CustomExam_ID", _key);
                    ControlBindHelper.SetWebControls(Page, ht);
                    Image1.Src = ht["CUSTOMICO"].ToString();
                }
                kaoshi("",_key);
            }
        }

        #region Explain：树形获取
        /// <summary>
        /// Depth-first walk that adds each child of parentID with a "--" prefix, then recurses into
        /// that child before its next sibling. For rows A (parent 0), B (parent A), C (parent B)
        /// and D (parent 0), the list becomes A, --B, --C, D. Every level below the top gets the
        /// same single "--", not one per depth.
        /// </summary>
        public string GetTableTreeNode(string parentID, DataTable dtMenu, string parentTRID, string sort)
        {
            StringBuilder sb = new StringBuilder();
            DataView dv = new DataView(dtMenu);
            dv.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";
            int i = 1;

            foreach (DataRowView rowView in dv)
            {
                string trid = parentTRID + "-" + i.ToString();
                string node_sort = string.IsNullOrEmpty(rowView["CoursewareType_SortCode"].ToString()) ? "0" : rowView["CoursewareType_SortCode"].ToString();

                coursetype.Items.Add(new ListItem(("--" + rowView["CoursewareType_CtName"].ToString()), (rowView["CoursewareType_CtId"].ToString())));
                sb.Append(GetTableTreeNode(rowView["CoursewareType_CtId"].ToString(), dtMenu, trid, node_sort));

                i++;
            }
            return sb.ToString();
        }
        #endregion

        /// <summary>
        /// Rebuilds the paper checkbox list. With an empty or "0" kemu, or a type other than 1 or
        /// 2, no extra filter is added. Type 1 filters on kemu and type 2 on examination_examtype,
        /// with single quotes doubled. Papers whose Examination_TypeName is '问卷' and the listed
        /// exam type id are always excluded. When _key is given, papers linked to it in
        /// PRINOVIO_Exam_Custom with deletemark other than 1 start checked.
        /// </summary>
        void kaoshi(string kemu,string _key=null,int type = 0)
        {
            cblExamPlan.Items.Clear();


            string condition = "";
            if (!string.IsNullOrEmpty(kemu) && kemu != "0")
            {
                if (type == 1)//课程类型
                    condition = " and kemu='" + kemu.Replace("'", "''") + "' ";
                else if(type==2)//试卷类型
                    condition = " and examination_examtype='" + kemu.Replace("'", "''") + "' ";
                
            }
            IList<PRINOVIO_ExaminationPaper> ht = new ADOTKS_ExaminationPaper().GetAll(condition+" AND (Examination_TypeName<>'问卷' AND Examination_ExamTypeId<>'72f6cd82-430c-493b-baf2-b3fab2ab4d62') ");//编辑情况下一定要绑定

            if (ht != null && ht.Count > 0)
            {
                DataSet ds = new DataSet();
                if (!string.IsNullOrEmpty(_key))
                {
                    StringBuilder strSql = new StringBuilder(" select * from PRINOVIO_Exam_Custom where deletemark!=1 and CustomExam_Id='" + _key.Replace("'", "''") + "' ");
                    ds = DataFactory.SqlDataBase().GetDataSetBySQL(strSql);
                }

                foreach (PRINOVIO_ExaminationPaper item in ht)
                {
                    ListItem li_typename = new ListItem(item.Examination_Name, item.Examination_EpId);
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {

                        // Checks the paper if any fetched link row has the same paper id.
                        if (ds.Tables[0].Select(" Examination_EpId='" + item.Examination_EpId + "'").Length > 0)
                        {
                            li_typename.Selected = true;
                        }

                    }
                    cblExamPlan.Items.Add(li_typename);
                }
            }
            else
            {
                // Shown only when no papers match: one item with the localized "nothing" text and
                // an empty value.
                cblExamPlan.Items.Add(new ListItem(LanguageHelper.GetKey("nothing") + "", ""));
            }
        }

        /// <summary>
        /// The order is: pick the key, save the optional icon, fill ht, delete all link rows for
        /// the key, insert one row per checked paper, then write the main row. Submit_AddOrEdit
        /// receives the original _key, which is empty for a new record, while ht carries newkey as
        /// CustomExam_ID.
        /// </summary>
        protected void Save_Click(object sender, EventArgs e)
        {
            string fileExt = "";
            string newFileName = "";
            string newkey = "";

            if (string.IsNullOrEmpty(_key))
            {
                newkey = CommonHelper.GetGuid;
            }
            else
            {
                newkey = _key;
            }


            Hashtable ht = new Hashtable();

            // An empty posted file name means no icon was chosen; ht then gets no CustomIco entry.
            if (this.FileUpload1.PostedFile.FileName != "")
            {
                ImgOperate img = new ImgOperate();
                // Verifyimg returns "ok" or an error message, and that message is shown before
                // returning without saving.
                string strTemp1 = img.Verifyimg(FileUpload1);
                if (strTemp1 == "ok")
                {
                    string fileName = this.FileUpload1.PostedFile.FileName;
                    int intIndex = fileName.LastIndexOf(".");
                    fileExt = fileName.Substring(intIndex).ToString();
                    // Joins year, month, day, hour, minute, second and millisecond without zero
                    // padding to form the base file name.
                    newFileName = DateTime.Now.Year + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + DateTime.Now.Millisecond.ToString();

                    string filePath = Server.MapPath("/Resources/Img/");
                    if (!System.IO.Directory.Exists(filePath))
                    {
                        try
                        {
                            System.IO.Directory.CreateDirectory(filePath);
                        }
                        catch (Exception)
                        {
                            ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("UserInfo_Form_cjsb").ToString());
                            return;
                        }

                    }
                    filePath = filePath + newFileName + fileExt;
                    FileUpload1.PostedFile.SaveAs(filePath);

                    string str_32_32 = Server.MapPath("/Resources/Img/32x32_" + newFileName + fileExt);
                    // Only the 32x32 "Cut" thumbnail path goes into ht; the full-size file stays
                    // beside it in /Resources/Img/.
                    ImgOperate.MakeThumbnail(filePath, str_32_32, 32, 32, "Cut");

                    ht["CustomIco"] = "/Resources/Img/32x32_" + newFileName + fileExt;
                }
                else
                {
                    ShowMsgHelper.Alert_Error(strTemp1.ToString());
                    return;
                }
            }
            ht["CustomExam_ID"] = newkey;
            ht["CustomName"] = CustomName.Value.ToString();
            ht["Customdes"] = Customdes.Value.ToString();
            ht["DELETEMARK"] = "1";
            ht["CreateDate"] = DateTime.Now.ToString();


            // Deletes all existing links first, so the inserts below replace the selection rather
            // than adding to it; for a new key nothing is deleted.
            StringBuilder strDelSql = new StringBuilder("delete from PRINOVIO_Exam_Custom where CustomExam_Id='" + newkey.Replace("'", "''") + "'");
            int i = DataFactory.SqlDataBase().ExecuteBySql(strDelSql);

            StringBuilder sbSql = new StringBuilder();
            for (int a = 0; a < cblExamPlan.Items.Count; a++)
            {

                if (cblExamPlan.Items[a].Selected == true)
                {
                    // Each checked paper gets its own GUID row; all inserts are joined into one
                    // batch separated by semicolons.
                    sbSql.Append("INSERT INTO PRINOVIO_Exam_Custom(Exam_Custom_Id,Examination_EpId,CustomExam_Id) VALUES ('"+CommonHelper.GetGuid+ "','" + cblExamPlan.Items[a].Value.ToString().Replace("'", "''") + "','" + newkey.Replace("'", "''") + "') ;");
                }
            }
            int iii = DataFactory.SqlDataBase().ExecuteBySql(sbSql);


            //执行数据
            bool flag = DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_CustomExam", "CustomExam_ID", _key, ht);
            // Only after the main row is written is the cached "Que_home" entry removed and
            // success shown.
            if (flag)
            {
                HashOperator adoredis = new HashOperator();
                adoredis.Delekey("Que_home");
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG").ToString());

            }
            else
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB").ToString());
            }


        }
        /// <summary>
        /// Uses filter type 2, so the selected course type id is matched against
        /// examination_examtype. Because kaoshi clears the list, check marks are rebuilt from the
        /// stored links for Request["key"], not from the boxes ticked on screen.
        /// </summary>
        protected void coursetype_SelectedIndexChanged(object sender, EventArgs e)
        {
            kaoshi(coursetype.SelectedValue, Request["key"],2);
        }
    }
}
