/*
 * Reads and writes rows of the Member_Main table through parameterised SQL, with every method
 * sending its statement through the one shared IDbHelper field and returning the helper's result
 * unchanged. Both insert methods write DeleteMark as the literal 1, and every read, including the
 * two sums, filters on DeleteMark=1, so rows whose mark is changed elsewhere, for example by
 * Update, drop out of all reads. Delete, by contrast, removes the row outright. The update methods
 * only overwrite columns with values the caller has already worked out; no arithmetic happens in
 * SQL.
 */
using System;
using RM.DataBase;
using RM.Common.DotNetCode;
using System.Text;
using RM.DataBase.DataBase.SqlServer;

namespace CalroTra.Dal
{
	/// <summary>
	/// 会员主表-1
	/// </summary>
    public class ADOTKS_Member_Main
    {
        /// <summary>
        /// One helper instance per data-access object, shared by every method below; each call
        /// builds its own statement and parameter array, so no per-call state is kept on the
        /// instance.
        /// </summary>
        IDbHelper idb = new SqlServerHelper("");
    	
    	#region  COD-NEW 2016/11/1 21:35:37
        
        /// <summary> 
        /// 新增
        /// </summary> 
        public int Add(CalroTra.Models.PRINOVIO_Member_Main member_Main)  
        {  
            StringBuilder strSql = new StringBuilder(); 
            // DeleteMark is written as the constant 1 in the VALUES list, so a new member is
            // visible to GetByKey, GetAll and the sums straight away; Member_Birthday,
            // LastPostTime, NextReplyDate and the VIP dates are not listed and take whatever the
            // table gives them.
            strSql.Append("INSERT INTO Member_Main (Member_ID,Member_CODE,Member_Name,PYSimple,Member_ICID,Member_PWD,Member_DATE,Member_SEX,Member_PIN,Member_Add,Member_Phone1,Member_Phone2,Member_Email,UserID,UserName,Member_SourceID,Member_Source,LastPostName,ReCount,FIN_BillCount,FIN_ConsumedMoney,FIN_Discount,FIN_DiscountMoney,FIN_AvailableMoney,Member_State,DeleteMark) VALUES (@Member_ID,@Member_CODE,@Member_Name,@PYSimple,@Member_ICID,@Member_PWD,@Member_DATE,@Member_SEX,@Member_PIN,@Member_Add,@Member_Phone1,@Member_Phone2,@Member_Email,@UserID,@UserName,@Member_SourceID,@Member_Source,@LastPostName,@ReCount,@FIN_BillCount,@FIN_ConsumedMoney,@FIN_Discount,@FIN_DiscountMoney,@FIN_AvailableMoney,@Member_State,1)");

            // Member_DATE is taken from DateTime.Now on the application machine, not from the
            // model, so any date the caller set on the model is ignored.
            SqlParam[] parm={ 
                new SqlParam("@Member_ID",member_Main.Member_ID),
                new SqlParam("@Member_CODE",member_Main.Member_CODE),
                new SqlParam("@Member_Name",member_Main.Member_Name),
                new SqlParam("@PYSimple",member_Main.PYSimple),
                new SqlParam("@Member_ICID",member_Main.Member_ICID),
                new SqlParam("@Member_PWD",member_Main.Member_PWD),
                new SqlParam("@Member_DATE",DateTime.Now),
                new SqlParam("@Member_SEX",member_Main.Member_SEX),
                new SqlParam("@Member_PIN",member_Main.Member_PIN),
                new SqlParam("@Member_Add",member_Main.Member_Add),
                new SqlParam("@Member_Phone1",member_Main.Member_Phone1),
                new SqlParam("@Member_Phone2",member_Main.Member_Phone2),
                new SqlParam("@Member_Email",member_Main.Member_Email),
                new SqlParam("@UserID",member_Main.UserID),
                new SqlParam("@UserName",member_Main.UserName),
                new SqlParam("@Member_SourceID",member_Main.Member_SourceID),
                new SqlParam("@Member_Source",member_Main.Member_Source),
                new SqlParam("@DeleteMark",member_Main.DeleteMark),
                new SqlParam("@LastPostName",member_Main.LastPostName),
                new SqlParam("@ReCount",member_Main.ReCount),
                new SqlParam("@FIN_BillCount",member_Main.FIN_BillCount),
                new SqlParam("@FIN_ConsumedMoney",member_Main.FIN_ConsumedMoney),
                new SqlParam("@FIN_Discount",member_Main.FIN_Discount),
                new SqlParam("@FIN_DiscountMoney",member_Main.FIN_DiscountMoney),
                new SqlParam("@FIN_AvailableMoney",member_Main.FIN_AvailableMoney),
                new SqlParam("@Member_State",member_Main.Member_State) }; 
            // The caller receives the helper's return value as is; a duplicate Member_ID or a
            // failed constraint surfaces however the helper reports database errors.
            return idb.ExecuteBySql(strSql, parm);
        }  
        /// <summary>
        /// 根据用户新增一个会员账户
        /// </summary>
        /// <param name="member_Main"></param>
        /// <returns></returns>
        public int AddMember_MainByUserId(CalroTra.Models.PRINOVIO_Member_Main member_Main)
        {
            StringBuilder strSql = new StringBuilder();
            // A minimal account: only the id, name and starting balance are stored, everything
            // else not listed takes the table defaults, and DeleteMark is fixed at 1 so the
            // account is readable at once.
            strSql.Append("INSERT INTO Member_Main (Member_ID,Member_Name,FIN_AvailableMoney,DeleteMark) VALUES(@Member_ID,@Member_Name,@FIN_AvailableMoney,1)");

            SqlParam[] parm={ 
                new SqlParam("@Member_ID",member_Main.Member_ID),                
                new SqlParam("@Member_Name",member_Main.Member_Name),
                new SqlParam("@FIN_AvailableMoney",member_Main.FIN_AvailableMoney)}; 
            return idb.ExecuteBySql(strSql, parm);
        }
        /// <summary>
        /// 根据合作方修改账户金额及累计消费金额和消费次数
        /// </summary>
        /// <param name="member_Main"></param>
        /// <returns></returns>
        public int UpdateMember_MainByMemberid(CalroTra.Models.PRINOVIO_Member_Main member_Main)
        {
            StringBuilder strSql = new StringBuilder();
            // The three financial columns are set to absolute values, not incremented, so the
            // model must carry the new totals; for example a balance of 100, 4 bills and 500
            // spent, followed by a 30 purchase, means passing 70, 5 and 530.
            strSql.Append("update Member_Main set FIN_AvailableMoney=@FIN_AvailableMoney,FIN_BillCount=@FIN_BillCount,FIN_ConsumedMoney=@FIN_ConsumedMoney where Member_ID=@Member_ID");
            SqlParam[] parm={ 
                new SqlParam("@Member_ID",member_Main.Member_ID),
                new SqlParam("@FIN_AvailableMoney",member_Main.FIN_AvailableMoney),
                new SqlParam("@FIN_BillCount",member_Main.FIN_BillCount),
                new SqlParam("@FIN_ConsumedMoney",member_Main.FIN_ConsumedMoney) }; 
            return idb.ExecuteBySql(strSql, parm);
        
        }
        /// <summary>
        /// 修改
        /// </summary> 
        public int Update(CalroTra.Models.PRINOVIO_Member_Main member_Main)  
        {  
            StringBuilder strSql = new StringBuilder(); 
            // Every listed column is overwritten from the model, so fields left empty on the model
            // are written as such; DeleteMark also comes from the model, so passing anything but 1
            // hides the member from all reads, and Member_DATE is reset to the current time on
            // each call.
            strSql.Append("UPDATE Member_Main SET Member_CODE=@Member_CODE,Member_Name=@Member_Name,PYSimple=@PYSimple,Member_ICID=@Member_ICID,Member_PWD=@Member_PWD,Member_SEX=@Member_SEX,Member_PIN=@Member_PIN,Member_Add=@Member_Add,Member_Phone1=@Member_Phone1,Member_Phone2=@Member_Phone2,Member_Email=@Member_Email,UserID=@UserID,UserName=@UserName,Member_SourceID=@Member_SourceID,Member_Source=@Member_Source,DeleteMark=@DeleteMark,LastPostName=@LastPostName,ReCount=@ReCount,FIN_BillCount=@FIN_BillCount,FIN_ConsumedMoney=@FIN_ConsumedMoney,FIN_Discount=@FIN_Discount,FIN_DiscountMoney=@FIN_DiscountMoney,FIN_AvailableMoney=@FIN_AvailableMoney,Member_State=@Member_State,Member_DATE=@Member_DATE WHERE Member_ID=@Member_ID ");

            SqlParam[] parm = { 
                new SqlParam("@Member_ID",member_Main.Member_ID),
                new SqlParam("@Member_CODE",member_Main.Member_CODE),
                new SqlParam("@Member_Name",member_Main.Member_Name),
                new SqlParam("@PYSimple",member_Main.PYSimple),
                new SqlParam("@Member_ICID",member_Main.Member_ICID),
                new SqlParam("@Member_PWD",member_Main.Member_PWD),
                new SqlParam("@Member_DATE",DateTime.Now),
                new SqlParam("@Member_SEX",member_Main.Member_SEX),
                new SqlParam("@Member_PIN",member_Main.Member_PIN),
                new SqlParam("@Member_Add",member_Main.Member_Add),
                new SqlParam("@Member_Phone1",member_Main.Member_Phone1),
                new SqlParam("@Member_Phone2",member_Main.Member_Phone2),
                new SqlParam("@Member_Email",member_Main.Member_Email),
                new SqlParam("@UserID",member_Main.UserID),
                new SqlParam("@UserName",member_Main.UserName),
                new SqlParam("@Member_SourceID",member_Main.Member_SourceID),
                new SqlParam("@Member_Source",member_Main.Member_Source),
                new SqlParam("@DeleteMark",member_Main.DeleteMark),
                new SqlParam("@LastPostName",member_Main.LastPostName),
                new SqlParam("@ReCount",member_Main.ReCount),
                new SqlParam("@FIN_BillCount",member_Main.FIN_BillCount),
                new SqlParam("@FIN_ConsumedMoney",member_Main.FIN_ConsumedMoney),
                new SqlParam("@FIN_Discount",member_Main.FIN_Discount),
                new SqlParam("@FIN_DiscountMoney",member_Main.FIN_DiscountMoney),
                new SqlParam("@FIN_AvailableMoney",member_Main.FIN_AvailableMoney),
                new SqlParam("@Member_State",member_Main.Member_State) }; 
            return idb.ExecuteBySql(strSql, parm);
        } 



