/*
 * Stores and queries credit (积分) records in the PRINOVIO_Credit table. It also ranks users and
 * organizations by total credit by joining Base_UserInfo, Base_StaffOrganize and
 * Base_Organization. Each method builds its SQL in a StringBuilder, binds values as SqlParam where
 * it uses them, and hands the text to the shared IDbHelper. Writes go through ExecuteBySql; reads
 * go through GetDataListBySQL, GetPageList, GetDataTableBySQL or GetObjectValue. GetUserCredit
 * also reads the credit period bounds through ADOTKS_Param. Methods keep no state between calls
 * apart from the helper, so they can be called in any order.
 */
using RM.Common.DotNetCode;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using CalroTra.Models;
using RM.DataBase;
using RM.DataBase.DataBase.SqlServer;


namespace CalroTra.Dal
{
    ///积分管理
    public class ADOTKS_Credit
    {
        /// <summary>
        /// Single helper shared by every method of the instance; each call builds a fresh
        /// statement, so nothing else is carried from one call to the next.
        /// </summary>
        private IDbHelper idb = new SqlServerHelper("");
        /// 添加积分
        public int Add(PRINOVIO_Credit prinoVio_Credit)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_Credit (Credit_ID,Credit_date,User_ID,User_Name,Credit,CreditExplain,OperUserID,OperUserName) VALUES (@Credit_ID,@Credit_date,@User_ID,@User_Name,@Credit,@CreditExplain,@OperUserID,@OperUserName)");
            SqlParam[] sqlParameters ={
					new SqlParam("@Credit_ID", prinoVio_Credit.Credit_ID) ,
					new SqlParam("@Credit_date", prinoVio_Credit.Credit_date) ,
					new SqlParam("@User_ID", prinoVio_Credit.User_ID) ,
					new SqlParam("@User_Name", prinoVio_Credit.User_Name) ,
					new SqlParam("@Credit", prinoVio_Credit.Credit) ,
					new SqlParam("@CreditExplain", prinoVio_Credit.CreditExplain) ,
					new SqlParam("@OperUserID", prinoVio_Credit.OperUserID) ,
					new SqlParam("@OperUserName", prinoVio_Credit.OperUserName)};
            return idb.ExecuteBySql(strSql, sqlParameters);
        }

        /// 添加积分
        public int Add(PRINOVIO_Credit prinoVio_Credit,string CSID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_Credit (Credit_ID,Credit_date,User_ID,User_Name,Credit,CreditExplain,OperUserID,OperUserName,CSID) VALUES (@Credit_ID,@Credit_date,@User_ID,@User_Name,@Credit,@CreditExplain,@OperUserID,@OperUserName,@CSID)");
            SqlParam[] sqlParameters ={
					new SqlParam("@Credit_ID", prinoVio_Credit.Credit_ID) ,
					new SqlParam("@Credit_date", prinoVio_Credit.Credit_date) ,
					new SqlParam("@User_ID", prinoVio_Credit.User_ID) ,
					new SqlParam("@User_Name", prinoVio_Credit.User_Name) ,
					new SqlParam("@Credit", prinoVio_Credit.Credit) ,
					new SqlParam("@CreditExplain", prinoVio_Credit.CreditExplain) ,
					new SqlParam("@OperUserID", prinoVio_Credit.OperUserID) ,
					new SqlParam("@OperUserName", prinoVio_Credit.OperUserName),
                    new SqlParam("@CSID", CSID)
                    };
            return idb.ExecuteBySql(strSql, sqlParameters);
        }

