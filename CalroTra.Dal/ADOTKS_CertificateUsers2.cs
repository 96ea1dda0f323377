/*
 * Reads and writes PRINOVIO_CertificateUsers2 rows and builds paged lists of users for display.
 * Add, Update and Delete run parameterized SQL through ExecuteBySql, and GetByKey maps one row
 * onto the PRINOVIO_CertificateUsers2 model. The two paged methods return DataTables whose column
 * names come from Chinese display aliases: one reads PRINOVIO_CertificateUsers2, the other
 * base_userinfo, and they share most of those names. Both sort on the 添加时间 alias, newest first,
 * and pass count by ref to GetPageList. The only shared state is the helper field.
 */
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using RM.DataBase.DataBase.SqlServer;
using RM.Common.DotNetCode;
using RM.DataBase;
public class ADOTKS_CertificateUsers2
{
 	IDbHelper idb = new SqlServerHelper("");
	//插入一条记录
	public int Add(PRINOVIO_CertificateUsers2 prinoVio_CertificateUsers2)
	{
		StringBuilder strSql = new StringBuilder();
		// The insert takes deletemark and C_dataTime from the model, so the caller supplies the
		// soft-delete flag and the time the record was added.
		strSql.Append("INSERT INTO PRINOVIO_CertificateUsers2 (C_user_id,C_u_code,C_loginname,C_password,C_name,C_enname,C_desc,C_identitycard,C_sex,C_birthday,C_mobile,C_phone,C_email,C_u_zip,C_jiontime,C_studylevel,C_u_polity,C_c_code,deletemark,C_cid,C_dataTime) VALUES (@C_user_id,@C_u_code,@C_loginname,@C_password,@C_name,@C_enname,@C_desc,@C_identitycard,@C_sex,@C_birthday,@C_mobile,@C_phone,@C_email,@C_u_zip,@C_jiontime,@C_studylevel,@C_u_polity,@C_c_code,@deletemark,@C_cid, @C_dataTime)");
		SqlParam[] parm = 	{ 
					new SqlParam("@C_user_id",prinoVio_CertificateUsers2.C_user_id),
					new SqlParam("@C_u_code",prinoVio_CertificateUsers2.C_u_code),
					new SqlParam("@C_loginname",prinoVio_CertificateUsers2.C_loginname),
					new SqlParam("@C_password",prinoVio_CertificateUsers2.C_password),
					new SqlParam("@C_name",prinoVio_CertificateUsers2.C_name),
					new SqlParam("@C_enname",prinoVio_CertificateUsers2.C_enname),
					new SqlParam("@C_desc",prinoVio_CertificateUsers2.C_desc),
					new SqlParam("@C_identitycard",prinoVio_CertificateUsers2.C_identitycard),
					new SqlParam("@C_sex",prinoVio_CertificateUsers2.C_sex),
					new SqlParam("@C_birthday",prinoVio_CertificateUsers2.C_birthday),
					new SqlParam("@C_mobile",prinoVio_CertificateUsers2.C_mobile),
					new SqlParam("@C_phone",prinoVio_CertificateUsers2.C_phone),
					new SqlParam("@C_email",prinoVio_CertificateUsers2.C_email),
					new SqlParam("@C_u_zip",prinoVio_CertificateUsers2.C_u_zip),
					new SqlParam("@C_jiontime",prinoVio_CertificateUsers2.C_jiontime),
					new SqlParam("@C_studylevel",prinoVio_CertificateUsers2.C_studylevel),
					new SqlParam("@C_u_polity",prinoVio_CertificateUsers2.C_u_polity),
					new SqlParam("@C_c_code",prinoVio_CertificateUsers2.C_c_code),
					new SqlParam("@deletemark",prinoVio_CertificateUsers2.Deletemark),
					new SqlParam("@C_cid",prinoVio_CertificateUsers2.C_cid),
					new SqlParam("@C_dataTime",prinoVio_CertificateUsers2.C_dataTime)
				};
		return idb.ExecuteBySql(strSql,parm);
	}
	
	
	//更新一条记录
	public int Update(PRINOVIO_CertificateUsers2 prinoVio_CertificateUsers2)
	{
		StringBuilder strSql = new StringBuilder();
		// C_dataTime is not in the SET list, so the time stored by Add survives an update; every
		// other column, including C_password and deletemark, is overwritten from the model, and
		// C_user_id keys the row.
		strSql.Append("UPDATE PRINOVIO_CertificateUsers2 SET C_user_id=@C_user_id,C_u_code=@C_u_code,C_loginname=@C_loginname,C_password=@C_password,C_name=@C_name,C_enname=@C_enname,C_desc=@C_desc,C_identitycard=@C_identitycard,C_sex=@C_sex,C_birthday=@C_birthday,C_mobile=@C_mobile,C_phone=@C_phone,C_email=@C_email,C_u_zip=@C_u_zip,C_jiontime=@C_jiontime,C_studylevel=@C_studylevel,C_u_polity=@C_u_polity,C_c_code=@C_c_code,deletemark=@deletemark,C_cid=@C_cid WHERE 1=1 AND C_user_id=@C_user_id ");
		SqlParam[] parm = 	{ 
					new SqlParam("@C_user_id",prinoVio_CertificateUsers2.C_user_id),
					new SqlParam("@C_u_code",prinoVio_CertificateUsers2.C_u_code),
					new SqlParam("@C_loginname",prinoVio_CertificateUsers2.C_loginname),
					new SqlParam("@C_password",prinoVio_CertificateUsers2.C_password),
					new SqlParam("@C_name",prinoVio_CertificateUsers2.C_name),
					new SqlParam("@C_enname",prinoVio_CertificateUsers2.C_enname),
					new SqlParam("@C_desc",prinoVio_CertificateUsers2.C_desc),
					new SqlParam("@C_identitycard",prinoVio_CertificateUsers2.C_identitycard),
					new SqlParam("@C_sex",prinoVio_CertificateUsers2.C_sex),
					new SqlParam("@C_birthday",prinoVio_CertificateUsers2.C_birthday),
					new SqlParam("@C_mobile",prinoVio_CertificateUsers2.C_mobile),
					new SqlParam("@C_phone",prinoVio_CertificateUsers2.C_phone),
					new SqlParam("@C_email",prinoVio_CertificateUsers2.C_email),
					new SqlParam("@C_u_zip",prinoVio_CertificateUsers2.C_u_zip),
					new SqlParam("@C_jiontime",prinoVio_CertificateUsers2.C_jiontime),
					new SqlParam("@C_studylevel",prinoVio_CertificateUsers2.C_studylevel),
					new SqlParam("@C_u_polity",prinoVio_CertificateUsers2.C_u_polity),
					new SqlParam("@C_c_code",prinoVio_CertificateUsers2.C_c_code),
					new SqlParam("@deletemark",prinoVio_CertificateUsers2.Deletemark),
					new SqlParam("@C_cid",prinoVio_CertificateUsers2.C_cid)
				};
		return idb.ExecuteBySql(strSql,parm);
	}
	