        /// <summary> 
        /// 根据主键删除
        /// </summary> 
        public int Delete(string member_ID) 
        {  
             StringBuilder strSql = new StringBuilder();  
             // Removes the row physically whatever its DeleteMark; the 1=1 term has no filtering
             // effect, so only Member_ID decides which row goes.
             strSql.Append("DELETE Member_Main WHERE 1=1  AND Member_ID=@Member_ID ");
             
             SqlParam[] parm={ 
				new SqlParam("@Member_ID",member_ID)}; 
             return idb.ExecuteBySql(strSql, parm); 
        }
        
        /// <summary> 
        /// 根据主键获取单条
        /// </summary> 
        public CalroTra.Models.PRINOVIO_Member_Main GetByKey(string member_ID)  
        {  
             StringBuilder strSql = new StringBuilder();  
             // Filtering on DeleteMark=1 means a member that still exists but carries another mark
             // comes back as null, the same as a missing id.
             strSql.Append("SELECT  Member_ID,Member_CODE,Member_Name,PYSimple,Member_ICID,Member_PWD,Member_DATE,Member_Birthday,Member_SEX,Member_PIN,Member_Add,Member_Phone1,Member_Phone2,Member_Email,UserID,UserName,Member_SourceID,Member_Source,DeleteMark,LastPostName,LastPostTime,ReCount,NextReplyDate,VIP_StartDate,VIP_LastDate,FIN_BillCount,FIN_ConsumedMoney,FIN_Discount,FIN_DiscountMoney,FIN_AvailableMoney,Member_State FROM Member_Main WHERE DeleteMark=1  AND Member_ID=@Member_ID ");
             SqlParam[] parm = {
				new SqlParam("@Member_ID",member_ID)}; 
			System.Collections.IList li = idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_Member_Main>(strSql, parm, "", "", 300);	
			// Takes the first row when the query matches any; with Member_ID as the lookup only
			// one row is expected, and an empty list falls through to null.
			if(li.Count > 0)
           	{ 
               	return (CalroTra.Models.PRINOVIO_Member_Main)li[0]; 
           	} 
		   return null; 
        } 
        
