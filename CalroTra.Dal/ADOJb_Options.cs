/*
 * Handles data access for jb_Options, where one row holds sixteen option columns (option1 to
 * option16) for the feature named by feat_id. Add, Update, Delete and the two lookups map rows to
 * the Jb_Options model through one IDbHelper per instance. The read methods keep only rows with
 * DeleteMark=1. Two further queries return a DataTable instead: GetAll(cid) joins jb_Features to
 * their options for one currency_id, and GetAllByWhere joins jb_info to jb_Questions and appends a
 * SQL fragment supplied by the caller.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using RM.Common.DotNetCode;
using CalroTra.Models;

namespace CalroTra.Dal
{
    /// <summary> 
    ///ADOJb_Options数据访问类
    /// </summary>
    public class ADOJb_Options
    {
        /// <summary>
        /// Helper created once per instance by DataBaseType.NewIDbHelper(); every query below goes
        /// through it.
        /// </summary>
        private RM.DataBase.IDbHelper idb = DataBaseType.NewIDbHelper();

        /// <summary>
        /// Inserts a row with all nineteen columns. option_ID is the key supplied by the caller,
        /// and DeleteMark must be 1 for the row to be visible to GetByKey, GetAll and GetByFeatKey.
        /// </summary>
        public int Add(CalroTra.Models.Jb_Options jb_Options)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO jb_Options (");
            strSql.Append("option_ID,feat_id,option1,option2,option3,option4,option5,option6,option7,option8,option9,option10,option11,option12,option13,option14,option15,option16,DeleteMark");
            strSql.Append(") VALUES (");
            strSql.Append("@option_ID,@feat_id,@option1,@option2,@option3,@option4,@option5,@option6,@option7,@option8,@option9,@option10,@option11,@option12,@option13,@option14,@option15,@option16,@DeleteMark");
            strSql.Append(")");
            SqlParam[] parameters = {
					new SqlParam("@option_ID",  jb_Options.Option_ID),
					new SqlParam("@feat_id",  jb_Options.Feat_id),
					new SqlParam("@option1",  jb_Options.Option1),
					new SqlParam("@option2",  jb_Options.Option2),
					new SqlParam("@option3",  jb_Options.Option3),
					new SqlParam("@option4",  jb_Options.Option4),
					new SqlParam("@option5",  jb_Options.Option5),
					new SqlParam("@option6",  jb_Options.Option6),
					new SqlParam("@option7",  jb_Options.Option7),
					new SqlParam("@option8",  jb_Options.Option8),
					new SqlParam("@option9",  jb_Options.Option9),
					new SqlParam("@option10",  jb_Options.Option10),
					new SqlParam("@option11",  jb_Options.Option11),
					new SqlParam("@option12",  jb_Options.Option12),
                    new SqlParam("@option13",  jb_Options.Option13),
					new SqlParam("@option14",  jb_Options.Option14),
					new SqlParam("@option15",  jb_Options.Option15),
					new SqlParam("@option16",  jb_Options.Option16),
					new SqlParam("@DeleteMark",  jb_Options.DeleteMark)};

            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// Rewrites feat_id, all sixteen options and DeleteMark of the row matched by option_ID.
        /// Unlike the insert, option_ID is only matched here and never set. Every listed column is
        /// written as it stands on the model, so options the caller did not fill in replace the
        /// stored values too.
        /// </summary>
        public int Update(CalroTra.Models.Jb_Options jb_Options)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE jb_Options SET ");
            strSql.Append("feat_id=@feat_id,");
            strSql.Append("option1=@option1,");
            strSql.Append("option2=@option2,");
            strSql.Append("option3=@option3,");
            strSql.Append("option4=@option4,");
            strSql.Append("option5=@option5,");
            strSql.Append("option6=@option6,");
            strSql.Append("option7=@option7,");
            strSql.Append("option8=@option8,");
            strSql.Append("option9=@option9,");
            strSql.Append("option10=@option10,");
            strSql.Append("option11=@option11,");
            strSql.Append("option12=@option12,");
            strSql.Append("option13=@option13,");
            strSql.Append("option14=@option14,");
            strSql.Append("option15=@option15,");
            strSql.Append("option16=@option16,");
            strSql.Append("DeleteMark=@DeleteMark");
            strSql.Append(" WHERE option_ID=@option_ID ");
            SqlParam[] parameters = {
					new SqlParam("@option_ID",  jb_Options.Option_ID),
					new SqlParam("@feat_id",  jb_Options.Feat_id),
					new SqlParam("@option1",  jb_Options.Option1),
					new SqlParam("@option2",  jb_Options.Option2),
					new SqlParam("@option3",  jb_Options.Option3),
					new SqlParam("@option4",  jb_Options.Option4),
					new SqlParam("@option5",  jb_Options.Option5),
					new SqlParam("@option6",  jb_Options.Option6),
					new SqlParam("@option7",  jb_Options.Option7),
					new SqlParam("@option8",  jb_Options.Option8),
					new SqlParam("@option9",  jb_Options.Option9),
					new SqlParam("@option10",  jb_Options.Option10),
					new SqlParam("@option11",  jb_Options.Option11),
					new SqlParam("@option12",  jb_Options.Option12),
					new SqlParam("@option13",  jb_Options.Option13),
					new SqlParam("@option14",  jb_Options.Option14),
					new SqlParam("@option15",  jb_Options.Option15),
					new SqlParam("@option16",  jb_Options.Option16),
					new SqlParam("@DeleteMark",  jb_Options.DeleteMark)};

            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// Physically deletes the row by option_ID whatever its DeleteMark; the 1=1 term is always
        /// true, so only the key comparison filters.
        /// </summary>
        public int Delete(string option_ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("DELETE jb_Options ");
            strSql.Append(" WHERE 1=1 ");
            strSql.Append(" AND option_ID=@option_ID");
            SqlParam[] parameters = {
					new SqlParam("@option_ID", option_ID)			};

            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// Uses SELECT *, so the mapping to Jb_Options depends on the table's columns at run time
        /// rather than on a fixed list. Returns the first match, or null when no row with that key
        /// has DeleteMark=1.
        /// </summary>
        public Jb_Options GetByKey(string option_ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM jb_Options ");
            strSql.Append(" WHERE DeleteMark=1 ");
            strSql.Append(" AND option_ID=@option_ID ");
            SqlParam[] parameters = {
					new SqlParam("@option_ID", option_ID)			};

            IList lst = idb.GetDataListBySQL<Jb_Options>(strSql, parameters);
            if (lst.Count > 0) { return lst[0] as Jb_Options; }
            return null;
        }

        /// <summary>
        /// 获各所有数据
        /// </summary>
        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT 	option_ID,	feat_id,	option1,	option2,	option3,	option4,	option5,	option6,	option7,	option8,	option9,	option10,	option11,	option12,	option13,	option14,	option15,	option16, DeleteMark FROM jb_Options ");
            strSql.Append(" WHERE DeleteMark=1");
            return idb.GetDataListBySQL<Jb_Options>(strSql);
        }

        /// <summary>
        /// 根据特征ID查找选项内容
        /// </summary>
        public Jb_Options GetByFeatKey(string FeatKey)
        {
            // Returns only the first row for the feature. If several option rows share a feat_id,
            // the lack of an ORDER BY leaves it to the database which one comes first. Null means
            // no row with that feat_id and DeleteMark=1.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT 	option_ID,	feat_id,	option1,	option2,	option3,	option4,	option5,	option6,	option7,	option8,	option9,	option10,	option11,	option12,	option13,	option14,	option15,	option16, DeleteMark FROM jb_Options ");
            strSql.Append(" WHERE DeleteMark=1 ");
            strSql.Append(" AND feat_id=@feat_id ");
            SqlParam[] parameters = {
					new SqlParam("@feat_id", FeatKey)			};

            IList lst = idb.GetDataListBySQL<Jb_Options>(strSql, parameters);
            if (lst.Count > 0) { return lst[0] as Jb_Options; }
            return null;
        }

        /// <summary>
        /// 根据类别ID查找特征及其选项
        /// </summary>
        /// <param name="cid">类别ID</param>
        public DataTable GetAll(string cid)
        {
            // Builds one DataTable row for each feature and option pair of the given currency id,
            // ordered by FeatSort ascending. Both deletemark conditions sit in the WHERE clause,
            // so a feature is returned only when it has an option row with deletemark=1.
            // currency_id and FeatSort are not qualified by table, so each name must exist in only
            // one of the two joined tables for the query to run.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" Select jb_Features.feat_id,jb_Features.feat_Name,jb_Options.option_ID,jb_Options.option1,jb_Options.option2,jb_Options.option3,jb_Options.option4,jb_Options.option5,jb_Options.option6,jb_Options.option7,jb_Options.option8,jb_Options.option9,jb_Options.option10,jb_Options.option11,jb_Options.option12,jb_Options.option13,jb_Options.option14,jb_Options.option15,jb_Options.option16,jb_Options.Questions_QtId From jb_Features left join jb_Options on jb_Features.feat_id=jb_Options.feat_id where jb_Features.deletemark=1 and jb_Options.deletemark=1 and currency_id=@currency_id order by FeatSort asc ");

            // cid is bound as @currency_id rather than written into the SQL text.
            SqlParam[] parameters = {
					new SqlParam("@currency_id",  cid)
                                    };

            DataTable dt = idb.GetDataTableBySQL(strSql, parameters);
            return dt;
        }

        /// <summary>
        /// 根据附加条件获得记录
        /// </summary>
        /// <param name="sqlwhere">附加的SQL条件</param>
        public DataTable GetAllByWhere(string sqlwhere)
        {
            // sqlwhere is appended verbatim after the fixed conditions, so it must begin with a
            // connector such as AND, or with ORDER BY. An empty string returns every joined row
            // whose two deletemark values are both 1. Each result row pairs jb_info's id, number
            // and currency_id with option_ID and questions_answer.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" Select jb_info.info_id,jb_info.info_Num,jb_info.currency_id,option_ID,questions_answer From jb_info left join jb_Questions on jb_info.info_id=jb_Questions.info_id where jb_info.deletemark=1 and jb_Questions.deletemark=1  " + sqlwhere);

            DataTable dt = idb.GetDataTableBySQL(strSql);
            return dt;
        }
    }
}
