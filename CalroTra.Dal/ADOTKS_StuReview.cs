/*
 * Reads student review rows from the PRINOVIO_StuReview table and maps each row into a
 * PRINOVIO_StuReview object, or returns a raw DataSet for SQL the caller builds. Both methods run
 * their queries through the one helper instance held in idb.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RM.DataBase;
using CalroTra.Models;
using System.Data;

namespace CalroTra.Dal
{
    /// <summary>
    /// 类名：ADOTKS_StuReview.cs
    /// 描述：AD操作类
    /// 时间：2013/6/27 14:55:15
    /// </summary>
    public class ADOTKS_StuReview
    {
        /// <summary>
        /// Shared by both methods, so every query of this class goes through this one helper.
        /// </summary>
        IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");

        /// <summary>
        /// 返回一个实体类
        /// </summary>
        public List<PRINOVIO_StuReview> GetByWhere(string sqlwhere)
        {
            StringBuilder sql = new StringBuilder();
            List<PRINOVIO_StuReview> query = new List<PRINOVIO_StuReview>();
            // Only rows with deletemark=1 are read, and sqlwhere is appended verbatim after that
            // filter, so a caller passes a clause such as "AND Teacher_ID='x'", or an empty string
            // to get all such rows.
            sql.Append(@"select StuReview_ID,Teacher_ID,LiveTelecast_ID,Student_id,CreateDate,score,Review,DeleteMark from PRINOVIO_StuReview WHERE deletemark=1 " + sqlwhere);
            DataTable dt = idb.GetDataTableBySQL(sql, "", "", 300);
            // A null table or a table with no rows yields an empty list, never null.
            if (dt != null && dt.Rows.Count > 0)
            {
                PRINOVIO_StuReview model;
                foreach (DataRow dr in dt.Rows)
                {
                    model = new PRINOVIO_StuReview();
                    // Each column is copied only when it is not DBNull, so a null column leaves
                    // that property at its default value.
                    if (dr["StuReview_ID"] != DBNull.Value) model.StuReview_ID = Convert.ToString(dr["StuReview_ID"]);
                    if (dr["Teacher_ID"] != DBNull.Value) model.Teacher_ID = Convert.ToString(dr["Teacher_ID"]);
                    if (dr["LiveTelecast_ID"] != DBNull.Value) model.LiveTelecast_ID = dr["LiveTelecast_ID"].ToString();
                    if (dr["Student_id"] != DBNull.Value) model.StuReview_ID = Convert.ToString(dr["Student_id"]);
                    if (dr["CreateDate"] != DBNull.Value) model.CreateDate = Convert.ToDateTime(dr["CreateDate"]);
                    if (dr["score"] != DBNull.Value) model.Score = Convert.ToInt32(dr["score"]);
                    if (dr["Review"] != DBNull.Value) model.Review = Convert.ToString(dr["Review"]);
                    if (dr["DeleteMark"] != DBNull.Value) model.DeleteMark = Convert.ToInt32(dr["DeleteMark"]);
                    query.Add(model);
                }

            }
            return query;
        }

        /// <summary>
        /// Runs the caller's full SQL unchanged, without the deletemark filter that GetByWhere
        /// applies.
        /// </summary>
        public DataSet GetAllBySql(StringBuilder sql)
        {
            return idb.GetDataSetBySQL(sql);
        }
    }
}
