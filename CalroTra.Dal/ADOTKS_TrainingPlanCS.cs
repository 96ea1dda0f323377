/*
 * Manages PRINOVIO_TrainingPlanCS rows, each linking a training plan (PlanID) to a courseware item
 * (Courseware_CsID) with credit, type and period values. Besides single-row writes, it can delete
 * all courseware of a plan or one courseware from a plan. It can also list rows by a raw filter,
 * count a plan's rows, and find the linked row a user may reach for a courseware. That check goes
 * from the user to their groups, organizations and roles, then to the plans assigned to any of
 * them. It keeps only active plans inside their date range.
 */
using System;
using System.Text;
using RM.Common.DotNetCode;
using System.Collections;
using CalroTra.Models;
using RM.DataBase.DataBase.SqlServer;
using RM.DataBase;
namespace CalroTra.Dal
{
    public class ADOTKS_TrainingPlanCS
    {

        private IDbHelper idb = new SqlServerHelper("");
		

		///<summary>
		///增加一条数据
		///</summary>
        public int Add(CalroTra.Models.PRINOVIO_TrainingPlanCS prinoVio_TrainingPlanCS)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_TrainingPlanCS (PCSID,PlanID,Courseware_CsID,Courseware_CsName,PCScredit,PCStype,PCSperiod,PCLearning) VALUES (@PCSID,@PlanID,@Courseware_CsID,@Courseware_CsName,@PCScredit,@PCStype,@PCSperiod,@PCLearning)");
			SqlParam[] param = new SqlParam[]{
				new SqlParam("@PCSID",prinoVio_TrainingPlanCS.PCSID),
				new SqlParam("@PlanID",prinoVio_TrainingPlanCS.PlanID),
				new SqlParam("@Courseware_CsID",prinoVio_TrainingPlanCS.Courseware_CsID),
				new SqlParam("@Courseware_CsName",prinoVio_TrainingPlanCS.Courseware_CsName),
				new SqlParam("@PCScredit",prinoVio_TrainingPlanCS.PCScredit),
				new SqlParam("@PCStype",prinoVio_TrainingPlanCS.PCStype),
				new SqlParam("@PCSperiod",prinoVio_TrainingPlanCS.PCSperiod),
				new SqlParam("@PCLearning",prinoVio_TrainingPlanCS.PCLearning)};
			return idb.ExecuteBySql(strSql, param);
		}
		///<summary>
		///修改一条数据
		///</summary>
		public int Update(CalroTra.Models.PRINOVIO_TrainingPlanCS prinoVio_TrainingPlanCS)
		{
			StringBuilder strSql=new StringBuilder();
			// PCLearning, which Add writes, is not in the SET list, so updates leave its stored
			// value as it was.
			strSql.Append("UPDATE PRINOVIO_TrainingPlanCS SET PCSID=@PCSID,PlanID=@PlanID,Courseware_CsID=@Courseware_CsID,Courseware_CsName=@Courseware_CsName,PCScredit=@PCScredit,PCStype=@PCStype,PCSperiod=@PCSperiod WHERE PCSID=@PCSID ");
			SqlParam[] param = new SqlParam[]{
				new SqlParam("@PCSID",prinoVio_TrainingPlanCS.PCSID),
				new SqlParam("@PlanID",prinoVio_TrainingPlanCS.PlanID),
				new SqlParam("@Courseware_CsID",prinoVio_TrainingPlanCS.Courseware_CsID),
				new SqlParam("@Courseware_CsName",prinoVio_TrainingPlanCS.Courseware_CsName),
				new SqlParam("@PCScredit",prinoVio_TrainingPlanCS.PCScredit),
				new SqlParam("@PCStype",prinoVio_TrainingPlanCS.PCStype),
				new SqlParam("@PCSperiod",prinoVio_TrainingPlanCS.PCSperiod)};
			return idb.ExecuteBySql(strSql, param);
		}
		///<summary>
		///删除一条数据
		///</summary>
		public int Delete(string pCSID)
		{
			StringBuilder strSql=new StringBuilder();
			// Although the parameter is named pCSID, the match is on PlanID, so every courseware
			// row of that plan is removed. The overload below narrows the delete to one
			// Courseware_CsID.
			strSql.Append("DELETE PRINOVIO_TrainingPlanCS WHERE 1=1 "+ 
" AND PlanID=@PCSID");
			SqlParam[] param = new SqlParam[]{
				new SqlParam("@PCSID",pCSID)};
			return idb.ExecuteBySql(strSql, param);
		}
        public int Delete(string pCSID,string csid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("DELETE PRINOVIO_TrainingPlanCS WHERE 1=1 " +
" AND PlanID=@PCSID and Courseware_CsID=@csid");
            SqlParam[] param = new SqlParam[]{
				new SqlParam("@PCSID",pCSID),
                new SqlParam("@csid",csid)};
            return idb.ExecuteBySql(strSql, param);
        }
		///<summary>
		///得到一个对象实体
		///</summary>
        public CalroTra.Models.PRINOVIO_TrainingPlanCS GetByKey(string csid, string userid, string openzu)
		{
			StringBuilder strSql=new StringBuilder();
            // The candidate IDs are the union of the user's user-group IDs, organization IDs and
            // role IDs, plus the openzu value and the user ID itself. A plan qualifies when
            // PRINOVIO_TrainingPlanUser assigns it to any of those IDs, it has DeleteMark=1, and
            // getdate() lies between PlanStarData and PlanEndData. A null bound counts as open, so
            // a plan with no start and an end of tomorrow qualifies.
            strSql.Append(@"SELECT * FROM dbo.PRINOVIO_TrainingPlanCS where  Courseware_CsID=@csid AND PlanID IN (
	SELECT PlanID FROM dbo.PRINOVIO_TrainingPlanUser WHERE PUserClassID IN (
			            SELECT USERGROUP_ID AS ID FROM Base_UserInfoUserGroup where User_ID =@userid --查询用户组ID
			            UNION
			            SELECT Organization_ID AS ID FROM dbo.Base_StaffOrganize where User_ID =@userid  --查询组织架构ID
			            UNION
			            SELECT Roles_ID as ID FROM dbo.Base_UserRole where User_ID =@userid  --查询用户角色ID
			            UNION
			            SELECT @openzu AS ID
                        UNION
			            SELECT @userid AS ID
		            ) AND PlanID IN (
			            SELECT PlanID FROM PRINOVIO_TrainingPlan WHERE DeleteMark =1 AND (PlanStarData IS NULL OR getdate() >= PlanStarData) AND (PlanEndData IS NULL OR getdate() <= PlanEndData )--限制在某时间段内学习
		            )
) ");
			SqlParam[] param = new SqlParam[]{
                new SqlParam("@csid",csid), new SqlParam("@userid",userid), new SqlParam("@openzu",openzu)
				};
            // Unlike most reads here, a fixed name and csid+userid are passed as the last two
            // arguments instead of empty strings. openzu is not part of that pair.
            IList list = idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_TrainingPlanCS>(strSql, param, "PRINOVIO_TrainingPlanCSGetByKey", csid + userid);
			// Several qualifying plans can link the same courseware, but only the first row is
			// returned, or null if none.
			if (list.Count >0)
			{
				return (CalroTra.Models.PRINOVIO_TrainingPlanCS)list[0];
			}
			else
			{
				return null;
			}
		}
        public System.Collections.Generic.List<CalroTra.Models.PRINOVIO_TrainingPlanCS> GetAll(string strwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // strwhere follows 'WHERE 1=1 ' verbatim, so it must be empty or start with AND. It is
            // also passed as the last argument alongside a fixed name.
            strSql.Append("SELECT  * FROM PRINOVIO_TrainingPlanCS WHERE 1=1 " + strwhere);
            return idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_TrainingPlanCS>(strSql, "ADOTKS_TrainingPlanCSGetAll", strwhere);
        }

        /// <summary>
        /// 获取培训计划的备课数量
        /// </summary>
        public int GetPlanCScount(string planid)
        {
            StringBuilder strSql = new StringBuilder();
            // Counts every row for the plan with no DeleteMark filter. count(*) yields 0 for a
            // plan without courseware, and Convert.ToInt32 turns the scalar into that int.
            strSql.Append("SELECT count(*) from PRINOVIO_TrainingPlanCS where PlanID=@planid");
            SqlParam[] param = new SqlParam[]{
				new SqlParam("@planid",planid)};
            return Convert.ToInt32(idb.GetObjectValue(strSql, param, "ADOTKS_TrainingPlanCSGetPlanCScount", planid));
        }
    }
}