	//删除一条记录
	public int Delete( string c_user_id)
	{
		StringBuilder strSql = new StringBuilder();
		// The row is removed outright rather than having its deletemark changed; the helper's int
		// result is returned unchanged.
		strSql.Append("DELETE PRINOVIO_CertificateUsers2 WHERE 1=1  AND C_user_id=@C_user_id ");
		SqlParam[] parm=	{ 
				new SqlParam("@C_user_id",c_user_id)			};
		
			return idb.ExecuteBySql(strSql,parm);       
	}
	
	//查询主键获取一条记录
	public PRINOVIO_CertificateUsers2 GetByKey(string c_user_id)
	{
		StringBuilder strSql = new StringBuilder();
		// C_dataTime is not selected, so the returned model leaves it at its default; a row whose
		// DeleteMark is not 1 is not found, and null is returned.
		strSql.Append("SELECT  C_user_id,C_u_code,C_loginname,C_password,C_name,C_enname,C_desc,C_identitycard,C_sex,C_birthday,C_mobile,C_phone,C_email,C_u_zip,C_jiontime,C_studylevel,C_u_polity,C_c_code,deletemark,C_cid FROM PRINOVIO_CertificateUsers2 WHERE DeleteMark=1  AND C_user_id=@C_user_id ");
		SqlParam[] parm=	{ 
				new SqlParam("@C_user_id",c_user_id)			};
		IList list = idb.GetDataListBySQL<PRINOVIO_CertificateUsers2>(strSql, parm);
		if (list.Count > 0)
        {
            return (PRINOVIO_CertificateUsers2)list[0];
        }
        return null;
	}
	
