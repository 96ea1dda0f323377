/*
 * Stores per-user, per-courseware study records in PRINOVIO_Schedule, such as time spent, progress
 * and the last study date. Add and Update bind every column, with the last date typed as DateTime,
 * and run through one helper per instance. Most reads keep only rows whose DeleteMark is 1 and map
 * them to PRINOVIO_Schedule. GetByUserID_CSID finds the record for a user and courseware pair.
 * GetUserNewPace returns a user's most recent records, and one sums the user's Schedule_Time into
 * a string.
 */
namespace CalroTra.Dal
{
    #region using
    using System;
    using System.Web;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.Data;
    using GARMEREL.Busines;
    using RM.Common.DotNetCode;
    using RM.DataBase;
    using CalroTra.Models;
    using System.Data.SqlClient;
    using RM.DataBase.DataBase.SqlServer;

    #endregion

    public class ADOTKS_Schedule
    {
        /// <summary>
        /// Every query of this instance goes through this single helper.
        /// </summary>
        IDbHelper idb = new SqlServerHelper("");

        #region Add
        /// <summary>
        /// Schedule_LastDate is bound with an explicit DbType.DateTime, while the other values are
        /// bound without a type. DeleteMark is not among the inserted columns.
        /// </summary>
        public int Add(PRINOVIO_Schedule prinoVio_Schedule)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_Schedule (Schedule_ID,USER_ID,USER_Name,Courseware_CsID,Courseware_CsName,Schedule_Time,Schedule_Fen,Schedule_Exam,Schedule_Process,Schedule_LastDate) VALUES (@Schedule_ID,@USER_ID,@USER_Name,@Courseware_CsID,@Courseware_CsName,@Schedule_Time,@Schedule_Fen,@Schedule_Exam,@Schedule_Process,@Schedule_LastDate)");
            SqlParam[] parameters = new SqlParam[]
            {
				new SqlParam("@Schedule_ID", prinoVio_Schedule.Schedule_ID),
				new SqlParam("@USER_ID", prinoVio_Schedule.USER_ID),
				new SqlParam("@USER_Name", prinoVio_Schedule.USER_Name),
				new SqlParam("@Courseware_CsID", prinoVio_Schedule.Courseware_CsID),
				new SqlParam("@Courseware_CsName", prinoVio_Schedule.Courseware_CsName),
				new SqlParam("@Schedule_Time", prinoVio_Schedule.Schedule_Time),
				new SqlParam("@Schedule_Fen", prinoVio_Schedule.Schedule_Fen),
				new SqlParam("@Schedule_Exam", prinoVio_Schedule.Schedule_Exam),
				new SqlParam("@Schedule_Process", prinoVio_Schedule.Schedule_Process),
				new SqlParam("@Schedule_LastDate",DbType.DateTime, prinoVio_Schedule.Schedule_LastDate)
			};
            return idb.ExecuteBySql(strSql, parameters);
        }
        #endregion