        /// <summary> 
        /// 获取所有的记录 
        /// </summary> 
        public System.Collections.IList GetAll()  
        {  
             StringBuilder strSql = new StringBuilder();  
             strSql.Append("SELECT  Member_ID,Member_CODE,Member_Name,PYSimple,Member_ICID,Member_PWD,Member_DATE,Member_Birthday,Member_SEX,Member_PIN,Member_Add,Member_Phone1,Member_Phone2,Member_Email,UserID,UserName,Member_SourceID,Member_Source,DeleteMark,LastPostName,LastPostTime,ReCount,NextReplyDate,VIP_StartDate,VIP_LastDate,FIN_BillCount,FIN_ConsumedMoney,FIN_Discount,FIN_DiscountMoney,FIN_AvailableMoney,Member_State FROM Member_Main WHERE DeleteMark=1 ");
			 // Returns every visible member in one list; an empty table gives an empty list rather
			 // than null as long as the helper returns one.
			 System.Collections.IList li = idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_Member_Main>(strSql, "", "", 300);
			 return li;
        }

        /// <summary>
        /// 获取所有会员消费额
        /// </summary>
        /// <returns></returns>
        public decimal GetSumBill()  
        {
            StringBuilder strSql = new StringBuilder();
            // ISNULL turns the NULL that SUM gives over no rows into 0, so a table with no visible
            // members yields 0 rather than a database null.
            strSql.Append("select ISNULL(sum(FIN_ConsumedMoney),0) from Member_Main WHERE DeleteMark=1 ");
            // The cast unboxes the scalar, which only succeeds when the object is a boxed decimal,
            // that is when SUM over this column yields a decimal SQL type.
            return (decimal)idb.GetObjectValue(strSql, "", "");
        }
        /// <summary>
        /// 获取所有会员余额
        /// </summary>
        /// <returns></returns>
        public decimal GetSumMoney()
        {
            StringBuilder strSql = new StringBuilder();
            // Same pattern as GetSumBill, but totals the current balances of visible members;
            // ISNULL keeps an empty result at 0.
            strSql.Append("select ISNULL(sum(FIN_AvailableMoney),0) from Member_Main WHERE DeleteMark=1 ");
            return (decimal)idb.GetObjectValue(strSql, "", "");
        }
        #endregion
       
    }
}