	//获取所有记录列表
	public System.Data.DataTable GetAllUnderPer(string sqlwhere, SqlParam[] parm, int pageindex, int pagesize, ref int count)
	{
	      StringBuilder strSql = new StringBuilder();
        // C_password is not selected, and each other column gets an alias that becomes the
        // DataTable column name. sqlwhere follows "WHERE DeleteMark=1 " directly, so it must begin
        // with a connector such as AND and may refer to the parameters passed in parm.
        strSql.Append("SELECT  C_user_id as id," +
			"C_u_code as 编号," +
			" C_loginname as 登录名," +
			"C_name as 姓名," +
			"C_enname as 英文名," +
			"C_desc as 说明," +
			"C_identitycard as 身份证," +
			"C_sex as 性别," +
			"C_birthday as 生日," +
			"C_mobile as 手机," +
			"C_phone as 固定电话," +
			"C_email as 邮箱," +
			"C_u_zip as 邮编," +
			"C_jiontime as 入职时间," +
			"C_studylevel as 学历," +
			"C_u_polity as 政治面貌," +
			"deletemark," +
			"C_dataTime as 添加时间," +
			"C_cid as 证书id FROM PRINOVIO_CertificateUsers2 WHERE DeleteMark=1 " + sqlwhere);
        // The sort is named by its alias 添加时间, which here is C_dataTime, so the newest additions
        // come first.
        return idb.GetPageList(strSql.ToString(), parm, "添加时间", "DESC", pageindex, pagesize, ref count);
	}

    /// <summary>
    /// 在线学员列表
    /// </summary>
    public System.Data.DataTable GetAllOnlinePer(string sqlwhere, SqlParam[] parm, int pageindex, int pagesize, ref int count)
    {
        StringBuilder strSql = new StringBuilder();
        // base_userinfo has no counterpart for several aliases, so those are selected as null, and
        // Phone fills both the 手机 and 固定电话 columns. 添加时间 comes from CreateDate, which keeps the
        // same sort name working. This list has no 证书id column.
        strSql.Append("select User_ID as id, User_Code AS 编号, User_Account as 登录名, User_Name as 姓名, null as 英文名, "
        + " User_Remark as 说明, null as 身份证, User_Sex as 性别, null as 生日, Phone as 手机, Phone as 固定电话, Email "
        + " as 邮箱, null as 邮编, null as 入职时间, null  as 学历, null as 政治面貌, deletemark,CreateDate as 添加时间 "
        + " from base_userinfo WHERE DeleteMark=1 " + sqlwhere);
        // The last argument joins sqlwhere, pageindex and pagesize as text; with an empty
        // sqlwhere, page 2 and size 10 it is "210". It is passed along with the fixed name
        // "ADOTKS_CertificateUsers2GetAll".
        return idb.GetPageList(strSql.ToString(), parm, "添加时间", "DESC", pageindex, pagesize, ref count, "ADOTKS_CertificateUsers2GetAll",
          sqlwhere + pageindex + pagesize);
    } 
}
