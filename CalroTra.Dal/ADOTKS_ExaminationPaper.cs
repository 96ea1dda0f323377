/*
 * Reads and writes exam-paper rows in the PRINOVIO_ExaminationPaper table and computes score
 * statistics from PRINOVIO_Result. Every method builds its SQL in a StringBuilder, binds values as
 * SqlParam objects and hands both to the shared idb helper, which returns an int, a DataTable, a
 * single value or a typed list. Readers either copy DataRow columns into models by hand or leave
 * the mapping to idb.GetDataListBySQL. GetByKey, GetAll() and GetListByCoursewareKey also attach
 * courseware and exam-type objects through couAdo and examTypeAdo, one lookup per row. Many list
 * queries keep only rows with DeleteMark=1, and several methods paste caller-built SQL fragments
 * (sqlwhere, queids) straight into the text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using RM.Common.DotNetCode;
using GARMEREL.Busines;
using CalroTra.Models;
using System.Data;

namespace CalroTra.Dal
{
    /// <summary>
    /// All state is held in instance fields: one database helper and two helper ADOs that the read
    /// methods share for their follow-up lookups. Nothing is static, so each instance of this class
    /// makes its own helper objects.
    /// </summary>
    public class ADOTKS_ExaminationPaper
    {
        /// <summary>
        /// Every method in the class sends its SQL through this one helper, which is created
        /// together with the instance and kept for its lifetime.
        /// </summary>
        RM.DataBase.IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");

        /// <summary>
        /// 试卷类型Ado实例
        /// </summary>
        private ADOTKS_ExaminationType examTypeAdo = new ADOTKS_ExaminationType();

        /// <summary>
        /// 课件Ado
        /// </summary>
        private ADOTKS_Courseware couAdo = new ADOTKS_Courseware();

        /// <summary>
        /// 添加记录
        /// </summary>
        public int Add(PRINOVIO_ExaminationPaper prinoVio_ExaminationPaper)
        {
            // Inserts one paper row using the model exactly as it stands. The key Examination_EpId
            // is supplied by the caller rather than generated here, so it must be set before the
            // call. Every listed column takes the model's current value, which means any property
            // the caller never set is stored at the model's default value.
            StringBuilder strSql = new StringBuilder();

            // The column list here and the VALUES list below must stay in step. A new column needs
            // an entry in both strings and a matching SqlParam in the array.
            strSql.Append("INSERT INTO PRINOVIO_ExaminationPaper (Examination_EpId,Examination_TypeName,Examination_Spell,Examination_CsId,Examination_Count,Examination_CreateDate,Examination_EpTypeId,Examination_Level,Examination_PassScore,Examination_Discription,Examination_Name,Examination_StatisticalData,Examination_SumScore,Examination_UseCount,Examination_IsCorrect,DeleteMark,Examination_ExamType,Examination_SortCode,Examination_QuestionDate,Examination_QuestionCount,Examination_LastExamDate,Examination_LastExamMember,Examination_LastUpdateDate,Examination_LastUpdateMember,Examination_IsRandom,Examination_XueFen) ");
            strSql.Append("VALUES (@Examination_EpId,@Examination_TypeName,@Examination_Spell,@Examination_CsId,@Examination_Count,@Examination_CreateDate,@Examination_EpTypeId,@Examination_Level,@Examination_PassScore,@Examination_Discription,@Examination_Name,@Examination_StatisticalData,@Examination_SumScore,@Examination_UseCount,@Examination_IsCorrect,@DeleteMark,@Examination_ExamType,@Examination_SortCode,@Examination_QuestionDate,@Examination_QuestionCount,@Examination_LastExamDate,@Examination_LastExamMember,@Examination_LastUpdateDate,@Examination_LastUpdateMember,@Examination_IsRandom,@Examination_XueFen)");

            // Each @ placeholder in the VALUES list has a SqlParam with the same name here. The
            // array order does not follow the column order (XueFen comes before IsRandom), so keep
            // the names identical when editing.
            SqlParam[] parameters = {
					new SqlParam("@Examination_EpId", prinoVio_ExaminationPaper.Examination_EpId) , 
					new SqlParam("@Examination_TypeName", prinoVio_ExaminationPaper.Examination_TypeName) , 
					new SqlParam("@Examination_Spell", prinoVio_ExaminationPaper.Examination_Spell) , 
					new SqlParam("@Examination_CsId", prinoVio_ExaminationPaper.Examination_CsId) , 
					new SqlParam("@Examination_Count", prinoVio_ExaminationPaper.Examination_Count) , 
					new SqlParam("@Examination_CreateDate", prinoVio_ExaminationPaper.Examination_CreateDate) , 
					new SqlParam("@Examination_EpTypeId", prinoVio_ExaminationPaper.Examination_EpTypeId) , 
					new SqlParam("@Examination_Level", prinoVio_ExaminationPaper.Examination_Level) , 
					new SqlParam("@Examination_PassScore", prinoVio_ExaminationPaper.Examination_PassScore) , 
					new SqlParam("@Examination_Discription", prinoVio_ExaminationPaper.Examination_Discription) , 
					new SqlParam("@Examination_Name", prinoVio_ExaminationPaper.Examination_Name) , 
					new SqlParam("@Examination_StatisticalData", prinoVio_ExaminationPaper.Examination_StatisticalData) , 
					new SqlParam("@Examination_SumScore", prinoVio_ExaminationPaper.Examination_SumScore) , 
					new SqlParam("@Examination_UseCount", prinoVio_ExaminationPaper.Examination_UseCount) , 
					new SqlParam("@Examination_IsCorrect", prinoVio_ExaminationPaper.Examination_IsCorrect) , 
					new SqlParam("@DeleteMark", prinoVio_ExaminationPaper.DeleteMark) , 
					new SqlParam("@Examination_ExamType", prinoVio_ExaminationPaper.Examination_ExamType) , 
					new SqlParam("@Examination_SortCode", prinoVio_ExaminationPaper.Examination_SortCode) , 
					new SqlParam("@Examination_QuestionDate", prinoVio_ExaminationPaper.Examination_QuestionDate) , 
					new SqlParam("@Examination_QuestionCount", prinoVio_ExaminationPaper.Examination_QuestionCount) , 
					new SqlParam("@Examination_LastExamDate", prinoVio_ExaminationPaper.Examination_LastExamDate) , 
					new SqlParam("@Examination_LastExamMember", prinoVio_ExaminationPaper.Examination_LastExamMember) , 
					new SqlParam("@Examination_LastUpdateDate", prinoVio_ExaminationPaper.Examination_LastUpdateDate) ,
                    new SqlParam("@Examination_LastUpdateMember", prinoVio_ExaminationPaper.Examination_LastUpdateMember),
                    new SqlParam("@Examination_XueFen", prinoVio_ExaminationPaper.Examination_XueFen),
                    new SqlParam("@Examination_IsRandom", prinoVio_ExaminationPaper.Examination_IsRandom)

            };
            // Returns whatever idb.ExecuteBySql reports for the insert. The method applies no
            // check of its own to that value.
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(PRINOVIO_ExaminationPaper prinoVio_ExaminationPaper)
        {
            // Rewrites every column in the SET list for the row whose Examination_EpId matches,
            // taking each value from the model. A model filled with only a few fields, such as the
            // ones GetSelectLikeInfo returns, would overwrite the other columns with model
            // defaults. Load the full row with GetByKey before changing it.
            StringBuilder strSql = new StringBuilder();
            // Each SET item ends with a comma except the last one. Adding a column after XueFen
            // therefore means moving that comma.
            strSql.Append("UPDATE PRINOVIO_ExaminationPaper SET ");
            strSql.Append("Examination_TypeName=@Examination_TypeName,");
            strSql.Append("Examination_Spell=@Examination_Spell,");
            strSql.Append("Examination_CsId=@Examination_CsId,");
            strSql.Append("Examination_Count=@Examination_Count,");
            // Examination_CreateDate is also in the SET list, so the creation date is rewritten
            // from the model on every update.
            strSql.Append("Examination_CreateDate=@Examination_CreateDate,");
            strSql.Append("Examination_EpTypeId=@Examination_EpTypeId,");
            strSql.Append("Examination_Level=@Examination_Level,");
            strSql.Append("Examination_PassScore=@Examination_PassScore,");
            strSql.Append("Examination_Discription=@Examination_Discription,");
            strSql.Append("Examination_Name=@Examination_Name,");
            strSql.Append("Examination_StatisticalData=@Examination_StatisticalData,");
            strSql.Append("Examination_SumScore=@Examination_SumScore,");
            // Examination_UseCount is overwritten here from the model, while AddUseCount changes
            // it by a delta in the database. An Update made with a model loaded earlier replaces
            // any increments added since that load.
            strSql.Append("Examination_UseCount=@Examination_UseCount,");
            strSql.Append("Examination_IsCorrect=@Examination_IsCorrect,");
            // DeleteMark travels with the model, so Update can change a paper's status as a side
            // effect. UpdateExaminationState changes that column alone.
            strSql.Append("DeleteMark=@DeleteMark,");
            strSql.Append("Examination_ExamType=@Examination_ExamType,");
            strSql.Append("Examination_SortCode=@Examination_SortCode,");
            strSql.Append("Examination_QuestionDate=@Examination_QuestionDate,");
            strSql.Append("Examination_QuestionCount=@Examination_QuestionCount,");
            strSql.Append("Examination_LastExamDate=@Examination_LastExamDate,");
            strSql.Append("Examination_LastExamMember=@Examination_LastExamMember,");
            strSql.Append("Examination_LastUpdateDate=@Examination_LastUpdateDate,");
            strSql.Append("Examination_LastUpdateMember=@Examination_LastUpdateMember,");
            // This is the last SET item, so it has no trailing comma. Examination_IsRandom is not
            // in the SET list, and neither are display columns that only GetByKey reads, such as
            // Examination_IsResult and Examination_ShowContent. Those columns keep their stored
            // values.
            strSql.Append("Examination_XueFen=@Examination_XueFen");
            // WHERE 1=1 lets every real condition be appended with a leading AND, without special
            // handling for the first one.
            strSql.Append(" WHERE 1=1 ");
            // Only the key selects the row. If no row has this key, nothing changes and no row is
            // inserted.
            strSql.Append(" AND Examination_EpId=@Examination_EpId");

            // Same named-parameter pattern as in Add. The key parameter feeds only the WHERE
            // clause, and each SET placeholder has its own entry.
            SqlParam[] parameters = {
					new SqlParam("@Examination_EpId", prinoVio_ExaminationPaper.Examination_EpId) , 
					new SqlParam("@Examination_TypeName", prinoVio_ExaminationPaper.Examination_TypeName) , 
					new SqlParam("@Examination_Spell", prinoVio_ExaminationPaper.Examination_Spell) , 
					new SqlParam("@Examination_CsId", prinoVio_ExaminationPaper.Examination_CsId) , 
					new SqlParam("@Examination_Count", prinoVio_ExaminationPaper.Examination_Count) , 
					new SqlParam("@Examination_CreateDate", prinoVio_ExaminationPaper.Examination_CreateDate) , 
					new SqlParam("@Examination_EpTypeId", prinoVio_ExaminationPaper.Examination_EpTypeId) , 
					new SqlParam("@Examination_Level", prinoVio_ExaminationPaper.Examination_Level) , 
					new SqlParam("@Examination_PassScore", prinoVio_ExaminationPaper.Examination_PassScore) , 
					new SqlParam("@Examination_Discription", prinoVio_ExaminationPaper.Examination_Discription) , 
					new SqlParam("@Examination_Name", prinoVio_ExaminationPaper.Examination_Name) , 
					new SqlParam("@Examination_StatisticalData", prinoVio_ExaminationPaper.Examination_StatisticalData) , 
					new SqlParam("@Examination_SumScore", prinoVio_ExaminationPaper.Examination_SumScore) , 
					new SqlParam("@Examination_UseCount", prinoVio_ExaminationPaper.Examination_UseCount) , 
					new SqlParam("@Examination_IsCorrect", prinoVio_ExaminationPaper.Examination_IsCorrect) , 
					new SqlParam("@DeleteMark", prinoVio_ExaminationPaper.DeleteMark) , 
					new SqlParam("@Examination_ExamType", prinoVio_ExaminationPaper.Examination_ExamType) , 
					new SqlParam("@Examination_SortCode", prinoVio_ExaminationPaper.Examination_SortCode) , 
					new SqlParam("@Examination_QuestionDate", prinoVio_ExaminationPaper.Examination_QuestionDate) , 
					new SqlParam("@Examination_QuestionCount", prinoVio_ExaminationPaper.Examination_QuestionCount) , 
					new SqlParam("@Examination_LastExamDate", prinoVio_ExaminationPaper.Examination_LastExamDate) , 
					new SqlParam("@Examination_LastExamMember", prinoVio_ExaminationPaper.Examination_LastExamMember) , 
					new SqlParam("@Examination_LastUpdateDate", prinoVio_ExaminationPaper.Examination_LastUpdateDate) , 
                    new SqlParam("@Examination_XueFen", prinoVio_ExaminationPaper.Examination_XueFen) , 
                    new SqlParam("@Examination_LastUpdateMember", prinoVio_ExaminationPaper.Examination_LastUpdateMember)
			};
            // Returns what idb.ExecuteBySql reports for the update.
            return idb.ExecuteBySql(strSql, parameters);
        }


        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(string examination_EpId)
        {
            // Removes the row outright, whereas UpdateExaminationState only changes DeleteMark.
            // Rows in other tables that refer to this paper id are not touched here.
            StringBuilder strSql = new StringBuilder();

            // In T-SQL, DELETE without FROM targets the named table directly.
            strSql.Append("DELETE PRINOVIO_ExaminationPaper ");
            strSql.Append(" WHERE 1=1 ");
            // An id that matches no row deletes nothing.
            strSql.Append(" AND Examination_EpId=@Examination_EpId ");
            SqlParam[] parameters = {
					new SqlParam("@Examination_EpId", examination_EpId)			};
            // Returns what idb.ExecuteBySql reports for the delete.
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public PRINOVIO_ExaminationPaper GetByKey(string examination_EpId)
        {

            // Loads one paper, attaches its courseware and exam type, and returns the first match,
            // or null when the key finds nothing.
            StringBuilder strSql = new StringBuilder();
            List<PRINOVIO_ExaminationPaper> list = new List<PRINOVIO_ExaminationPaper>();
            // This SELECT reads more columns than the hand-mapped loaders in this class, including
            // Examination_ExamTypeId, Examination_IsRandom, Examination_show, iscensor,
            // Examination_IsResult and Examination_ShowContent. Only models built here, or by the
            // SELECT * readers, can carry those values. Copying the columns into properties is
            // left to idb.GetDataListBySQL.
            strSql.Append("SELECT  Examination_EpId,Examination_CsId,Examination_TypeName,Examination_ExamTypeId,Examination_Spell,Examination_Count,Examination_CreateDate,Examination_EpTypeId,Examination_Level,Examination_PassScore,Examination_Discription,Examination_Name,Examination_StatisticalData,Examination_SumScore,Examination_UseCount,Examination_IsCorrect,DeleteMark,Examination_ExamType,Examination_SortCode,Examination_QuestionDate,Examination_QuestionCount,Examination_LastExamDate,Examination_LastExamMember,Examination_LastUpdateDate,Examination_LastUpdateMember,Examination_IsRandom,Examination_XueFen,Examination_show,iscensor,Examination_IsResult,Examination_ShowContent ");
            strSql.Append(" FROM PRINOVIO_ExaminationPaper ");
            strSql.Append(" WHERE 1=1 ");
            // Filtering on the key alone means rows of any DeleteMark are found, including ones
            // marked inactive.
            strSql.Append(" AND Examination_EpId=@Examination_EpId ");

            SqlParam[] parameters = {
					new SqlParam("@Examination_EpId",examination_EpId)			};
            // The cast requires the helper's result to be a List<PRINOVIO_ExaminationPaper>. The
            // name string, the key and 300 are extra arguments passed straight to the helper.
            list = (List<PRINOVIO_ExaminationPaper>)idb.GetDataListBySQL<PRINOVIO_ExaminationPaper>(strSql, parameters, "ADOTKS_ExaminationPaperGetByKey", examination_EpId, 300);
            // A null list and an empty list are handled alike: no enrichment happens and the
            // method falls through to return null.
            if (list != null && list.Count > 0)
            {
                // Every returned row is enriched, even though only the first row is handed back
                // below.
                foreach (PRINOVIO_ExaminationPaper item in list)
                {
                    // Courseware is fetched only when the paper names one. A null or empty
                    // Examination_CsId leaves PRINOVIO_Courseware as the model left it.
                    if (!string.IsNullOrEmpty(item.Examination_CsId))
                    {
                        item.PRINOVIO_Courseware = couAdo.GetByKey(item.Examination_CsId);
                    }
                    if (!string.IsNullOrEmpty(item.Examination_EpTypeId))
                    {
                        // examTypeAdo.GetByKey returns a list, and only its first entry is used. A
                        // null result or an empty list sets PRINOVIO_ExaminationType to null.
                        List<PRINOVIO_ExaminationType> examTypeList = examTypeAdo.GetByKey(item.Examination_EpTypeId);
                        item.PRINOVIO_ExaminationType = examTypeList != null && examTypeList.Count >= 1 ? examTypeList[0] : null;
                    }

                }
            }

            // The same null-or-empty test is applied again, so the method never indexes into an
            // empty list.
            if (list != null && list.Count > 0)
            {
                // The first row wins. With a key query this is the single match.
                return list[0];
            }

            // No row carried this key.
            return null;

        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public List<PRINOVIO_ExaminationPaper> GetAll()
        {

            // Reads every paper with no DeleteMark filter, so rows of every status come back. Each
            // object is built by hand from a DataTable. For every row the method also calls the
            // courseware and exam-type lookups, so a table of n rows costs up to 2n further calls.
            StringBuilder strSql = new StringBuilder();
            List<PRINOVIO_ExaminationPaper> list = new List<PRINOVIO_ExaminationPaper>();
            // Fewer columns than GetByKey reads. Examination_IsRandom and the later display
            // columns are left out, so those properties stay at the model defaults.
            strSql.Append("SELECT  Examination_EpId,Examination_CsId,Examination_TypeName,Examination_Spell,Examination_Count,Examination_CreateDate,Examination_EpTypeId,Examination_Level,Examination_PassScore,Examination_Discription,Examination_Name,Examination_StatisticalData,Examination_SumScore,Examination_UseCount,Examination_IsCorrect,DeleteMark,Examination_ExamType,Examination_SortCode,Examination_QuestionDate,Examination_QuestionCount,Examination_LastExamDate,Examination_LastExamMember,Examination_LastUpdateDate,Examination_LastUpdateMember,Examination_XueFen ");
            strSql.Append(" FROM PRINOVIO_ExaminationPaper ");

            // No parameters are needed, so the helper overload without a SqlParam array is used.
            DataTable dt = idb.GetDataTableBySQL(strSql, "", "", 300);
            #region 赋值
            // One model per row, in whatever order the database returns, since this query has no
            // ORDER BY.
            foreach (DataRow dr in dt.Rows)
            {
                // A fresh model per row. Each column is copied only when it is not DBNull, so a
                // NULL column leaves the model's own default in place.
                PRINOVIO_ExaminationPaper prinoVio_ExaminationPaper = new PRINOVIO_ExaminationPaper();
                if (!(dr["Examination_EpId"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_EpId = Convert.ToString(dr["Examination_EpId"]);
                if (!(dr["Examination_CsId"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_CsId = Convert.ToString(dr["Examination_CsId"]);
                // TypeName and Spell use ToString rather than Convert.ToString. Both give the same
                // text once DBNull has been excluded.
                if (dr["Examination_TypeName"] != DBNull.Value) prinoVio_ExaminationPaper.Examination_TypeName = dr["Examination_TypeName"].ToString();
                if (dr["Examination_Spell"] != DBNull.Value) prinoVio_ExaminationPaper.Examination_Spell = dr["Examination_Spell"].ToString();

                // The courseware lookup needs Examination_CsId, which is why it sits right after
                // that column has been copied.
                if (!string.IsNullOrEmpty(prinoVio_ExaminationPaper.Examination_CsId))
                {
                    prinoVio_ExaminationPaper.PRINOVIO_Courseware = couAdo.GetByKey(prinoVio_ExaminationPaper.Examination_CsId);
                }
                // Convert.ToInt32 throws if a stored value cannot be read as an integer. NULL
                // never reaches it because of the DBNull test.
                if (!(dr["Examination_Count"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_Count = Convert.ToInt32(dr["Examination_Count"]);
                if (!(dr["Examination_CreateDate"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_CreateDate = Convert.ToDateTime(dr["Examination_CreateDate"]);
                // Examination_EpTypeId must be copied before the type lookup just below, which
                // reads it from the model.
                if (!(dr["Examination_EpTypeId"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_EpTypeId = Convert.ToString(dr["Examination_EpTypeId"]);
                // Uses the same first-entry rule for the exam type as GetByKey, with null when the
                // lookup finds nothing.
                if (!string.IsNullOrEmpty(prinoVio_ExaminationPaper.Examination_EpTypeId))
                {
                    List<PRINOVIO_ExaminationType> examTypeList = examTypeAdo.GetByKey(prinoVio_ExaminationPaper.Examination_EpTypeId);
                    prinoVio_ExaminationPaper.PRINOVIO_ExaminationType = examTypeList != null && examTypeList.Count >= 1 ? examTypeList[0] : null;
                }
                if (!(dr["Examination_Level"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_Level = Convert.ToInt32(dr["Examination_Level"]);
                if (!(dr["Examination_PassScore"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_PassScore = Convert.ToInt32(dr["Examination_PassScore"]);
                if (!(dr["Examination_Discription"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_Discription = Convert.ToString(dr["Examination_Discription"]);
                if (!(dr["Examination_Name"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_Name = Convert.ToString(dr["Examination_Name"]);
                if (!(dr["Examination_StatisticalData"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_StatisticalData = Convert.ToString(dr["Examination_StatisticalData"]);
                if (!(dr["Examination_SumScore"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_SumScore = Convert.ToInt32(dr["Examination_SumScore"]);
                if (!(dr["Examination_UseCount"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_UseCount = Convert.ToInt32(dr["Examination_UseCount"]);
                if (!(dr["Examination_IsCorrect"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_IsCorrect = Convert.ToInt32(dr["Examination_IsCorrect"]);
                if (!(dr["DeleteMark"] == DBNull.Value)) prinoVio_ExaminationPaper.DeleteMark = Convert.ToInt32(dr["DeleteMark"]);
                if (!(dr["Examination_ExamType"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_ExamType = Convert.ToString(dr["Examination_ExamType"]);
                if (!(dr["Examination_SortCode"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_SortCode = Convert.ToInt32(dr["Examination_SortCode"]);
                // Examination_QuestionDate is read as an integer, like the other numeric columns.
                if (!(dr["Examination_QuestionDate"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_QuestionDate = Convert.ToInt32(dr["Examination_QuestionDate"]);
                if (!(dr["Examination_QuestionCount"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_QuestionCount = Convert.ToInt32(dr["Examination_QuestionCount"]);
                // Examination_LastExamDate and Examination_LastUpdateDate are kept as strings
                // whatever type the column has; Convert.ToString produces the text.
                if (!(dr["Examination_LastExamDate"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_LastExamDate = Convert.ToString(dr["Examination_LastExamDate"]);
                if (!(dr["Examination_LastExamMember"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_LastExamMember = Convert.ToString(dr["Examination_LastExamMember"]);
                if (!(dr["Examination_LastUpdateDate"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_LastUpdateDate = Convert.ToString(dr["Examination_LastUpdateDate"]);
                if (!(dr["Examination_LastUpdateMember"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_LastUpdateMember = Convert.ToString(dr["Examination_LastUpdateMember"]);
                // Examination_XueFen is the last column in this SELECT, so nothing after it is
                // mapped.
                if (!(dr["Examination_XueFen"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_XueFen = Convert.ToInt32(dr["Examination_XueFen"]);


                // Each model is added once it is fully filled, including its looked-up courseware
                // and type.
                list.Add(prinoVio_ExaminationPaper);
            }
            #endregion
            // An empty table gives an empty list here, not null, unlike GetListByCoursewareKey.
            return list;
        }

        /// <summary>
        /// 根据课件获取试卷，没有试卷时返回null
        /// </summary>
        /// <param name="coursewareId"></param>
        /// <returns></returns>
        public List<PRINOVIO_ExaminationPaper> GetListByCoursewareKey(string coursewareId,int type=0)
        {
            // Lists one courseware's papers with DeleteMark=1, newest Examination_CreateDate
            // first, optionally narrowed by type. It returns null rather than an empty list when
            // nothing matches, so callers must test for null before iterating.
            StringBuilder strSql = new StringBuilder();
            // The list is created up front, but it is returned only when at least one row exists.
            List<PRINOVIO_ExaminationPaper> list = new List<PRINOVIO_ExaminationPaper>();
            strSql.Append("SELECT  Examination_EpId,Examination_TypeName,Examination_Spell,Examination_CsId,Examination_Count,Examination_CreateDate,Examination_EpTypeId,Examination_Level,Examination_PassScore,Examination_Discription,Examination_Name,Examination_StatisticalData,Examination_SumScore,Examination_UseCount,Examination_IsCorrect,DeleteMark,Examination_ExamType,Examination_SortCode,Examination_QuestionDate,Examination_QuestionCount,Examination_LastExamDate,Examination_LastExamMember,Examination_LastUpdateDate,Examination_LastUpdateMember,Examination_XueFen ");
            strSql.Append(" FROM PRINOVIO_ExaminationPaper ");
            // Two filters always apply: the row has DELETEMARK=1 and it belongs to the given
            // courseware.
            strSql.Append(" WHERE DELETEMARK=1  AND EXAMINATION_CSID=@EXAMINATION_CSID ");
            // A type of 0 (the default), or any value other than 1, adds no filter.
            switch(type)
            {
                case 1:
                    // Type 1 keeps papers whose Examination_TypeName is '练习' or whose
                    // Examination_ExamTypeId equals this fixed value. Either test alone is enough
                    // because they are joined with OR inside the parentheses.
                    strSql.Append(" AND (Examination_TypeName='练习' or Examination_ExamTypeId='bafd1a75-5143-4210-acb5-2072002820e2')  ");
                    break;
            }
             // ORDER BY must follow every WHERE fragment, so it is appended only after the
             // optional filter.
             strSql.Append(" order by Examination_CreateDate desc ");
            // The courseware id is bound as a parameter; only fixed text is appended to the SQL.
            SqlParam[] parameters = {
					new SqlParam("@EXAMINATION_CSID", coursewareId)        };
            // The extra arguments after the parameters are passed through to the helper unchanged.
            DataTable dt = idb.GetDataTableBySQL(strSql, parameters, "", "", 300);
            #region 赋值
            // Returns null both when the helper gives no table and when the table has no rows.
            if (dt == null || dt.Rows.Count < 1) return null;
            foreach (DataRow dr in dt.Rows)
            {
                // Each row is copied the same way as in GetAll(); NULL columns keep the model
                // defaults.
                PRINOVIO_ExaminationPaper prinoVio_ExaminationPaper = new PRINOVIO_ExaminationPaper();
                if (!(dr["Examination_EpId"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_EpId = Convert.ToString(dr["Examination_EpId"]);
                if (!(dr["Examination_CsId"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_CsId = Convert.ToString(dr["Examination_CsId"]);
                if (dr["Examination_TypeName"] != DBNull.Value) prinoVio_ExaminationPaper.Examination_TypeName = dr["Examination_TypeName"].ToString();
                if (dr["Examination_Spell"] != DBNull.Value) prinoVio_ExaminationPaper.Examination_Spell = dr["Examination_Spell"].ToString();
                // The courseware lookup runs per row, as soon as Examination_CsId is known.
                if (!string.IsNullOrEmpty(prinoVio_ExaminationPaper.Examination_CsId))
                {
                    prinoVio_ExaminationPaper.PRINOVIO_Courseware = couAdo.GetByKey(prinoVio_ExaminationPaper.Examination_CsId);
                }

                if (!(dr["Examination_Count"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_Count = Convert.ToInt32(dr["Examination_Count"]);
                if (!(dr["Examination_CreateDate"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_CreateDate = Convert.ToDateTime(dr["Examination_CreateDate"]);
                if (!(dr["Examination_EpTypeId"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_EpTypeId = Convert.ToString(dr["Examination_EpTypeId"]);
                // The exam-type lookup runs per row, using only the first entry of its result.
                if (!string.IsNullOrEmpty(prinoVio_ExaminationPaper.Examination_EpTypeId))
                {
                    List<PRINOVIO_ExaminationType> examTypeList = examTypeAdo.GetByKey(prinoVio_ExaminationPaper.Examination_EpTypeId);
                    prinoVio_ExaminationPaper.PRINOVIO_ExaminationType = examTypeList != null && examTypeList.Count >= 1 ? examTypeList[0] : null;
                }
                if (!(dr["Examination_Level"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_Level = Convert.ToInt32(dr["Examination_Level"]);
                if (!(dr["Examination_PassScore"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_PassScore = Convert.ToInt32(dr["Examination_PassScore"]);
                if (!(dr["Examination_Discription"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_Discription = Convert.ToString(dr["Examination_Discription"]);
                if (!(dr["Examination_Name"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_Name = Convert.ToString(dr["Examination_Name"]);
                if (!(dr["Examination_StatisticalData"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_StatisticalData = Convert.ToString(dr["Examination_StatisticalData"]);
                if (!(dr["Examination_SumScore"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_SumScore = Convert.ToInt32(dr["Examination_SumScore"]);
                if (!(dr["Examination_UseCount"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_UseCount = Convert.ToInt32(dr["Examination_UseCount"]);
                if (!(dr["Examination_IsCorrect"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_IsCorrect = Convert.ToInt32(dr["Examination_IsCorrect"]);
                // DeleteMark is copied too, although the WHERE clause has already required it to
                // be 1.
                if (!(dr["DeleteMark"] == DBNull.Value)) prinoVio_ExaminationPaper.DeleteMark = Convert.ToInt32(dr["DeleteMark"]);
                if (!(dr["Examination_ExamType"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_ExamType = Convert.ToString(dr["Examination_ExamType"]);
                if (!(dr["Examination_SortCode"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_SortCode = Convert.ToInt32(dr["Examination_SortCode"]);
                if (!(dr["Examination_QuestionDate"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_QuestionDate = Convert.ToInt32(dr["Examination_QuestionDate"]);
                if (!(dr["Examination_QuestionCount"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_QuestionCount = Convert.ToInt32(dr["Examination_QuestionCount"]);
                if (!(dr["Examination_LastExamDate"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_LastExamDate = Convert.ToString(dr["Examination_LastExamDate"]);
                if (!(dr["Examination_LastExamMember"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_LastExamMember = Convert.ToString(dr["Examination_LastExamMember"]);
                if (!(dr["Examination_LastUpdateDate"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_LastUpdateDate = Convert.ToString(dr["Examination_LastUpdateDate"]);
                if (!(dr["Examination_LastUpdateMember"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_LastUpdateMember = Convert.ToString(dr["Examination_LastUpdateMember"]);
                if (!(dr["Examination_XueFen"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_XueFen = Convert.ToInt32(dr["Examination_XueFen"]);

                // Rows are appended in the newest-first order set by the ORDER BY.
                list.Add(prinoVio_ExaminationPaper);
            }
            #endregion

            // This point is reached only with at least one row, so the list is never empty here.
            return list;
        }

        #region ModelSetting


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public List<PRINOVIO_ExaminationPaper> GetSelectLikeInfo(string pinyin, int topCount, string sqlwhere)
        {
            // Returns at most topCount lightweight papers, filling only the id, name, creation
            // date, type name and Kemu. Papers whose type name is '问卷' and one fixed exam type are
            // left out. When pinyin is non-empty, the result is further narrowed to names or Spell
            // values that contain it.
            StringBuilder strSql = new StringBuilder();
            List<PRINOVIO_ExaminationPaper> list = new List<PRINOVIO_ExaminationPaper>();

            // dt is assigned by exactly one of the two branches below.
            DataTable dt = null;
            // A null or empty pinyin skips the text match entirely, so this branch needs no
            // parameters.
            if (string.IsNullOrEmpty(pinyin))
            {
                // topCount fills {0} through AppendFormat. sqlwhere is joined into the format
                // string itself, so it must be empty or start with AND, and any brace inside it
                // would be read as a format item. The <> tests also drop rows whose TypeName or
                // ExamTypeId is NULL, because NULL<>x is not true. Rows are ordered by
                // LastUpdateDate ascending, then by CreateDate descending.
                strSql.AppendFormat("SELECT TOP {0} [Examination_EpId],[Examination_Name],Examination_CreateDate,[Examination_TypeName],kemu FROM [PRINOVIO_ExaminationPaper] WHERE DELETEMARK=1 AND Examination_TypeName<>'问卷' and Examination_ExamTypeId<>'72f6cd82-430c-493b-baf2-b3fab2ab4d62'   " + sqlwhere + " ORDER BY Examination_LastUpdateDate,Examination_CreateDate DESC", topCount);
                // The extra arguments are passed to the helper unchanged.
                dt = idb.GetDataTableBySQL(strSql, "", "", 300);
            }
            else
            {
                // This is the same query plus a substring match. N'%'+@Canshu+'%' wraps the bound
                // value, so a pinyin of 'ab' matches any name or Spell containing 'ab' anywhere.
                // sqlwhere is still raw text in this branch, and the same brace rule applies.
                strSql.AppendFormat("SELECT TOP {0} [Examination_EpId],[Examination_Name],Examination_CreateDate,[Examination_TypeName],kemu FROM [PRINOVIO_ExaminationPaper] WHERE DELETEMARK=1 AND Examination_TypeName<>'问卷' and Examination_ExamTypeId<>'72f6cd82-430c-493b-baf2-b3fab2ab4d62'  and (Examination_Name like N'%'+@Canshu+'%' OR Examination_Spell LIKE N'%'+@Canshu+'%' ) " + sqlwhere + " ORDER BY Examination_LastUpdateDate,Examination_CreateDate DESC", topCount);

                // The single parameter carries the search text, typed with DbType.String.
                SqlParam[] prame =
                    {
                        new SqlParam("@Canshu",DbType.String,pinyin)
                    };

                dt = idb.GetDataTableBySQL(strSql, prame, "", "", 300);
            }

            #region 赋值
            // Only the five selected columns are copied; all other properties keep their defaults.
            foreach (DataRow dr in dt.Rows)
            {
                PRINOVIO_ExaminationPaper prinoVio_ExaminationPaper = new PRINOVIO_ExaminationPaper();
                if (!(dr["Examination_EpId"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_EpId = Convert.ToString(dr["Examination_EpId"]);
                // Each copy is guarded against DBNull, so a NULL name or date leaves the default.
                if (!(dr["Examination_TypeName"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_TypeName = dr["Examination_TypeName"].ToString();
                if (!(dr["Examination_Name"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_Name = Convert.ToString(dr["Examination_Name"]);
                if (!(dr["Examination_CreateDate"] == DBNull.Value)) prinoVio_ExaminationPaper.Examination_CreateDate = Convert.ToDateTime(dr["Examination_CreateDate"]);
                // The test uses 'kemu' and the read uses 'Kemu'. DataRow column lookup falls back
                // to a case-insensitive match, so both names reach the same column.
                if (!(dr["kemu"] == DBNull.Value)) prinoVio_ExaminationPaper.Kemu = Convert.ToString(dr["Kemu"]);

                list.Add(prinoVio_ExaminationPaper);
            }
            #endregion

            // An empty table yields an empty list, never null.
            return list;
        }


        #endregion

        /// <summary>
        /// 用户考试计划
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public IList<PRINOVIO_ExamPlan> GetUserExamPlanList(string userId, string openZu, int type = 0)
        {
            // Lists the (plan, paper) pairs the user may sit today. A plan applies when one of its
            // ExamPlanUsers_ClassId rows names one of the user's groups, organizations or roles,
            // the openZu value, or the user id itself. The current day must also fall within the
            // plan's start and end days. One PRINOVIO_ExamPlan is built per row, so a paper in two
            // applicable plans appears twice.
            IList<PRINOVIO_ExamPlan> data = new List<PRINOVIO_ExamPlan>();
            // The IN list is a UNION of IDs the user belongs to. DATEDIFF(day,GETDATE(),start)<=0
            // means the start day is today or earlier, and DATEDIFF(day,GETDATE(),end)>=0 means
            // the end day is today or later; a NULL bound leaves that side open. For example, a
            // plan ending today gives 0 and is still listed. CHARINDEX keeps a paper whose id
            // occurs inside ExamPlan_ExamId, so a value of 'A,B' matches papers A and B. Both the
            // paper and the plan need DELETEMARK=1.
            StringBuilder strSql = new StringBuilder(@"SELECT Examination_EpId,Examination_TypeName,Examination_Name,Examination_SumScore,Examination_Count,
                                                        Examination_QuestionDate,Examination_XueFen,
                                                        Examination_QuestionCount,Examination_PassScore,ExamPlan_Id,ExamPlan_Name,ExamPlan_PlanStart,ExamPlan_PlanEnd FROM PRINOVIO_ExaminationPaper AS EXAM
                                                        INNER JOIN (
                                                        SELECT * FROM PRINOVIO_ExamPlan WHERE ExamPlan_Id IN
                                                        (
                                                           SELECT ExamPlanUsers_PlanId FROM PRINOVIO_ExamPlanUsers WHERE ExamPlanUsers_ClassId IN (
                                                                SELECT USERGROUP_ID AS ID FROM Base_UserInfoUserGroup where User_ID =@userid  --查询用户组ID
                                                                UNION
                                                                SELECT Organization_ID AS ID FROM dbo.Base_StaffOrganize where User_ID =@userid  --查询组织架构ID
                                                                UNION
                                                                SELECT Roles_ID as ID FROM dbo.Base_UserRole where User_ID =@userid  --查询用户角色ID
                                                                UNION
                                                                SELECT @openzu AS ID
									                            union
									                            select @userid AS ID --查询用户角色ID
							
	                                                        )
                                                        )

                                                        AND (ExamPlan_PlanStart IS NULL OR DATEDIFF(day,GETDATE(),ExamPlan_PlanStart)<=0 ) AND (ExamPlan_PlanEnd IS NULL OR DATEDIFF(day,GETDATE(),ExamPlan_PlanEnd)>=0)   --时间限制 
                                                      )  AS TEMP ON CHARINDEX(EXAM.Examination_EpId,TEMP.ExamPlan_ExamId)>0
                                                        WHERE EXAM.DELETEMARK=1 AND TEMP.DELETEMARK=1 ");
         
            // A type of 0 adds nothing. Types 1 and 2 each narrow the list to one kind of paper,
            // by TypeName or by a fixed ExamTypeId.
            switch (type)
            {
                case 1:
                    // Type 1 keeps papers whose TypeName is '自考' or whose ExamTypeId equals this
                    // fixed value.
                    strSql.Append(" AND (EXAM.Examination_TypeName='自考'  or  EXAM.Examination_ExamTypeId='4a3d1232-7a77-4ee0-891d-00a516f24ca4')");
                    break;
                case 2:
                    // Type 2 keeps papers whose TypeName is '统考' or whose ExamTypeId equals this
                    // other fixed value.
                    strSql.Append(" AND (EXAM.Examination_TypeName='统考'  or EXAM.Examination_ExamTypeId='d1c3024d-ff70-4bd2-9c92-25fc20910603')");
                    break;
            }
            // SortIndex comes from the plan, because TEMP is a SELECT * of PRINOVIO_ExamPlan. Rows
            // with equal SortIndex fall back to the paper name.
            strSql.Append(" order by TEMP.SortIndex asc,EXAM.Examination_Name asc");
            // Both values are bound as parameters. @userId supplies every @userid placeholder in
            // the query, and openZu is compared as one more ID rather than being spliced into the
            // text.
            SqlParam[] prame =
                    {
                      new SqlParam("@userId",userId),
                      new SqlParam("@openzu",openZu)
                    };
            DataTable dt = idb.GetDataTableBySQL(strSql, prame, "", "", 300);
            // A null table gives an empty list, so this method never returns null.
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // One plan object per row, holding its plan id, name and dates.
                    PRINOVIO_ExamPlan item = new PRINOVIO_ExamPlan();
                    // The nested paper is created before any field is set, so the assignments
                    // below always have an object to write to.
                    item.PRINOVIO_ExaminationPaper = new PRINOVIO_ExaminationPaper();
                    if (!(dr["ExamPlan_Id"] == DBNull.Value)) item.ExamPlan_Id = dr["ExamPlan_Id"].ToString();
                    if (!(dr["ExamPlan_Name"] == DBNull.Value)) item.ExamPlan_Name = dr["ExamPlan_Name"].ToString();
                    // Only the paper columns named in the SELECT are copied. Other paper
                    // properties, such as XueFen, which is selected but not mapped here, stay at
                    // their defaults.
                    if (!(dr["Examination_EpId"] == DBNull.Value)) item.PRINOVIO_ExaminationPaper.Examination_EpId = dr["Examination_EpId"].ToString();
                    if (!(dr["Examination_TypeName"] == DBNull.Value)) item.PRINOVIO_ExaminationPaper.Examination_TypeName = dr["Examination_TypeName"].ToString();
                    if (!(dr["Examination_Name"] == DBNull.Value)) item.PRINOVIO_ExaminationPaper.Examination_Name = dr["Examination_Name"].ToString();
                    if (!(dr["Examination_Count"] == DBNull.Value)) item.PRINOVIO_ExaminationPaper.Examination_Count = Convert.ToInt32(dr["Examination_Count"]);
                    if (!(dr["Examination_QuestionDate"] == DBNull.Value)) item.PRINOVIO_ExaminationPaper.Examination_QuestionDate = Convert.ToInt32(dr["Examination_QuestionDate"]);
                    if (!(dr["Examination_SumScore"] == DBNull.Value)) item.PRINOVIO_ExaminationPaper.Examination_SumScore = Convert.ToInt32(dr["Examination_SumScore"]);
                    if (!(dr["Examination_QuestionCount"] == DBNull.Value)) item.PRINOVIO_ExaminationPaper.Examination_QuestionCount = Convert.ToInt32(dr["Examination_QuestionCount"]);
                    if (!(dr["Examination_PassScore"] == DBNull.Value)) item.PRINOVIO_ExaminationPaper.Examination_PassScore = Convert.ToInt32(dr["Examination_PassScore"]);
                    // A plan date stays unset when its bound is NULL, matching the open-ended case
                    // in the SQL.
                    if (!(dr["ExamPlan_PlanStart"] == DBNull.Value)) item.ExamPlan_PlanStart = Convert.ToDateTime(dr["ExamPlan_PlanStart"]);
                    if (!(dr["ExamPlan_PlanEnd"] == DBNull.Value)) item.ExamPlan_PlanEnd = Convert.ToDateTime(dr["ExamPlan_PlanEnd"]);
                    data.Add(item);
                }
            }

            // Pairs come back in SortIndex, then paper name, order.
            return data;
        }

        /// <summary>
        /// 试卷添加使用量
        /// </summary>
        /// <returns></returns>
        public int AddUseCount(string examId, int count)
        {
            // Adds count to the stored Examination_UseCount inside the database, so the program
            // never reads the old value. For example, a stored 5 with a count of 2 gives 7. A
            // negative count lowers the value, and if the stored value is NULL the sum stays NULL.
            StringBuilder strSql = new StringBuilder("UPDATE PRINOVIO_ExaminationPaper SET [Examination_UseCount]=[Examination_UseCount]+@Examination_UseCount WHERE Examination_EpId=@Examination_EpId");
            // The delta and the paper id are both bound; only the row with this Examination_EpId
            // changes.
            SqlParam[] prame =
                    {
                      new SqlParam("@Examination_UseCount",count),
                      new SqlParam("@Examination_EpId",examId)
                    };
            // The helper's return value is passed back unchanged.
            int result = idb.ExecuteBySql(strSql, prame);
            return result;
        }


        /// <summary>
        /// 获取用户尚未完成的同课程的考试数量
        /// </summary>
        /// <param name="courId">课程ID</param>
        /// <param name="userId">用户ID</param>
        /// <returns></returns>
        public int GetExamCountByUserAndCourId(string courId, string userId)
        {
            // Counts the course's DeleteMark=1 papers that the user has not yet passed, excluding
            // papers whose TypeName is '练习' or whose ExamTypeId is the fixed value. A paper counts
            // as passed when a PRINOVIO_RESULT row for this user, with DeleteMark=1 and
            // Result_IsThrough=1, names it. For example, 3 eligible papers with 1 passed gives 2.
            StringBuilder strSql = new StringBuilder(@" SELECT COUNT(1) FROM PRINOVIO_ExaminationPaper WHERE Examination_EpId NOT IN( SELECT Result_ExamId FROM PRINOVIO_RESULT WHERE Result_ResultToMember=@Result_ResultToMember AND DeleteMark=1 AND Result_IsThrough=1 ) AND DeleteMark =1 AND Examination_CsId=@Examination_CsId AND Examination_TypeName<>'练习' and Examination_ExamTypeId<>'bafd1a75-5143-4210-acb5-2072002820e2'  ");

            // The user id matches Result_ResultToMember in the subquery, and the course id matches
            // Examination_CsId in the outer query.
            SqlParam[] prame =
            {
                new SqlParam("@Result_ResultToMember",userId),
                new SqlParam("@Examination_CsId",courId)
            };
            // GetObjectValue hands back the single COUNT value as an object.
            object result = idb.GetObjectValue(strSql, prame, "", "");
            // A null answer becomes 0; otherwise the value is converted to int.
            return result==null?0:Convert.ToInt32(result);
        }

        /// <summary>
        /// 删除课程时获取包含的试卷key
        /// </summary>
        /// <param name="coursewareId"></param>
        /// <returns></returns>
        public String[] GetStringsByCoursewareKeyForDelete(string coursewareId)
        {
            // Collects the ids of a courseware's papers whatever their DeleteMark, so inactive
            // papers are included as well. Returns null when the courseware has none, and
            // otherwise an array of the non-null ids.
            StringBuilder strSql = new StringBuilder();
            List<string> list = new List<string>();
            // Unlike GetListByCoursewareKey, there is no DELETEMARK filter here.
            strSql.Append("SELECT  Examination_EpId FROM PRINOVIO_ExaminationPaper WHERE  EXAMINATION_CSID=@EXAMINATION_CSID ");
            SqlParam[] parameters = {
					new SqlParam("@EXAMINATION_CSID", coursewareId)        };
            DataTable dt = idb.GetDataTableBySQL(strSql, parameters, "", "", 300);
            #region 赋值
            // No table or no rows gives null, not an empty array.
            if (dt == null || dt.Rows.Count < 1) return null;
            foreach (DataRow dr in dt.Rows)
            {
                // NULL ids are skipped, so the array can be shorter than the row count.
                if (!(dr["Examination_EpId"] == DBNull.Value)) list.Add(Convert.ToString(dr["Examination_EpId"]));

            }
            #endregion

            // The ids keep the order in which the database returned them.
            return list.ToArray();
        }


        /// <summary>
        /// 成绩统计
        /// </summary>
        /// <param name="goodScore">良好分数线</param>
        /// <param name="fineScore">优秀分数线</param>
        /// <param name="bestScore">特优分数线</param>
        /// <returns></returns>
        public DataTable GetStatisticsByExam(string sqlwhere, int goodScore = -1, int fineScore = -1, int bestScore = -1,DateTime? startDate=null,DateTime? endDate=null)
        {
            // Builds one row per paper that has results, summing and counting each member once
            // through that member's best result. The inner SELECT TOP 1 ... ORDER BY
            // RESULT_SUMSCORE DESC picks one Result_Id per member and paper, and each subquery
            // keeps the PRINOVIO_RESULT rows whose id equals that pick. Inside a subquery,
            // PRINOVIO_RESULT names its own copy of the table, while PRINOVIO_ExaminationPaper
            // refers to the grouped outer row. For example, if member X scored 60 and 85 and
            // member Y scored 70, then '总分' is 155 and '当前已参考人数' is 2.
            StringBuilder strSql = new StringBuilder(@"SELECT Examination_EpId,Examination_Name as '试卷名',
                                                        (
	                                                        SELECT SUM(Result_SumScore) FROM PRINOVIO_RESULT
	                                                        WHERE Result_Id=
	                                                        (	
		                                                        select top 1 temp.Result_Id from prinovio_result as temp where 
		                                                        temp.Result_ExamId =PRINOVIO_ExaminationPaper.Examination_EpId
		                                                        AND temp.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
		                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
	                                                        ) 	
                                                        ) as '总分',
                                                        (
			                                                        SELECT CONVERT(decimal(8,2),SUM(Result_SumScore)/COUNT(1)) FROM PRINOVIO_RESULT
			                                                        WHERE Result_Id=
			                                                        (	
				                                                        select top 1 temp.Result_Id from prinovio_result as temp where 
				                                                        temp.Result_ExamId =PRINOVIO_ExaminationPaper.Examination_EpId
				                                                        AND temp.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
				                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
			                                                         )
                                                        ) as '平均分',
                                                        (	
	                                                        SELECT COUNT(1) FROM PRINOVIO_RESULT
	                                                        WHERE Result_Id=
	                                                        (	
		                                                        select top 1 temp.Result_Id from prinovio_result as temp where 
		                                                        temp.Result_ExamId =PRINOVIO_ExaminationPaper.Examination_EpId
		                                                        AND temp.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
		                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
	                                                        ) 
                                                        ) as  '当前已参考人数',
                                                        (
	                                                        SELECT COUNT(1) FROM PRINOVIO_RESULT
	                                                        WHERE Result_Id=
	                                                        (	
		                                                        select top 1 temp.Result_Id from prinovio_result as temp where 
		                                                        temp.Result_ExamId =PRINOVIO_ExaminationPaper.Examination_EpId
		                                                        AND TEMP.Result_SumScore>=PRINOVIO_ExaminationPaper.Examination_PassScore
		                                                        AND temp.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
		                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
	                                                        ) 
                                                        ) as '及格人数',
                                                        (
                                                        CONVERT(decimal(8,2),
	                                                        CONVERT(decimal(8,4),(
		                                                        SELECT COUNT(1) FROM PRINOVIO_RESULT
		                                                        WHERE Result_Id=
		                                                        (	
			                                                        select top 1 temp.Result_Id from prinovio_result as temp where 
			                                                        temp.Result_ExamId =PRINOVIO_ExaminationPaper.Examination_EpId
			                                                        AND TEMP.Result_SumScore>=PRINOVIO_ExaminationPaper.Examination_PassScore
			                                                        AND temp.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
			                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
		                                                        ) 
	                                                        ))
	                                                        /CONVERT(decimal(8,4),
	                                                        (	
		                                                        SELECT 	CASE COUNT(1) 
			                                                        WHEN 0 THEN 1 
			                                                        ELSE COUNT(1)
			                                                        END
		                                                        FROM PRINOVIO_RESULT
		                                                        WHERE Result_Id=
		                                                        (	
			                                                        select top 1 temp.Result_Id from prinovio_result as temp where 
			                                                        temp.Result_ExamId =PRINOVIO_ExaminationPaper.Examination_EpId
			                                                        AND temp.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
			                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
		                                                        ) 
	                                                        ))*100)
                                                        ) as '及格率',");

            // Parameters are added only for thresholds that appear in the SQL, so this list may
            // end up empty.
            List<SqlParam> paramlist = new List<SqlParam>();

            //良好分数线
            if (goodScore < 1)
            {
                // A goodScore below 1, including the default -1, uses 70% of the paper's
                // Examination_SumScore as the bar, so a 100-point paper needs 70. Because the TOP
                // 1 is taken only among results that reach the bar, a member counts when any of
                // their results reaches it. The rate is count / max(all members,1) * 100; for
                // example, 3 of 4 gives 0.7500*100 = 75.00, and with no takers the CASE turns the
                // divisor into 1 and the rate is 0.00.
                strSql.Append(@" (
	                                                        SELECT COUNT(1) FROM PRINOVIO_RESULT
	                                                        WHERE Result_Id=
	                                                        (	
		                                                        select top 1 temp.Result_Id from prinovio_result as temp where 
		                                                        temp.Result_ExamId =PRINOVIO_ExaminationPaper.Examination_EpId
		                                                        AND TEMP.Result_SumScore>=PRINOVIO_ExaminationPaper.Examination_SumScore*0.7
		                                                        AND temp.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
		                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
	                                                        ) 
                                                        ) as '良好人数',
                                                        (
                                                        CONVERT(decimal(8,2),
	                                                        CONVERT(decimal(8,4),(
		                                                        SELECT COUNT(1) FROM PRINOVIO_RESULT
		                                                        WHERE Result_Id=
		                                                        (	
			                                                        select top 1 temp.Result_Id from prinovio_result as temp where 
			                                                        temp.Result_ExamId =PRINOVIO_ExaminationPaper.Examination_EpId
			                                                        AND TEMP.Result_SumScore>=PRINOVIO_ExaminationPaper.Examination_SumScore*0.7
			                                                        AND temp.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
			                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
		                                                        ) 
	                                                        ))
	                                                        /CONVERT(decimal(8,4),
	                                                        (	
		                                                        SELECT 	CASE COUNT(1) 
			                                                        WHEN 0 THEN 1 
			                                                        ELSE COUNT(1)
			                                                        END
		                                                        FROM PRINOVIO_RESULT
		                                                        WHERE Result_Id=
		                                                        (	
			                                                        select top 1 temp.Result_Id from prinovio_result as temp where 
			                                                        temp.Result_ExamId =PRINOVIO_ExaminationPaper.Examination_EpId
			                                                        AND temp.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
			                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
		                                                        ) 
	                                                        ))*100)
                                                        ) as '良好率', ");
            }
            else
            {
                // A goodScore of 1 or more is an absolute score. It is bound as @goodScore and
                // applied to every paper in the result, whatever that paper's total. The counting
                // and rate arithmetic are the same as in the percentage branch.
                strSql.Append(@"(
	                                                        SELECT COUNT(1) FROM PRINOVIO_RESULT
	                                                        WHERE Result_Id=
	                                                        (	
		                                                        select top 1 temp.Result_Id from prinovio_result as temp where 
		                                                        temp.Result_ExamId =PRINOVIO_ExaminationPaper.Examination_EpId
		                                                        AND TEMP.Result_SumScore>=@goodScore
		                                                        AND temp.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
		                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
	                                                        ) 
                                                        ) as '良好人数',
                                                        (
                                                        CONVERT(decimal(8,2),
	                                                        CONVERT(decimal(8,4),(
		                                                        SELECT COUNT(1) FROM PRINOVIO_RESULT
		                                                        WHERE Result_Id=
		                                                        (	
			                                                        select top 1 temp.Result_Id from prinovio_result as temp where 
			                                                        temp.Result_ExamId =PRINOVIO_ExaminationPaper.Examination_EpId
			                                                        AND TEMP.Result_SumScore>=@goodScore
			                                                        AND temp.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
			                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
		                                                        ) 
	                                                        ))
	                                                        /CONVERT(decimal(8,4),
	                                                        (	
		                                                        SELECT 	CASE COUNT(1) 
			                                                        WHEN 0 THEN 1 
			                                                        ELSE COUNT(1)
			                                                        END
		                                                        FROM PRINOVIO_RESULT
		                                                        WHERE Result_Id=
		                                                        (	
			                                                        select top 1 temp.Result_Id from prinovio_result as temp where 
			                                                        temp.Result_ExamId =PRINOVIO_ExaminationPaper.Examination_EpId
			                                                        AND temp.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
			                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
		                                                        ) 
	                                                        ))*100)
                                                        ) as '良好率', ");
                // The parameter is added only in this branch, because only this SQL text mentions
                // @goodScore.
                paramlist.Add(new SqlParam("@goodScore", goodScore));
            }
            //优秀分数线
            if (fineScore < 1)
            {
                // The default excellent bar is 80% of the paper total, for example 80 on a
                // 100-point paper. The block ends with a comma because more columns follow.
                strSql.Append(@"
                                                        (
	                                                        SELECT COUNT(1) FROM PRINOVIO_RESULT
	                                                        WHERE Result_Id=
	                                                        (	
		                                                        select top 1 temp.Result_Id from prinovio_result as temp where 
		                                                        temp.Result_ExamId =PRINOVIO_ExaminationPaper.Examination_EpId
		                                                        AND TEMP.Result_SumScore>=PRINOVIO_ExaminationPaper.Examination_SumScore*0.8
		                                                        AND temp.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
		                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
	                                                        ) 
                                                        ) as '优秀人数',
                                                        (
                                                        CONVERT(decimal(8,2),
	                                                        CONVERT(decimal(8,4),(
		                                                        SELECT COUNT(1) FROM PRINOVIO_RESULT
		                                                        WHERE Result_Id=
		                                                        (	
			                                                        select top 1 temp.Result_Id from prinovio_result as temp where 
			                                                        temp.Result_ExamId =PRINOVIO_ExaminationPaper.Examination_EpId
			                                                        AND TEMP.Result_SumScore>=PRINOVIO_ExaminationPaper.Examination_SumScore*0.8
			                                                        AND temp.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
			                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
		                                                        ) 
	                                                        ))
	                                                        /CONVERT(decimal(8,4),
	                                                        (	
		                                                        SELECT 	CASE COUNT(1) 
			                                                        WHEN 0 THEN 1 
			                                                        ELSE COUNT(1)
			                                                        END
		                                                        FROM PRINOVIO_RESULT
		                                                        WHERE Result_Id=
		                                                        (	
			                                                        select top 1 temp.Result_Id from prinovio_result as temp where 
			                                                        temp.Result_ExamId =PRINOVIO_ExaminationPaper.Examination_EpId
			                                                        AND temp.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
			                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
		                                                        ) 
	                                                        ))*100)
                                                        ) as '优秀率', ");
            }
            else
            {
                // A fineScore of 1 or more is used as an absolute bar for all papers through
                // @fineScore.
                strSql.Append(@"
                                                        (
	                                                        SELECT COUNT(1) FROM PRINOVIO_RESULT
	                                                        WHERE Result_Id=
	                                                        (	
		                                                        select top 1 temp.Result_Id from prinovio_result as temp where 
		                                                        temp.Result_ExamId =PRINOVIO_ExaminationPaper.Examination_EpId
		                                                        AND TEMP.Result_SumScore>=@fineScore
		                                                        AND temp.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
		                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
	                                                        ) 
                                                        ) as '优秀人数',
                                                        (
                                                        CONVERT(decimal(8,2),
	                                                        CONVERT(decimal(8,4),(
		                                                        SELECT COUNT(1) FROM PRINOVIO_RESULT
		                                                        WHERE Result_Id=
		                                                        (	
			                                                        select top 1 temp.Result_Id from prinovio_result as temp where 
			                                                        temp.Result_ExamId =PRINOVIO_ExaminationPaper.Examination_EpId
			                                                        AND TEMP.Result_SumScore>=@fineScore
			                                                        AND temp.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
			                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
		                                                        ) 
	                                                        ))
	                                                        /CONVERT(decimal(8,4),
	                                                        (	
		                                                        SELECT 	CASE COUNT(1) 
			                                                        WHEN 0 THEN 1 
			                                                        ELSE COUNT(1)
			                                                        END
		                                                        FROM PRINOVIO_RESULT
		                                                        WHERE Result_Id=
		                                                        (	
			                                                        select top 1 temp.Result_Id from prinovio_result as temp where 
			                                                        temp.Result_ExamId =PRINOVIO_ExaminationPaper.Examination_EpId
			                                                        AND temp.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
			                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
		                                                        ) 
	                                                        ))*100)
                                                        ) as '优秀率', ");
                // As with goodScore, the parameter exists only when its placeholder is in the
                // text.
                paramlist.Add(new SqlParam("@fineScore", fineScore));
            }
            //特优分数线
            if (bestScore < 1)
            {
                // The default top bar is 90% of the total, for example 90 of 100. Nothing checks
                // that the three bars rise in order; explicit values are each applied exactly as
                // given.
                strSql.Append(@"
                                                        (
	                                                        SELECT COUNT(1) FROM PRINOVIO_RESULT
	                                                        WHERE Result_Id=
	                                                        (	
		                                                        select top 1 temp.Result_Id from prinovio_result as temp where 
		                                                        temp.Result_ExamId =PRINOVIO_ExaminationPaper.Examination_EpId
		                                                        AND TEMP.Result_SumScore>=PRINOVIO_ExaminationPaper.Examination_SumScore*0.9
		                                                        AND temp.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
		                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
	                                                        ) 
                                                        ) as '特优人数',
                                                        (
                                                        CONVERT(decimal(8,2),
	                                                        CONVERT(decimal(8,4),(
		                                                        SELECT COUNT(1) FROM PRINOVIO_RESULT
		                                                        WHERE Result_Id=
		                                                        (	
			                                                        select top 1 temp.Result_Id from prinovio_result as temp where 
			                                                        temp.Result_ExamId =PRINOVIO_ExaminationPaper.Examination_EpId
			                                                        AND TEMP.Result_SumScore>=PRINOVIO_ExaminationPaper.Examination_SumScore*0.9
			                                                        AND temp.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
			                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
		                                                        ) 
	                                                        ))
	                                                        /CONVERT(decimal(8,4),
	                                                        (	
		                                                        SELECT 	CASE COUNT(1) 
			                                                        WHEN 0 THEN 1 
			                                                        ELSE COUNT(1)
			                                                        END
		                                                        FROM PRINOVIO_RESULT
		                                                        WHERE Result_Id=
		                                                        (	
			                                                        select top 1 temp.Result_Id from prinovio_result as temp where 
			                                                        temp.Result_ExamId =PRINOVIO_ExaminationPaper.Examination_EpId
			                                                        AND temp.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
			                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
		                                                        ) 
	                                                        ))*100)
                                                        ) as '特优率', ");
            }
            else
            {
                // A bestScore of 1 or more is an absolute bar bound as @bestScore, with the same
                // counting as the other tiers.
                strSql.Append(@"
                                                        (
	                                                        SELECT COUNT(1) FROM PRINOVIO_RESULT
	                                                        WHERE Result_Id=
	                                                        (	
		                                                        select top 1 temp.Result_Id from prinovio_result as temp where 
		                                                        temp.Result_ExamId =PRINOVIO_ExaminationPaper.Examination_EpId
		                                                        AND TEMP.Result_SumScore>=@bestScore
		                                                        AND temp.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
		                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
	                                                        ) 
                                                        ) as '特优人数',
                                                        (
                                                        CONVERT(decimal(8,2),
	                                                        CONVERT(decimal(8,4),(
		                                                        SELECT COUNT(1) FROM PRINOVIO_RESULT
		                                                        WHERE Result_Id=
		                                                        (	
			                                                        select top 1 temp.Result_Id from prinovio_result as temp where 
			                                                        temp.Result_ExamId =PRINOVIO_ExaminationPaper.Examination_EpId
			                                                        AND TEMP.Result_SumScore>=@bestScore
			                                                        AND temp.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
			                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
		                                                        ) 
	                                                        ))
	                                                        /CONVERT(decimal(8,4),
	                                                        (	
		                                                        SELECT 	CASE COUNT(1) 
			                                                        WHEN 0 THEN 1 
			                                                        ELSE COUNT(1)
			                                                        END
		                                                        FROM PRINOVIO_RESULT
		                                                        WHERE Result_Id=
		                                                        (	
			                                                        select top 1 temp.Result_Id from prinovio_result as temp where 
			                                                        temp.Result_ExamId =PRINOVIO_ExaminationPaper.Examination_EpId
			                                                        AND temp.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
			                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
		                                                        ) 
	                                                        ))*100)
                                                        ) as '特优率', ");
                // Added only when the absolute-bar SQL above is used.
                paramlist.Add(new SqlParam("@bestScore", bestScore));
            }
            // These last two columns have no trailing comma and close the select list. The FROM
            // joins each result to its paper, so a paper with no results produces no row.
            strSql.Append(@"
                            Examination_SumScore as '试卷总分',
                            Examination_CreateDate  as '创建时间'
                            FROM PRINOVIO_Result 
                            INNER JOIN PRINOVIO_ExaminationPaper ON Examination_EpId=Result_ExamId ");
            // The date filter applies only when both dates are given; a single date is ignored.
            // BETWEEN includes both ends and compares the paper's Examination_CreateDate, not the
            // result dates.
            if (startDate.HasValue && endDate.HasValue)
            {
                strSql.Append(" WHERE Examination_CreateDate BETWEEN @startDate AND @endDate  ");
                // The dates are bound as DateTime values rather than written into the text.
                paramlist.Add(new SqlParam("@startDate", startDate.Value));
                paramlist.Add(new SqlParam("@endDate", endDate.Value));
            }
            // sqlwhere is inserted raw between the FROM/WHERE part and GROUP BY. It must start
            // with WHERE when no dates were given, and with AND when they were. Grouping by the
            // paper columns gives one row per paper, and every outer paper column that the
            // subqueries read is in this list.
            strSql.Append(sqlwhere+" GROUP BY Examination_Name,Examination_EpId,Examination_PassScore,Examination_SumScore,Examination_CreateDate ORDER BY Examination_CreateDate DESC");


            // An empty list is passed as null rather than as an empty array.
            SqlParam[] prame = paramlist.Count==0?null:paramlist.ToArray();
            // The column names of the returned table are the quoted aliases, so callers read the
            // figures by those names.
            DataTable data = idb.GetDataTableBySQL(strSql, prame, "", "", 300);
            return data;
        }

        /// <summary>
        /// 成绩统计
        /// </summary>
        /// /// <param name="examKey">试卷key</param>
        /// <param name="goodScore">良好分数线</param>
        /// <param name="fineScore">优秀分数线</param>
        /// <param name="bestScore">特优分数线</param>
        /// <returns></returns>
        public DataTable GetStatisticsByExam(string examKey, int goodScore = -1, int fineScore = -1, int bestScore = -1)
        {
            // Builds one row per Base_Organization entry whose members have results for paper
            // examKey. Each row is labelled [key] with the Organization_ID and carries
            // Organization_Name. Totals, averages and '部门人数' use each member's best result for
            // this paper, chosen by TOP 1 ordered by score descending and joined through
            // Base_StaffOrganize. A user listed under two organizations counts in both. '及格人数'
            // counts members with any result at or above Examination_PassScore, and its rate
            // divides by '部门人数' with the 0→1 guard, so 2 of 5 gives 40.00.
            StringBuilder strSql = new StringBuilder(@" SELECT Organization_ID as [key],Organization_Name as '部门名称',
                                                        (
	                                                        SELECT SUM(Result_SumScore)/COUNT(1)
	                                                        FROM Base_StaffOrganize
	                                                        INNER JOIN PRINOVIO_Result ON PRINOVIO_Result.Result_ResultToMember=Base_StaffOrganize.User_ID
	                                                        WHERE Base_StaffOrganize.Organization_ID=Base_Organization.Organization_ID	 and
	                                                        Result_Id=
	                                                        (	
		                                                        select top 1 temp.Result_Id from prinovio_result as temp where temp.Result_ResultToMember=Base_StaffOrganize.User_ID
		                                                        AND  temp.Result_ExamId =@examkey
		                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
	                                                        ) 
                                                        ) as '平均分',
                                                        (
	
	                                                        SELECT SUM(Result_SumScore)			
	                                                        FROM Base_StaffOrganize
	                                                        INNER JOIN PRINOVIO_Result ON PRINOVIO_Result.Result_ResultToMember=Base_StaffOrganize.User_ID
	                                                        WHERE Base_StaffOrganize.Organization_ID=Base_Organization.Organization_ID	and
	                                                        Result_Id=
	                                                        (	
		                                                        select top 1 temp.Result_Id from prinovio_result as temp where temp.Result_ResultToMember=Base_StaffOrganize.User_ID
		                                                        AND  temp.Result_ExamId =@examkey
		                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
	                                                        )
                                                        ) as '总分',
                                                        (
	                                                        SELECT COUNT(1)
	                                                        FROM Base_StaffOrganize
	                                                        INNER JOIN PRINOVIO_Result ON PRINOVIO_Result.Result_ResultToMember=Base_StaffOrganize.User_ID
	                                                        WHERE Base_StaffOrganize.Organization_ID=Base_Organization.Organization_ID	and
	                                                        Result_Id=
	                                                        (	
		                                                        select top 1 temp.Result_Id from prinovio_result as temp where temp.Result_ResultToMember=Base_StaffOrganize.User_ID
		                                                         AND  temp.Result_ExamId =@examkey
		                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
	                                                        )
                                                        ) as '部门人数',
                                                        (
			                                                        SELECT COUNT(1) 
			                                                        FROM Base_StaffOrganize AS TEMP
			                                                        WHERE TEMP.[User_ID] IN(
			                                                        SELECT Result_ResultToMember FROM PRINOVIO_Result 
			                                                        INNER JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_Result.Result_ExamId=PRINOVIO_ExaminationPaper.Examination_EpId
			                                                        WHERE  Result_SumScore>=Examination_PassScore AND PRINOVIO_Result.Result_ResultToMember=TEMP.[User_ID] AND Examination_EpId=@examkey
			                                                        AND TEMP.Organization_ID=Base_Organization.Organization_ID
		                                                        )
                                                        ) as '及格人数',
                                                        CONVERT(decimal(8,2),(
		                                                        CONVERT(decimal(8,4),(
			                                                        SELECT	COUNT(1)
			                                                        FROM Base_StaffOrganize AS TEMP
			                                                        WHERE TEMP.[User_ID] IN(
			                                                        SELECT Result_ResultToMember FROM PRINOVIO_Result 
			                                                        INNER JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_Result.Result_ExamId=PRINOVIO_ExaminationPaper.Examination_EpId
			                                                        WHERE  Result_SumScore>=Examination_PassScore AND PRINOVIO_Result.Result_ResultToMember=TEMP.[User_ID] AND Examination_EpId=@examkey
			                                                        AND TEMP.Organization_ID=Base_Organization.Organization_ID
		                                                        )
		                                                        ))/
		                                                         CONVERT(decimal(8,4),(
			                                                        SELECT 	CASE COUNT(1) 
					                                                        WHEN 0 THEN 1 
					                                                        ELSE COUNT(1)
					                                                        END
			                                                        FROM Base_StaffOrganize
			                                                        INNER JOIN PRINOVIO_Result ON PRINOVIO_Result.Result_ResultToMember=Base_StaffOrganize.User_ID
			                                                        WHERE Base_StaffOrganize.Organization_ID=Base_Organization.Organization_ID	and
			                                                        Result_Id=
			                                                        (	
				                                                        select top 1 temp.Result_Id from prinovio_result as temp where temp.Result_ResultToMember=Base_StaffOrganize.User_ID
				                                                        AND  temp.Result_ExamId =@examkey
				                                                        ORDER BY TEMP.RESULT_SUMSCORE DESC
			                                                        )
		                                                        ))
                                                        )*100) as '及格率', ");

            // Unlike the other overload, this list always starts with a parameter.
            List<SqlParam> paramlist = new List<SqlParam>();
            // @examkey is always present, so the array handed to the helper is never empty.
            paramlist.Add(new SqlParam("@examkey", examKey));
            //良好分数线
            if (goodScore < 1)
            {
                // The default good bar is 70% of Examination_SumScore. The count asks whether a
                // member has any result for this paper reaching the bar, and the rate divides by
                // members with a best result, using the 0→1 guard. The block ends with a comma
                // because more columns follow.
                strSql.Append(@"(
			                        SELECT COUNT(1) 
			                        FROM Base_StaffOrganize AS TEMP
			                        WHERE TEMP.[User_ID] IN(
			                        SELECT Result_ResultToMember FROM PRINOVIO_Result 
			                        INNER JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_Result.Result_ExamId=PRINOVIO_ExaminationPaper.Examination_EpId
			                        WHERE  Result_SumScore>=Examination_SumScore*0.7 AND PRINOVIO_Result.Result_ResultToMember=TEMP.[User_ID] AND Examination_EpId=@examkey
			                        AND TEMP.Organization_ID=Base_Organization.Organization_ID
		                        )
                        ) as '良好人数',
                        CONVERT(decimal(8,2),(
		                        CONVERT(decimal(8,4),(
			                        SELECT	COUNT(1)
			                        FROM Base_StaffOrganize AS TEMP
			                        WHERE TEMP.[User_ID] IN(
			                        SELECT Result_ResultToMember FROM PRINOVIO_Result 
			                        INNER JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_Result.Result_ExamId=PRINOVIO_ExaminationPaper.Examination_EpId
			                        WHERE  Result_SumScore>=Examination_SumScore*0.7 AND PRINOVIO_Result.Result_ResultToMember=TEMP.[User_ID] AND Examination_EpId=@examkey
			                        AND TEMP.Organization_ID=Base_Organization.Organization_ID
		                        )
		                        ))/
		                            CONVERT(decimal(8,4),(
			                        SELECT 	CASE COUNT(1) 
					                        WHEN 0 THEN 1 
					                        ELSE COUNT(1)
					                        END
			                        FROM Base_StaffOrganize
			                        INNER JOIN PRINOVIO_Result ON PRINOVIO_Result.Result_ResultToMember=Base_StaffOrganize.User_ID
			                        WHERE Base_StaffOrganize.Organization_ID=Base_Organization.Organization_ID	and
			                        Result_Id=
			                        (	
				                        select top 1 temp.Result_Id from prinovio_result as temp where temp.Result_ResultToMember=Base_StaffOrganize.User_ID
				                        AND  temp.Result_ExamId =@examkey
				                        ORDER BY TEMP.RESULT_SUMSCORE DESC
			                        )
		                        ))
                        )*100) as '良好率', ");
            }
            else
            {
                // A goodScore of 1 or more replaces the 70% bar with the absolute @goodScore. The
                // counting is otherwise unchanged.
                strSql.Append(@"(
			                        SELECT COUNT(1) 
			                        FROM Base_StaffOrganize AS TEMP
			                        WHERE TEMP.[User_ID] IN(
			                        SELECT Result_ResultToMember FROM PRINOVIO_Result 
			                        INNER JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_Result.Result_ExamId=PRINOVIO_ExaminationPaper.Examination_EpId
			                        WHERE  Result_SumScore>=@goodScore AND PRINOVIO_Result.Result_ResultToMember=TEMP.[User_ID] AND Examination_EpId=@examkey
			                        AND TEMP.Organization_ID=Base_Organization.Organization_ID
		                        )
                        ) as '良好人数',
                        CONVERT(decimal(8,2),(
		                        CONVERT(decimal(8,4),(
			                        SELECT	COUNT(1)
			                        FROM Base_StaffOrganize AS TEMP
			                        WHERE TEMP.[User_ID] IN(
			                        SELECT Result_ResultToMember FROM PRINOVIO_Result 
			                        INNER JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_Result.Result_ExamId=PRINOVIO_ExaminationPaper.Examination_EpId
			                        WHERE  Result_SumScore>=@goodScore AND PRINOVIO_Result.Result_ResultToMember=TEMP.[User_ID] AND Examination_EpId=@examkey
			                        AND TEMP.Organization_ID=Base_Organization.Organization_ID
		                        )
		                        ))/
		                            CONVERT(decimal(8,4),(
			                        SELECT 	CASE COUNT(1) 
					                        WHEN 0 THEN 1 
					                        ELSE COUNT(1)
					                        END
			                        FROM Base_StaffOrganize
			                        INNER JOIN PRINOVIO_Result ON PRINOVIO_Result.Result_ResultToMember=Base_StaffOrganize.User_ID
			                        WHERE Base_StaffOrganize.Organization_ID=Base_Organization.Organization_ID	and
			                        Result_Id=
			                        (	
				                        select top 1 temp.Result_Id from prinovio_result as temp where temp.Result_ResultToMember=Base_StaffOrganize.User_ID
				                        AND  temp.Result_ExamId =@examkey
				                        ORDER BY TEMP.RESULT_SUMSCORE DESC
			                        )
		                        ))
                        )*100) as '良好率', ");

                // The parameter is added only when its placeholder was appended.
                paramlist.Add(new SqlParam("@goodScore", goodScore));

            }

            //优秀分数线
            if (fineScore < 1)
            {
                // The default excellent bar is 80% of the paper total, with the same any-result
                // test and guarded rate.
                strSql.Append(@" (
			                            SELECT COUNT(1) 
			                            FROM Base_StaffOrganize AS TEMP
			                            WHERE TEMP.[User_ID] IN(
			                            SELECT Result_ResultToMember FROM PRINOVIO_Result 
			                            INNER JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_Result.Result_ExamId=PRINOVIO_ExaminationPaper.Examination_EpId
			                            WHERE  Result_SumScore>=Examination_SumScore*0.8 AND PRINOVIO_Result.Result_ResultToMember=TEMP.[User_ID] AND Examination_EpId=@examkey
			                            AND TEMP.Organization_ID=Base_Organization.Organization_ID
		                            )
                            ) as '优秀人数',
                            CONVERT(decimal(8,2),(
		                            CONVERT(decimal(8,4),(
			                            SELECT	COUNT(1)
			                            FROM Base_StaffOrganize AS TEMP
			                            WHERE TEMP.[User_ID] IN(
			                            SELECT Result_ResultToMember FROM PRINOVIO_Result 
			                            INNER JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_Result.Result_ExamId=PRINOVIO_ExaminationPaper.Examination_EpId
			                            WHERE  Result_SumScore>=Examination_SumScore*0.8 AND PRINOVIO_Result.Result_ResultToMember=TEMP.[User_ID] AND Examination_EpId=@examkey
			                            AND TEMP.Organization_ID=Base_Organization.Organization_ID
		                            )
		                            ))/
		                                CONVERT(decimal(8,4),(
			                            SELECT 	CASE COUNT(1) 
					                            WHEN 0 THEN 1 
					                            ELSE COUNT(1)
					                            END
			                            FROM Base_StaffOrganize
			                            INNER JOIN PRINOVIO_Result ON PRINOVIO_Result.Result_ResultToMember=Base_StaffOrganize.User_ID
			                            WHERE Base_StaffOrganize.Organization_ID=Base_Organization.Organization_ID	and
			                            Result_Id=
			                            (	
				                            select top 1 temp.Result_Id from prinovio_result as temp where temp.Result_ResultToMember=Base_StaffOrganize.User_ID
				                            AND  temp.Result_ExamId =@examkey
				                            ORDER BY TEMP.RESULT_SUMSCORE DESC
			                            )
		                            ))
                            )*100) as '优秀率', ");
            }
            else
            {
                // A fineScore of 1 or more is used as an absolute bar through @fineScore.
                strSql.Append(@" (
			                            SELECT COUNT(1) 
			                            FROM Base_StaffOrganize AS TEMP
			                            WHERE TEMP.[User_ID] IN(
			                            SELECT Result_ResultToMember FROM PRINOVIO_Result 
			                            INNER JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_Result.Result_ExamId=PRINOVIO_ExaminationPaper.Examination_EpId
			                            WHERE  Result_SumScore>=@fineScore AND PRINOVIO_Result.Result_ResultToMember=TEMP.[User_ID] AND Examination_EpId=@examkey
			                            AND TEMP.Organization_ID=Base_Organization.Organization_ID
		                            )
                            ) as '优秀人数',
                            CONVERT(decimal(8,2),(
		                            CONVERT(decimal(8,4),(
			                            SELECT	COUNT(1)
			                            FROM Base_StaffOrganize AS TEMP
			                            WHERE TEMP.[User_ID] IN(
			                            SELECT Result_ResultToMember FROM PRINOVIO_Result 
			                            INNER JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_Result.Result_ExamId=PRINOVIO_ExaminationPaper.Examination_EpId
			                            WHERE  Result_SumScore>=@fineScore AND PRINOVIO_Result.Result_ResultToMember=TEMP.[User_ID] AND Examination_EpId=@examkey
			                            AND TEMP.Organization_ID=Base_Organization.Organization_ID
		                            )
		                            ))/
		                                CONVERT(decimal(8,4),(
			                            SELECT 	CASE COUNT(1) 
					                            WHEN 0 THEN 1 
					                            ELSE COUNT(1)
					                            END
			                            FROM Base_StaffOrganize
			                            INNER JOIN PRINOVIO_Result ON PRINOVIO_Result.Result_ResultToMember=Base_StaffOrganize.User_ID
			                            WHERE Base_StaffOrganize.Organization_ID=Base_Organization.Organization_ID	and
			                            Result_Id=
			                            (	
				                            select top 1 temp.Result_Id from prinovio_result as temp where temp.Result_ResultToMember=Base_StaffOrganize.User_ID
				                            AND  temp.Result_ExamId =@examkey
				                            ORDER BY TEMP.RESULT_SUMSCORE DESC
			                            )
		                            ))
                            )*100) as '优秀率', ");
                // Bound only for this branch.
                paramlist.Add(new SqlParam("@fineScore", fineScore));
            }

            //特优分数线

            if (bestScore < 1)
            {
                // The '特优' block is appended last and has no trailing comma, because the FROM
                // clause follows directly. Any column added after it needs a comma first. The
                // default bar is 90% of the total.
                strSql.Append(@"(
			                            SELECT COUNT(1) 
			                            FROM Base_StaffOrganize AS TEMP
			                            WHERE TEMP.[User_ID] IN(
			                            SELECT Result_ResultToMember FROM PRINOVIO_Result 
			                            INNER JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_Result.Result_ExamId=PRINOVIO_ExaminationPaper.Examination_EpId
			                            WHERE  Result_SumScore>=Examination_SumScore*0.9 AND PRINOVIO_Result.Result_ResultToMember=TEMP.[User_ID] AND Examination_EpId=@examkey
			                            AND TEMP.Organization_ID=Base_Organization.Organization_ID
		                            )
                            ) as '特优人数',
                            CONVERT(decimal(8,2),(
		                            CONVERT(decimal(8,4),(
			                            SELECT	COUNT(1)
			                            FROM Base_StaffOrganize AS TEMP
			                            WHERE TEMP.[User_ID] IN(
			                            SELECT Result_ResultToMember FROM PRINOVIO_Result 
			                            INNER JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_Result.Result_ExamId=PRINOVIO_ExaminationPaper.Examination_EpId
			                            WHERE  Result_SumScore>=Examination_SumScore*0.9 AND PRINOVIO_Result.Result_ResultToMember=TEMP.[User_ID] AND Examination_EpId=@examkey
			                            AND TEMP.Organization_ID=Base_Organization.Organization_ID
		                            )
		                            ))/
		                                CONVERT(decimal(8,4),(
			                            SELECT 	CASE COUNT(1) 
					                            WHEN 0 THEN 1 
					                            ELSE COUNT(1)
					                            END
			                            FROM Base_StaffOrganize
			                            INNER JOIN PRINOVIO_Result ON PRINOVIO_Result.Result_ResultToMember=Base_StaffOrganize.User_ID
			                            WHERE Base_StaffOrganize.Organization_ID=Base_Organization.Organization_ID	and
			                            Result_Id=
			                            (	
				                            select top 1 temp.Result_Id from prinovio_result as temp where temp.Result_ResultToMember=Base_StaffOrganize.User_ID
				                            AND  temp.Result_ExamId =@examkey
				                            ORDER BY TEMP.RESULT_SUMSCORE DESC
			                            )
		                            ))
                            )*100) as '特优率' ");
            }
            else
            {
                // A bestScore of 1 or more is used as an absolute bar; again there is no trailing
                // comma before FROM.
                strSql.Append(@"(
			                            SELECT COUNT(1) 
			                            FROM Base_StaffOrganize AS TEMP
			                            WHERE TEMP.[User_ID] IN(
			                            SELECT Result_ResultToMember FROM PRINOVIO_Result 
			                            INNER JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_Result.Result_ExamId=PRINOVIO_ExaminationPaper.Examination_EpId
			                            WHERE  Result_SumScore>=@bestScore AND PRINOVIO_Result.Result_ResultToMember=TEMP.[User_ID] AND Examination_EpId=@examkey
			                            AND TEMP.Organization_ID=Base_Organization.Organization_ID
		                            )
                            ) as '特优人数',
                            CONVERT(decimal(8,2),(
		                            CONVERT(decimal(8,4),(
			                            SELECT	COUNT(1)
			                            FROM Base_StaffOrganize AS TEMP
			                            WHERE TEMP.[User_ID] IN(
			                            SELECT Result_ResultToMember FROM PRINOVIO_Result 
			                            INNER JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_Result.Result_ExamId=PRINOVIO_ExaminationPaper.Examination_EpId
			                            WHERE  Result_SumScore>=@bestScore AND PRINOVIO_Result.Result_ResultToMember=TEMP.[User_ID] AND Examination_EpId=@examkey
			                            AND TEMP.Organization_ID=Base_Organization.Organization_ID
		                            )
		                            ))/
		                                CONVERT(decimal(8,4),(
			                            SELECT 	CASE COUNT(1) 
					                            WHEN 0 THEN 1 
					                            ELSE COUNT(1)
					                            END
			                            FROM Base_StaffOrganize
			                            INNER JOIN PRINOVIO_Result ON PRINOVIO_Result.Result_ResultToMember=Base_StaffOrganize.User_ID
			                            WHERE Base_StaffOrganize.Organization_ID=Base_Organization.Organization_ID	and
			                            Result_Id=
			                            (	
				                            select top 1 temp.Result_Id from prinovio_result as temp where temp.Result_ResultToMember=Base_StaffOrganize.User_ID
				                            AND  temp.Result_ExamId =@examkey
				                            ORDER BY TEMP.RESULT_SUMSCORE DESC
			                            )
		                            ))
                            )*100) as '特优率' ");

                // Bound only for this branch.
                paramlist.Add(new SqlParam("@bestScore", bestScore));
            }

            // The WHERE repeats the best-score SUM and keeps only organizations where it is not
            // NULL, that is, where at least one member has a result for this paper. Organizations
            // without results are left out rather than shown with zeros. Rows are ordered by
            // CreateDate ascending.
            strSql.Append(@"FROM Base_Organization
                                WHERE (
	
	                                SELECT SUM(Result_SumScore)			
	                                FROM Base_StaffOrganize
	                                INNER JOIN PRINOVIO_Result ON PRINOVIO_Result.Result_ResultToMember=Base_StaffOrganize.User_ID
	                                WHERE Base_StaffOrganize.Organization_ID=Base_Organization.Organization_ID	and
	                                Result_Id=
	                                (	
		                                select top 1 temp.Result_Id from prinovio_result as temp where temp.Result_ResultToMember=Base_StaffOrganize.User_ID
		                                AND  temp.Result_ExamId =@examkey
		                                ORDER BY TEMP.RESULT_SUMSCORE DESC
	                                )
                                ) IS NOT NULL
                                ORDER BY CreateDate ");



            // The parameter list here always holds at least @examkey, so ToArray is used directly.
            DataTable dt = idb.GetDataTableBySQL(strSql, paramlist.ToArray(), "", "", 300);
            return dt;
        }

        /// <summary>
        /// 检查试卷名称是否已经存在
        /// </summary>
        /// <param name="examName"></param>
        /// <returns></returns>
        public String CheckExamNameExists(string examName)
        {

            // Looks for a paper with exactly this name, whatever its DeleteMark. The id returned
            // is the value that GetObjectValue gives back.
            StringBuilder strSql = new StringBuilder(@"SELECT Examination_EpId FROM PRINOVIO_ExaminationPaper WHERE Examination_Name=@Examination_Name");
            // The name is bound, so quotes or other characters in it cannot change the query.
            SqlParam[] prame =
            {
                new SqlParam("@Examination_Name",examName)
            };
            object obj = idb.GetObjectValue(strSql, prame, "", "");
            // Concatenating with "" turns a null result into an empty string, so callers always
            // receive a string: a paper id when the name is already taken, and an empty string
            // otherwise.
            return obj+"";
        }
        /// <summary>
        /// 更新试卷状态
        /// </summary>
        public int UpdateExaminationState(string examId, int deleteMark)
        {
            // Changes only DeleteMark for one paper and leaves every other column alone. The value
            // decides which list queries see the paper: 1 for the DeleteMark=1 queries, 2 for
            // GetExamListByEdit.
            StringBuilder strSql = new StringBuilder();

            strSql.Append("UPDATE PRINOVIO_ExaminationPaper SET DeleteMark=@DeleteMark ");
            strSql.Append(" WHERE 1=1 ");
            // An id that matches no row changes nothing.
            strSql.Append(" AND Examination_EpId=@Examination_EpId");
            // The mark is stored exactly as given, since the method applies no range check.
            SqlParam[] parameters = {
					new SqlParam("@Examination_EpId", examId),
                    new SqlParam("@DeleteMark", deleteMark)
            };
            // Returns what idb.ExecuteBySql reports for the update.
            return idb.ExecuteBySql(strSql, parameters);
        }

        #region 组合状态栏
        /// <summary>
        /// 查询所有未保存的试卷
        /// </summary>
        /// <returns></returns>
        public IList GetExamListByEdit()
        {
            // Selects rows with DELETEMARK=2. SELECT * lets idb.GetDataListBySQL copy every column
            // it can match.
            StringBuilder strSql = new StringBuilder("SELECT * FROM PRINOVIO_ExaminationPaper WHERE DELETEMARK=2");
            // The typed list from the helper is returned through the non-generic IList signature.
            return idb.GetDataListBySQL<PRINOVIO_ExaminationPaper>(strSql, "", "", 300);
        }
        #endregion

        #region 
        /// <summary>
        /// 查看用户的试卷列表
        /// </summary>
        /// <returns></returns>
        public System.Data.DataTable GetAccoutByExam(string userid, int PageIndex, int PageSize, ref int count)
        {
            // Finds papers whose id appears as Product_ID in Finance_OrderInfo lines that have
            // Append_ProductID<>''. Those lines must belong to orders with Order_Complete=1 that
            // are linked to the member through Finance_Account.Account_OrderID. No DeleteMark
            // filter is applied to the papers.
            StringBuilder strSql = new StringBuilder("select  Examination_EpId,Examination_Count,Examination_PassScore,Examination_Name,Examination_SumScore,Examination_UseCount,Examination_QuestionCount,Examination_TypeName from PRINOVIO_ExaminationPaper where  Examination_EpId in (select Product_ID from Finance_OrderInfo where Order_ID in(select Order_ID from Finance_Order where Order_ID in (select Account_OrderID from Finance_Account where member_ID=@userid)  and  Order_Complete=1 ) and Append_ProductID<>'')");
            // The member id is bound once and used in the innermost subquery.
            SqlParam[] parameters = {
					new SqlParam("@userid", userid)        };
            // Sorting by Examination_Name ascending, PageIndex and PageSize are handed to
            // idb.GetPageList. count is passed by ref so the helper can set it.
            return idb.GetPageList(strSql.ToString(), parameters, "Examination_Name", "asc", PageIndex, PageSize, ref count, "", "", 300);
        }
        #endregion


        /// <summary>
        /// 最新发布排序
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        public System.Data.DataTable GetExamOrderByDate(int size)
        {
            // Returns the newest papers by creation date, whatever their DeleteMark.
            StringBuilder strSql = new StringBuilder();
            // size is an int joined into the text, giving for example "select top 5 ...". A size
            // of 0 yields no rows.
            strSql.Append("select top " + size + "  Examination_EpId,Examination_Name from PRINOVIO_ExaminationPaper order by  Examination_CreateDate desc");
            // Only the id and name columns are returned.
            return idb.GetDataTableBySQL(strSql, "", "", 300);
        }
        /// <summary>
        /// 考试计划查询
        /// </summary>
        /// <param name="sqlwhere">获取项的where条件</param> 
        /// <returns></returns>
        public IList GetAll(string sqlwhere, int PageSize, int PageIndex, string orderfile, string ordertype, ref int count)
        {
            // Paged list of papers with deletemark=1, narrowed by a caller-built condition.
            StringBuilder strSql = new StringBuilder();
            // sqlwhere follows deletemark=1 directly, so it must be empty or start with AND.
            strSql.Append("select * from PRINOVIO_ExaminationPaper where deletemark=1 " + sqlwhere);
            // The helper receives null parameters, the caller's sort column and direction, and
            // sets count by ref.
            return idb.GetPageList<PRINOVIO_ExaminationPaper>(strSql.ToString(), null, orderfile, ordertype, PageIndex, PageSize, ref count, "", "", 300);
        }
        /// <summary>
        /// 获取所有的考试列表
        /// </summary>
        /// <param name="sqlwhere"></param>
        /// <returns></returns>
        public List<PRINOVIO_ExaminationPaper> GetAll(string sqlwhere)
        {
            // Same filter as the paged overload, but returns every matching row at once.
            StringBuilder strSql = new StringBuilder();
            // Same rule for sqlwhere: it must be empty or start with AND.
            strSql.Append("select * from PRINOVIO_ExaminationPaper where deletemark=1 " + sqlwhere);
            // SELECT * lets the helper copy every column it can into the models.
            return idb.GetDataListBySQL<PRINOVIO_ExaminationPaper>(strSql, "", "", 300);
        }

        /// <summary>
        /// 查看考试计划表
        /// </summary>
        /// <param name="ExamPlan_Id"></param>
        /// <returns></returns>
        public List<PRINOVIO_ExaminationPaper> GetExamPlan(string ExamPlan_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // Lists the active papers of one plan. A paper belongs to the plan when CHARINDEX
            // finds its Examination_EpId inside ExamPlan_ExamId. The LEFT JOIN behaves like an
            // inner join because the WHERE requires eper.deletemark=1, so a plan with no matching
            // paper returns no rows.
            strSql.Append(@"select eper.* from PRINOVIO_ExamPlan as eplan left join PRINOVIO_ExaminationPaper as eper  on CHARINDEX(Examination_EpId,ExamPlan_ExamId)>0 where eper.deletemark=1"
                          + "and ExamPlan_Id =@ExamPlan_Id");
            // Only the plan id is bound; the rest of the query is fixed text.
            SqlParam[] parameters = {
					new SqlParam("@ExamPlan_Id", ExamPlan_Id)        };

            // Only paper columns (eper.*) are selected, so the helper builds paper models and no
            // plan data.
            return idb.GetDataListBySQL<PRINOVIO_ExaminationPaper>(strSql, parameters, "", "", 300);
        }
        /// <summary>
        /// 判断一个试卷里边包含哪些试卷
        /// </summary>
        /// <param name="queids"></param>
        /// <returns></returns>
        public System.Data.DataTable GetExamPaperAllByQid(string queids)
        {
            // Finds the distinct active papers that use any of the given questions.
            StringBuilder strSql = new StringBuilder();
            // queids is pasted inside IN(...) as raw text, so it must already be a comma-separated
            // list of SQL literals. GROUP BY collapses the detail rows so each paper appears once.
            // The WHERE conditions on ExamDetail and Questions make both LEFT JOINs behave as
            // inner joins.
            strSql.Append(@"select PRINOVIO_ExaminationPaper.Examination_EpId,PRINOVIO_ExaminationPaper.Examination_Name from PRINOVIO_ExaminationPaper "
                            + "left join PRINOVIO_ExamDetail on PRINOVIO_ExaminationPaper.Examination_EpId=PRINOVIO_ExamDetail.examdetail_examinationid "
                            + "left join PRINOVIO_Questions on PRINOVIO_Questions.questions_id=PRINOVIO_ExamDetail.ExamDetail_QuestionsId "
                            + "where PRINOVIO_ExaminationPaper.deletemark=1 and PRINOVIO_ExamDetail.deletemark=1 and PRINOVIO_Questions.questions_id in (" + queids + ") group by PRINOVIO_ExaminationPaper.Examination_EpId,PRINOVIO_ExaminationPaper.Examination_Name ");
            // Returns a table with the paper id and name per matching paper.
            return idb.GetDataTableBySQL(strSql, "", "", 300);
        }
        /// <summary>
        ///通过userid查找用户组名称
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public System.Data.DataTable GetUGN(string userid)
        {
            // Names of every user group the user is linked to through Base_UserInfoUserGroup.
            StringBuilder strSql = new StringBuilder();
            // The filter on Base_UserInfoUserGroup.User_ID keeps only groups with a link row for
            // this user. A user in no group gives an empty table.
            strSql.Append(@"select UserGroup_Name from Base_UserGroup left join Base_UserInfoUserGroup on Base_UserGroup.usergroup_id=Base_UserInfoUserGroup.usergroup_id where Base_UserInfoUserGroup.User_ID=@userid ");
            SqlParam[] parameters = {
					new SqlParam("@userid", userid)        };
            // The user id is bound rather than spliced into the text.
            return idb.GetDataTableBySQL(strSql, parameters, "", "", 300);

        }


        /// <summary>
        /// 修改试卷评语
        /// </summary>
        /// <returns></returns>
        public int UpdateIsShowResult(string epid, int isShow , string content)
        {
            // Stores the result-display flag and its text for one paper.
            StringBuilder strSql = new StringBuilder();
            // Sets only Examination_IsResult and Examination_ShowContent, the two columns GetByKey
            // reads back. Update never writes them.
            strSql.Append("update PRINOVIO_ExaminationPaper set Examination_IsResult = @Examination_IsResult, Examination_ShowContent = @Examination_ShowContent where Examination_EpId = @Examination_EpId");
            // isShow and content are stored as given; an epid that matches no row changes nothing.
            SqlParam[] parameters = {
					new SqlParam("@Examination_IsResult", isShow),
                    new SqlParam("@Examination_ShowContent", content),
                    new SqlParam("@Examination_EpId", epid)
            };
            // Returns what idb.ExecuteBySql reports for the update.
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 获取试题历史
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public System.Data.DataTable GetMyHistoryExamList(string userid)
        {
            // Lists a user's results together with the paper names.
            StringBuilder strSql = new StringBuilder();
            // Keeps the user's results with Result_State=0, newest Result_CreateDate first. The
            // LEFT JOIN keeps a result whose paper row is gone, with Examination_Name returned as
            // NULL.
            strSql.Append("select r.Result_ExamId,r.Result_Id,r.Result_IsThrough,r.Result_AnswerTime,r.Result_SumScore,e.Examination_Name from PRINOVIO_Result r left join PRINOVIO_ExaminationPaper e on r.Result_ExamId = e.Examination_EpId where r.Result_State=0 and r.Result_ResultToMember=@userid order by Result_CreateDate desc");
            // The same user id fills the single @userid placeholder.
            SqlParam[] parameters = {
					new SqlParam("@userid", userid)        };
            // The two strings built from userid, and the value 300, are extra helper arguments, so
            // each user passes distinct values there.
            return idb.GetDataTableBySQL(strSql, parameters, "GetMyHistoryExamList" + userid, "GetMyHistoryExamList" + userid, 300);
        }
        
        
    }
}