        #region Update
        /// <summary>
        /// Matches on Schedule_ID and overwrites the user, courseware, time, score, exam, progress
        /// and last-date columns from the object. DeleteMark is left unchanged.
        /// </summary>
        public int Update(PRINOVIO_Schedule prinoVio_Schedule)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE PRINOVIO_Schedule SET USER_ID=@USER_ID,USER_Name=@USER_Name,Courseware_CsID=@Courseware_CsID,Courseware_CsName=@Courseware_CsName,Schedule_Time=@Schedule_Time,Schedule_Fen=@Schedule_Fen,Schedule_Exam=@Schedule_Exam,Schedule_Process=@Schedule_Process,Schedule_LastDate=@Schedule_LastDate WHERE Schedule_ID=@Schedule_ID ");
            SqlParam[] parameters = new SqlParam[]
            {
				new SqlParam("@Schedule_ID", prinoVio_Schedule.Schedule_ID),
				new SqlParam("@USER_ID", prinoVio_Schedule.USER_ID),
				new SqlParam("@USER_Name", prinoVio_Schedule.USER_Name),
				new SqlParam("@Courseware_CsID", prinoVio_Schedule.Courseware_CsID),
				new SqlParam("@Courseware_CsName", prinoVio_Schedule.Courseware_CsName),
				new SqlParam("@Schedule_Time", prinoVio_Schedule.Schedule_Time),
				new SqlParam("@Schedule_Fen", prinoVio_Schedule.Schedule_Fen),
				new SqlParam("@Schedule_Exam", prinoVio_Schedule.Schedule_Exam),
				new SqlParam("@Schedule_Process", prinoVio_Schedule.Schedule_Process),
				new SqlParam("@Schedule_LastDate", DbType.DateTime,prinoVio_Schedule.Schedule_LastDate)
			};
            return idb.ExecuteBySql(strSql, parameters);
        }
        #endregion

        #region Delete
        /// <summary>
        /// Removes the record outright. Only Schedule_ID selects the row, because 1=1 does not
        /// filter anything.
        /// </summary>
        public int Delete(string schedule_ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("DELETE PRINOVIO_Schedule WHERE 1=1  AND Schedule_ID=@Schedule_ID ");
            SqlParam[] parameters = new SqlParam[]
            {
				new SqlParam("@Schedule_ID",schedule_ID)
			};
            return idb.ExecuteBySql(strSql, parameters);
        }
        #endregion

        #region GetByKey

        /// <summary>
        /// The select list leaves out Schedule_LastDate and DeleteMark, so objects from this method
        /// and from GetAll carry no values read for those two columns. GetSchedule and
        /// GetUserNewPace select * instead. The method returns null when nothing matches.
        /// </summary>
        public PRINOVIO_Schedule GetByKey(string schedule_ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  Schedule_ID,USER_ID,USER_Name,Courseware_CsID,Courseware_CsName,Schedule_Time,Schedule_Fen,Schedule_Exam,Schedule_Process FROM PRINOVIO_Schedule WHERE DeleteMark=1  AND Schedule_ID=@Schedule_ID ");
            SqlParam[] parameters = new SqlParam[]
            {
				new SqlParam("@Schedule_ID",schedule_ID)
			};
            IList list = idb.GetDataListBySQL<PRINOVIO_Schedule>(strSql, parameters);
            if (list.Count > 0)
            {
                return (PRINOVIO_Schedule)list[0];
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region Getlist
        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  Schedule_ID,USER_ID,USER_Name,Courseware_CsID,Courseware_CsName,Schedule_Time,Schedule_Fen,Schedule_Exam,Schedule_Process FROM PRINOVIO_Schedule WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_Schedule>(strSql);
        }
        #endregion

        /// <summary>
        /// Returns the first live record for this user and courseware, or null when there is none.
        /// Callers can use it to decide between Add and Update.
        /// </summary>
        public PRINOVIO_Schedule GetByUserID_CSID(string userid, string csid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  Schedule_ID,USER_ID,USER_Name,Courseware_CsID,Courseware_CsName,Schedule_Time,Schedule_Fen,Schedule_Exam,Schedule_Process FROM PRINOVIO_Schedule WHERE DeleteMark=1  AND USER_ID=@USER_ID AND Courseware_CsID=@Courseware_CsID ");
            SqlParam[] parameters = new SqlParam[]
            {
				new SqlParam("@USER_ID",userid),new SqlParam("@Courseware_CsID",csid)
			};
            IList list = idb.GetDataListBySQL<PRINOVIO_Schedule>(strSql, parameters);
            if (list.Count > 0)
            {
                return (PRINOVIO_Schedule)list[0];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 获取用户学习记录
        /// </summary>
        public List<PRINOVIO_Schedule> GetSchedule(string sqlwhere)
        {
            // sqlwhere is appended verbatim after "DeleteMark=1 ", so it must be empty or start
            // with "AND" or "ORDER BY". Values in it are inline, because no parameters are passed.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from PRINOVIO_Schedule where DeleteMark=1 " + sqlwhere);
            return idb.GetDataListBySQL<PRINOVIO_Schedule>(strSql);
        }
        /// <summary>
        /// 获取最近的学习进度
        /// </summary>
        public IList GetUserNewPace(int size,string userid)
        {
            StringBuilder strSql = new StringBuilder();
            // size is an int, so only a number can enter the TOP clause. For example, size 5 gives
            // "select top 5 *", which returns the five records with the latest Schedule_LastDate
            // first. This query does not filter on DeleteMark.
            strSql.Append("select top " + size + " * from PRINOVIO_Schedule where USER_ID=@USER_ID order by Schedule_LastDate desc ");
            SqlParam[] parameters = new SqlParam[]
            {
				new SqlParam("@USER_ID", userid)
			};
            return idb.GetDataListBySQL<PRINOVIO_Schedule>(strSql, parameters);
        }
        /// <summary>
        /// 获取用户的在线时长
        /// </summary>
        public string one(string user_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // Sums Schedule_Time over the user's live records. In SQL Server, SUM gives NULL when
            // no row matches.
            strSql.Append("SELECT  sum(Schedule_Time) FROM PRINOVIO_Schedule WHERE DeleteMark=1  AND User_ID=@User_ID ");
            SqlParam[] parameters = new SqlParam[]
            {
				new SqlParam("@User_ID", user_ID)
			};
            // The two extra arguments are passed to the helper along with the SQL. ToString is
            // called directly on the result, so the helper has to return an object and not null.
            string onetime = idb.GetObjectValue(strSql, parameters, "ADOTKS_Scheduleone", user_ID).ToString();
            // An empty result text, which is what DBNull.Value gives from ToString, is reported as
            // "0". Any other result is returned as the sum's own text.
            if (onetime == "")
            {
                onetime = "0";
            }
            return onetime;
        }
    }
}
