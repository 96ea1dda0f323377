/*
 * Stores which questions a user has collected in PRINOVIO_QuestionsCollect, with each method
 * sending parameterised SQL through one shared IDbHelper. Add and Update write the deletemark
 * value the model carries, while GetByKey, GetAll and CheckByQuestionId count only rows marked 1.
 * DeleteByQuestionId hides rows by setting the mark to 0, whereas Delete removes a single row by
 * QE_id.
 */
using RM.DataBase;
using RM.Common.DotNetCode;
using System.Text;
using RM.DataBase.DataBase.SqlServer;

namespace CalroTra.Dal
{
	/// <summary>
	/// 题目-收藏表-0003
	/// </summary>
    public class ADOTKS_QuestionsCollect
    {
    	IDbHelper idb = new SqlServerHelper(""); 
    	
    	#region  COD-NEW 2016/11/1 21:35:37
        
        /// <summary> 
        /// 新增
        /// </summary> 
        public int Add(CalroTra.Models.PRINOVIO_QuestionsCollect prinoVio_QuestionsCollect)  
        {  
            StringBuilder strSql = new StringBuilder(); 
            // Unlike Member_Main, deletemark comes from the model here, so the caller must set it
            // to 1 for the new row to appear in reads.
            strSql.Append("INSERT INTO PRINOVIO_QuestionsCollect (QE_id,Questions_Id,User_ID,deletemark) VALUES (@QE_id,@Questions_Id,@User_ID,@deletemark)");

            SqlParam[] parm={ 
                new SqlParam("@QE_id",prinoVio_QuestionsCollect.QE_id),
                new SqlParam("@Questions_Id",prinoVio_QuestionsCollect.Questions_Id),
                new SqlParam("@User_ID",prinoVio_QuestionsCollect.User_ID),
                new SqlParam("@deletemark",prinoVio_QuestionsCollect.Deletemark) }; 
            return idb.ExecuteBySql(strSql, parm);
        } 
        
                /// <summary> 
        /// 修改
        /// </summary> 
        public int Update(CalroTra.Models.PRINOVIO_QuestionsCollect prinoVio_QuestionsCollect)  
        {  
            StringBuilder strSql = new StringBuilder(); 
            // QE_id appears in both SET and WHERE, so it is rewritten with the value it already
            // has; the key itself cannot be changed through this method.
            strSql.Append("UPDATE PRINOVIO_QuestionsCollect SET QE_id=@QE_id,Questions_Id=@Questions_Id,User_ID=@User_ID,deletemark=@deletemark WHERE QE_id=@QE_id ");

            SqlParam[] parm={ 
				new SqlParam("@QE_id",prinoVio_QuestionsCollect.QE_id),
                new SqlParam("@Questions_Id",prinoVio_QuestionsCollect.Questions_Id),
                new SqlParam("@User_ID",prinoVio_QuestionsCollect.User_ID),
                new SqlParam("@deletemark",prinoVio_QuestionsCollect.Deletemark) }; 
            return idb.ExecuteBySql(strSql, parm);
        } 
        
         
        
        /// <summary> 
        /// 根据主键删除
        /// </summary> 
        public int Delete(string qE_id) 
        {  
             StringBuilder strSql = new StringBuilder();  
             // A physical delete of one row by key, ignoring deletemark, unlike the soft delete in
             // DeleteByQuestionId.
             strSql.Append("DELETE PRINOVIO_QuestionsCollect WHERE QE_id=@QE_id");
             
             SqlParam[] parm={ 
				new SqlParam("@QE_id",qE_id)}; 
             return idb.ExecuteBySql(strSql, parm); 
        }
        
        /// <summary> 
        /// 根据主键获取单条
        /// </summary> 
        public CalroTra.Models.PRINOVIO_QuestionsCollect GetByKey(string qE_id)  
        {  
             StringBuilder strSql = new StringBuilder();  
             // Rows with deletemark other than 1 are treated as absent, so a soft-deleted
             // collection returns null.
             strSql.Append("SELECT  QE_id,Questions_Id,User_ID,deletemark FROM PRINOVIO_QuestionsCollect WHERE DeleteMark=1  AND QE_id=@QE_id ");
             SqlParam[] parm = {
				new SqlParam("@QE_id",qE_id)}; 
			System.Collections.IList li = idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_QuestionsCollect>(strSql, parm, "", "", 300);	
			if(li.Count > 0)
           	{ 
               	return (CalroTra.Models.PRINOVIO_QuestionsCollect)li[0]; 
           	} 
		   return null; 
        } 
        
        /// <summary> 
        /// 获取所有的记录 
        /// </summary> 
        public System.Collections.IList GetAll()  
        {  
             StringBuilder strSql = new StringBuilder();  
             strSql.Append("SELECT  QE_id,Questions_Id,User_ID,deletemark FROM PRINOVIO_QuestionsCollect WHERE DeleteMark=1 ");
			 // No user filter, so this lists every visible collection row from all users.
			 System.Collections.IList li = idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_QuestionsCollect>(strSql, "", "", 300);
			 
			 return li;
        } 

        /// <summary> 
        /// 删除收藏
        /// </summary> 
        public int DeleteByQuestionId(string id)  
        {  
             StringBuilder strSql = new StringBuilder();  
             // Sets the mark to 0 on every row for the question with no User_ID condition, so each
             // user's collection of that question is hidden at once; an unknown id simply updates
             // no rows.
             strSql.Append("update PRINOVIO_QuestionsCollect set deletemark = 0 WHERE Questions_Id=@Questions_Id");
             
             SqlParam[] parm={ 
				new SqlParam("@Questions_Id",id)}; 
             return idb.ExecuteBySql(strSql, parm); 
        }
        /// <summary> 
        /// 是否存在这个收藏
        /// </summary> 
        public bool CheckByQuestionId(string id)  
        {  
             StringBuilder strSql = new StringBuilder();  
             // Also ignores User_ID, so the check answers whether anyone has an active collection
             // of the question, not the current user.
             strSql.Append("SELECT  QE_id,Questions_Id,User_ID,deletemark FROM PRINOVIO_QuestionsCollect WHERE DeleteMark=1 and Questions_Id=@Questions_Id");
             
             SqlParam[] parm={ 
				new SqlParam("@Questions_Id",id)}; 
             int result = idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_QuestionsCollect>(strSql, parm, "", "", 300).Count; 
             // Any count of one or more matching visible rows gives true; zero rows, including
             // when all were soft-deleted, gives false.
             if (result>0)
             {
                 return true;
             }
             else
             {
                 return false;
             }            
        }
        #endregion
       
    }
}