        /// 更新积分
        public int Update(PRINOVIO_Credit prinoVio_Credit)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("UPDATE PRINOVIO_Credit SET Credit_ID=@Credit_ID,Credit_date=@Credit_date,User_ID=@User_ID,User_Name=@User_Name,Credit=@Credit,CreditExplain=@CreditExplain,OperUserID=@OperUserID,OperUserName=@OperUserName WHERE 1=1 AND Credit_ID=@Credit_ID ");
            SqlParam[] sqlParameters ={
					new SqlParam("@Credit_ID", prinoVio_Credit.Credit_ID) ,
					new SqlParam("@Credit_date", prinoVio_Credit.Credit_date) ,
					new SqlParam("@User_ID", prinoVio_Credit.User_ID) ,
					new SqlParam("@User_Name", prinoVio_Credit.User_Name) ,
					new SqlParam("@Credit", prinoVio_Credit.Credit) ,
					new SqlParam("@CreditExplain", prinoVio_Credit.CreditExplain) ,
					new SqlParam("@OperUserID", prinoVio_Credit.OperUserID) ,
					new SqlParam("@OperUserName", prinoVio_Credit.OperUserName)};
            return idb.ExecuteBySql(strSql, sqlParameters);
        }

        /// 更新积分
        public int Update2(PRINOVIO_Credit prinoVio_Credit)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("UPDATE PRINOVIO_Credit SET Credit_ID=@Credit_ID,Credit_date=@Credit_date,User_ID=@User_ID,User_Name=@User_Name,Credit=@Credit,CreditExplain=@CreditExplain,OperUserID=@OperUserID,OperUserName=@OperUserName WHERE 1=1 and Credit_ID=@Credit_ID ");
            SqlParam[] sqlParameters ={
					new SqlParam("@Credit_ID", prinoVio_Credit.Credit_ID) ,
					new SqlParam("@Credit_date", prinoVio_Credit.Credit_date) ,
					new SqlParam("@User_ID", prinoVio_Credit.User_ID) ,
					new SqlParam("@User_Name", prinoVio_Credit.User_Name) ,
					new SqlParam("@Credit", prinoVio_Credit.Credit) ,
					new SqlParam("@CreditExplain", prinoVio_Credit.CreditExplain) ,
					new SqlParam("@OperUserID", prinoVio_Credit.OperUserID) ,
					new SqlParam("@OperUserName", prinoVio_Credit.OperUserName) ,
                    new SqlParam("@CSID",prinoVio_Credit.CSID) };
            return idb.ExecuteBySql(strSql, sqlParameters);
        }

        /// 删除积分
        public int Delete(string credit_ID)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("DELETE PRINOVIO_Credit WHERE 1=1  AND Credit_ID=@Credit_ID ");
            SqlParam[] sqlParameters ={
					new SqlParam("@Credit_ID",credit_ID) };
            return idb.ExecuteBySql(strSql, sqlParameters);
        }

        /// 获取单个对象
        public PRINOVIO_Credit GetByKey(string credit_ID)
        {
            System.Text.StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  Credit_ID,Credit_date,User_ID,User_Name,Credit,CreditExplain,OperUserID,OperUserName FROM PRINOVIO_Credit WHERE DeleteMark=1  AND Credit_ID=@Credit_ID ");
            SqlParam[] sqlParameters ={
					new SqlParam("@Credit_ID",credit_ID) };
            IList list = idb.GetDataListBySQL<PRINOVIO_Credit>(strSql, sqlParameters, "", "", 300);
            if (list.Count > 0)
            {
                return (PRINOVIO_Credit)list[0];
            }
            return null;
        }

        /// 获取列表
        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  Credit_ID,Credit_date,User_ID,User_Name,Credit,CreditExplain,OperUserID,OperUserName FROM PRINOVIO_Credit WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_Credit>(strSql, "", "", 300);
        }
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="whereStr">条件语句</param>
        /// <param name="pageIndex">索引页</param>
        /// <param name="pageSize">页面大小</param>
        /// <param name="orderkey">排序键</param>
        /// <param name="Sort">排序方式</param>
        /// <param name="count">ref数量</param>
        /// <returns></returns>
        public IList GetAll(string whereStr, int pageIndex, int pageSize, string orderkey, string Sort, ref int count)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  Credit_ID,Credit_date,User_ID,User_Name,Credit,CreditExplain,OperUserID,OperUserName FROM PRINOVIO_Credit WHERE DeleteMark=1 ");
            strSql.Append(whereStr);
            return idb.GetPageList<PRINOVIO_Credit>(strSql.ToString(), null, orderkey, Sort, pageIndex, pageSize, ref count, "", "", 300);
        }

        #region 积分排行查询
        /// <summary>
        /// 当前员工积分
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetUserCredit(string key)
        {
            ADOTKS_Param id = new ADOTKS_Param();
            // The stored parameter values are expected to be bare dates. The start gets 00:00:00
            // and the end 23:59:59 appended so the period covers both whole days. A value
            // Convert.ToDateTime cannot parse throws FormatException.
            DateTime Stime = Convert.ToDateTime(id.GetByKey("Credit_Startdate").ParamValue + " 00:00:00");
            DateTime Etime = Convert.ToDateTime(id.GetByKey("Credit_Enddate").ParamValue + " 23:59:59");
            DateTime Ntime = DateTime.Now;
            string theDate="";
            // A request made at exactly the start instant takes this first branch. The strict <
            // and > comparisons in all three filters leave out credits stamped exactly at a bound.
            if (Ntime <= Stime)
            {
                theDate = " AND CREDIT_DATE < '" + Stime.ToString("yyyy-MM-dd HH:mm:ss") + "' ";
            }
            else if (Ntime >= Stime && Ntime <= Etime)
            {
                theDate = " AND CREDIT_DATE > '" + Stime.ToString("yyyy-MM-dd HH:mm:ss") + "' AND CREDIT_DATE < '" + Etime.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            }
            else
            {
                theDate = " AND CREDIT_DATE > '" + Etime.ToString("yyyy-MM-dd HH:mm:ss") + "' ";
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT isnull(SUM(Credit),0) FROM PRINOVIO_Credit WHERE User_ID=@User_ID "+theDate);
            SqlParam[] sqlParameters ={
					new SqlParam("@User_ID",key) };
            return idb.GetObjectValue(strSql, sqlParameters, "ADOTKS_CreditGetUserCredit", key).ToString();
        }

        /// <summary>
        /// Top-N users by total credit. size goes through Convert.ToInt32, which throws on
        /// non-numeric text and keeps the TOP count numeric. The left join keeps users with no
        /// credit rows, and ISNULL shows them as 0. The organization name comes from one
        /// Base_StaffOrganize row picked by TOP 1 without ORDER BY, so a user in several
        /// organizations may show any one of them, or '' when they have none.
        /// </summary>
        public DataTable GetCredidByUserTop(string size)
        {
            StringBuilder strSql = new StringBuilder("select TOP "+Convert.ToInt32(size)+" ISNULL(Credit,0) as  Credit,User_Name,ISNULL((select Organization_Name from Base_Organization where Organization_ID =(select top 1 cc.Organization_ID from Base_StaffOrganize as cc where User_ID=aa.User_ID )),'')as Organization_Name from Base_UserInfo aa left join (select user_id,sum(Credit) as Credit  from PRINOVIO_Credit group by user_id) bb on aa.user_id =bb.user_id WHERE AA.DeleteMark=1  ORDER by Credit DESC");
            return idb.GetDataTableBySQL(strSql, "", "", 300);
        }
        /// <summary>
        /// Same ranking limited to members of orgid. Single quotes in orgid are doubled and null
        /// becomes empty, so the value stays inside the quoted literals it is placed in. Every row
        /// shows the name of that organization, or '' when no organization with that ID has
        /// DeleteMark=1.
        /// </summary>
        public DataTable GetCredidByUserTop(string size, string orgid)
        {
            string safeOrgid = (orgid ?? "").Replace("'", "''");
            StringBuilder strSql = new StringBuilder("select TOP " + Convert.ToInt32(size) + " ISNULL(Credit,0) as  Credit,User_Name,ISNULL((select Organization_Name from Base_Organization where DeleteMark=1 and Organization_ID ='"+safeOrgid+"'),'')as Organization_Name from Base_UserInfo aa left join (select user_id,sum(Credit) as Credit  from PRINOVIO_Credit group by user_id) bb on aa.user_id =bb.user_id WHERE AA.DeleteMark=1 and aa.User_ID in(select user_id from Base_StaffOrganize where Organization_ID ='" + safeOrgid + "')  ORDER by Credit DESC");
            return idb.GetDataTableBySQL(strSql, "", "", 300);
        }


        /// <summary>
        /// Ranks organizations by the summed credit of their staff. Each user's total is computed
        /// first and then added to every organization the user belongs to, so a user in two
        /// organizations counts toward both. The IS NOT NULL filter drops staff with no credit.
        /// Organizations whose staff have no credit still appear with 0 through the outer left
        /// join.
        /// </summary>
        public DataTable GetCredidByOrgTop(string size)
        {
            StringBuilder strSql = new StringBuilder("Select top " + Convert.ToInt32(size) + " Organization_Name,ISNULL(Credit,0) as Credit from Base_Organization dd left join ( SELECT Organization_ID,SUM(Credit) as Credit FROM ( SELECT aa.Organization_ID,bb.User_ID,bb.Credit FROM Base_StaffOrganize aa LEFT JOIN (SELECT User_ID,SUM(Credit) as Credit from PRINOVIO_Credit group by User_ID) as bb on aa.User_ID=bb.User_ID where bb.User_ID is not null) as cc group BY Organization_ID ) as ee on dd.Organization_ID=ee.Organization_ID where dd.DeleteMark=1 Order by Credit desc");
            return idb.GetDataTableBySQL(strSql, "", "", 300);
        }

        #endregion

        /// <summary>
        /// Pages one user's DeleteMark=1 credit rows, newest credit_date first. Each row also
        /// carries a SUM column holding the user's total over all those rows, not just the current
        /// page, so the same total can be read from any row.
        /// </summary>
        public DataTable GetCreditByPage(string userid, int Size, int PageIndex, ref int count)
        {
            SqlParam[] sqlParameters ={
                                        new SqlParam("@User_ID", userid)
                                    };
            string strsql = "select  Credit_id ,(select sum(credit) from PRINOVIO_Credit where deletemark=1 and User_ID=@User_ID) as [SUM],credit_date,credit,CreditExplain from PRINOVIO_Credit where deletemark=1 and User_ID=@User_ID";
            return idb.GetPageList(strsql, sqlParameters, "credit_date", "desc", PageIndex, Size, ref count, "", "", 300);
        }


        /// <summary>
        /// Top-N users by total credit, computed with a correlated subquery per user. Unlike
        /// GetCredidByUserTop, it filters neither users nor credits by DeleteMark.
        /// </summary>
        public DataTable GetCreateByUserId(string size)
        {
            StringBuilder str = new StringBuilder("select top " + Convert.ToInt32(size) + " User_Name,isnull((select sum(Credit) from PRINOVIO_Credit as cc where  cc.User_Id=aa.user_id),0) as credit from Base_UserInfo as aa order by credit desc");
            return idb.GetDataTableBySQL(str, "", "", 300);
        }

        /// <summary>
        /// start and end are concatenated using DateTime's default ToString, so the literal's
        /// format follows the server's current culture. BETWEEN includes both bounds, and users
        /// with no credit in the window get 0.
        /// </summary>
        public DataTable GetCreateByUserIdandTime(string size, DateTime start, DateTime end)
        {
            StringBuilder str = new StringBuilder("select top " + Convert.ToInt32(size) + " User_Name,isnull((select sum(Credit) from PRINOVIO_Credit as cc where  cc.User_Id=aa.user_id and credit_date between '" + start + "' and '" + end + "'),0) as credit from Base_UserInfo as aa order by credit desc");
            return idb.GetDataTableBySQL(str, "", "", 300);
        }

        /// <summary>
        /// Paged form of the same per-user total over all users, sorted by credit descending; count
        /// receives the figure GetPageList writes back.
        /// </summary>
        public DataTable GetCreateByUserId(int size, int PageIndex,ref int count)
        {
            StringBuilder str = new StringBuilder("select  User_id,User_Name,isnull((select sum(Credit) from PRINOVIO_Credit as cc where  cc.User_Id=aa.user_id),0) as credit from Base_UserInfo as aa ");
            return idb.GetPageList(str.ToString(), null, "credit", "desc", PageIndex, size, ref count, "", "", 300);
        }


        /// <summary>
        /// Counts a user's rows whose CreditExplain contains csid anywhere, since the parameter is
        /// wrapped in % on both sides. So csid 12 also matches an explanation containing 123, and %
        /// or _ inside csid act as wildcards. The CSID column itself is not consulted.
        /// </summary>
        public int GetAllByUser(string userid, string csid)
        {
            StringBuilder str = new StringBuilder("select count(*) from PRINOVIO_Credit where CreditExplain like '%' + @CSID + '%' and user_id=@User_ID");
            SqlParam[] sqlParameters ={
					new SqlParam("@CSID", csid),
					new SqlParam("@User_ID", userid) };
            return Convert.ToInt32(idb.GetObjectValue(str, sqlParameters, "ADOTKS_CreditGetAllByUser", userid + csid));
        }

        /// <summary>
        /// Totals a user's credit over rows whose CSID is one of the courseware IDs listed for the
        /// plan in PRINOVIO_TrainingPlanCS. Rows with a NULL CSID never match, and isnull yields 0
        /// when nothing matches.
        /// </summary>
        public double GetByUserPlanCredit(string userid, string Plan)
        {
            StringBuilder str = new StringBuilder("select isnull(sum(credit),0) from PRINOVIO_Credit where User_ID =@User_ID and CSID in(select  Courseware_CsID from PRINOVIO_TrainingPlanCS where PlanID=@PlanID)");
            SqlParam[] sqlParameters ={
					new SqlParam("@User_ID", userid),
					new SqlParam("@PlanID", Plan) };
            return Convert.ToDouble(idb.GetObjectValue(str, sqlParameters, "", ""));
        }

        /// <summary>
        /// Returns one row found by the same substring match as GetAllByUser, or null. With several
        /// matches the first returned row is taken, and without ORDER BY which row that is isn't
        /// fixed.
        /// </summary>
        public PRINOVIO_Credit GetCsByKey(string userid, string csid)
        {
            StringBuilder str = new StringBuilder("select * from PRINOVIO_Credit where CreditExplain like '%' + @CSID + '%' and user_id=@User_ID");
            SqlParam[] sqlParameters ={
					new SqlParam("@CSID", csid),
					new SqlParam("@User_ID", userid) };
            IList list= idb.GetDataListBySQL<PRINOVIO_Credit>(str, sqlParameters, "", "", 300);
            if (list.Count > 0)
            {
                return (PRINOVIO_Credit)list[0];
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Same plan total as GetByUserPlanCredit, returned as int. If the sum comes back
        /// fractional, Convert.ToInt32 rounds to the nearest integer with halves going to even, so
        /// 2.5 becomes 2 and 3.5 becomes 4.
        /// </summary>
        public int GetCreditByPlan(string userid,string planid)
        {
            StringBuilder str = new StringBuilder("select isnull(sum(Credit),0) from PRINOVIO_Credit where  User_ID =@User_ID and CSID in(select Courseware_CsID from PRINOVIO_TrainingPlanCS where PlanID=@PlanID )");
            SqlParam[] sqlParameters ={
					new SqlParam("@User_ID", userid),
					new SqlParam("@PlanID", planid) };
            return Convert.ToInt32(idb.GetObjectValue(str, sqlParameters, "", ""));
        }

        /// <summary>
        /// sqlwhere is appended after deletemark=1, so it needs a leading connector such as " and
        /// ..."; select * returns every column, CSID included.
        /// </summary>
        public IList GetAll(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder("select * from PRINOVIO_Credit where deletemark=1 " + sqlwhere);
            return idb.GetDataListBySQL<PRINOVIO_Credit>(strSql, "", "", 300);
        }
        /// <summary>
        /// Same ranking query as GetCredidByUserTop(size) with User_ID added to each row; the
        /// helper call also receives a fixed name and the size text as extra arguments.
        /// </summary>
        public DataTable paiming(string size)
        {
            StringBuilder strSql = new StringBuilder("select TOP " + Convert.ToInt32(size) + " ISNULL(Credit,0) as  Credit,User_Name,ISNULL((select Organization_Name from Base_Organization where Organization_ID =(select top 1 cc.Organization_ID from Base_StaffOrganize as cc where User_ID=aa.User_ID )),'')as Organization_Name,aa.User_ID from Base_UserInfo aa left join (select user_id,sum(Credit) as Credit  from PRINOVIO_Credit group by user_id) bb on aa.user_id =bb.user_id WHERE AA.DeleteMark=1  ORDER by Credit DESC");
            return idb.GetDataTableBySQL(strSql, "ADOTKS_Creditpaiming", size, 300);
        }

        /// <summary>
        /// Ranks members of any organization in a list of organization keys. SqlParam.InList
        /// returns the placeholder text for the IN list and passes back, through parameters, the
        /// values bound to those placeholders, which are sent with the query. A user in several
        /// listed organizations appears once, because membership is tested with IN rather than a
        /// join.
        /// </summary>
        public DataTable GetCredidByOrgidTop(string size, string orgid)
        {
            //部门主键串 ('部门1','部门2') 逐个作参数
            SqlParam[] parameters;
            StringBuilder strSql = new StringBuilder("select TOP " + Convert.ToInt32(size) + " ISNULL(Credit,0) as  Credit,User_Name from Base_UserInfo aa left join (select user_id,sum(Credit) as Credit  from PRINOVIO_Credit group by user_id) bb on aa.user_id =bb.user_id WHERE AA.DeleteMark=1 and aa.User_ID in(select user_id from Base_StaffOrganize where Organization_ID in (" + SqlParam.InList(orgid, "@orgid", out parameters) + "))  ORDER by Credit DESC");
            return idb.GetDataTableBySQL(strSql, parameters);
        }
    }
}
