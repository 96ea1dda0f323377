/*
 * Performs the database work for one student's records. Most read methods share one pattern:
 * create the Enterprise Library "T1" database, call a stored procedure with a single @stu_id
 * string parameter, and return the first result table, falling back to an empty table on any
 * error. Inserts, updates and login build SqlParameter arrays and go through dbhelper, so they
 * return a bool meaning at least one row was affected, or a DataTable. The two count methods run
 * parameterised text queries through Enterprise Library and return the count as text.
 * GetStuShouFei alone uses the "T1ConStr" configuration name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Text.RegularExpressions;


namespace T1Dal
{
    public class studentInfo
    {
        public studentInfo()
        {
        }

        //获取学生个人信息
        public static DataTable GetStuInfo(string stu_id)
        {
            // Starting with an empty table means a failure below returns an empty DataTable
            // instead of null, so callers cannot tell an error from a student with no rows.
            DataTable dt = new DataTable();
            DbCommand dc = null;
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Database db;
                // Enterprise Library resolves "T1" as a configured database name on every call.
                db = DatabaseFactory.CreateDatabase("T1");
                dc = db.GetStoredProcCommand("GetStudentInfo");
                dc.CommandType = CommandType.StoredProcedure;
                db.AddInParameter(dc, "@stu_id", DbType.String, stu_id);
                // Only the first result set is kept; a procedure that returns none makes Tables[0]
                // throw, which the catch turns into an empty result.
                dt = db.ExecuteDataSet(dc).Tables[0];
            }
            catch
            {


            }
            finally
            {
                dc.Dispose();
            }
            return dt;
        }
        //获取学生收费信息
        public static DataTable GetStuPriceInfo(string stu_id)
        {
            DataTable dt = new DataTable();
            DbCommand dc = null;
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Database db;
                db = DatabaseFactory.CreateDatabase("T1");
                // Same pattern as GetStuInfo, calling the GetStuPriceInfo procedure.
                dc = db.GetStoredProcCommand("GetStuPriceInfo");
                dc.CommandType = CommandType.StoredProcedure;
                db.AddInParameter(dc, "@stu_id", DbType.String, stu_id);
                dt = db.ExecuteDataSet(dc).Tables[0];
            }
            catch
            {


            }
            finally
            {
                dc.Dispose();
            }
            return dt;
        }
        //获取学生收费列表信息
        public static DataTable GetStuPriceList(string stu_id)
        {
            DataTable dt = new DataTable();
            DbCommand dc = null;
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Database db;
                db = DatabaseFactory.CreateDatabase("T1");
                // Same pattern as GetStuInfo, calling the GetStuPriceList procedure.
                dc = db.GetStoredProcCommand("GetStuPriceList");
                dc.CommandType = CommandType.StoredProcedure;
                db.AddInParameter(dc, "@stu_id", DbType.String, stu_id);
                dt = db.ExecuteDataSet(dc).Tables[0];
            }
            catch
            {


            }
            finally
            {
                dc.Dispose();
            }
            return dt;
        }

        //获取学生班级信息
        public static DataTable GetStuClassInfo(string stu_id)
        {
            DataTable dt = new DataTable();
            DbCommand dc = null;
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Database db;
                db = DatabaseFactory.CreateDatabase("T1");
                // Same pattern as GetStuInfo, calling the GetStuClasInfo procedure.
                dc = db.GetStoredProcCommand("GetStuClasInfo");
                dc.CommandType = CommandType.StoredProcedure;
                db.AddInParameter(dc, "@stu_id", DbType.String, stu_id);
                dt = db.ExecuteDataSet(dc).Tables[0];
            }
            catch
            {


            }
            finally
            {
                dc.Dispose();
            }
            return dt;
        }

        //获取学生报考信息
        public static DataTable GetStuBaoKaoList(string stu_id)
        {
            DataTable dt = new DataTable();
            DbCommand dc = null;
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Database db;
                db = DatabaseFactory.CreateDatabase("T1");
                // Same pattern as GetStuInfo, calling the GetStuBaoKaoList procedure.
                dc = db.GetStoredProcCommand("GetStuBaoKaoList");
                dc.CommandType = CommandType.StoredProcedure;
                db.AddInParameter(dc, "@stu_id", DbType.String, stu_id);
                dt = db.ExecuteDataSet(dc).Tables[0];
            }
            catch
            {


            }
            finally
            {
                dc.Dispose();
            }
            return dt;
        }

        //获取学生成绩列表
        public static DataTable GetStuChengJiList(string stu_id)
        {
            DataTable dt = new DataTable();
            DbCommand dc = null;
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Database db;
                db = DatabaseFactory.CreateDatabase("T1");
                // Same pattern as GetStuInfo, calling the GetStuChengJiList procedure.
                dc = db.GetStoredProcCommand("GetStuChengJiList");
                dc.CommandType = CommandType.StoredProcedure;
                db.AddInParameter(dc, "@stu_id", DbType.String, stu_id);
                dt = db.ExecuteDataSet(dc).Tables[0];
            }
            catch
            {


            }
            finally
            {
                dc.Dispose();
            }
            return dt;
        }
        //获取学生提问投诉列表
        public static DataTable GetStuTiWenTouSuList(string stu_id)
        {
            DataTable dt = new DataTable();
            DbCommand dc = null;
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Database db;
                db = DatabaseFactory.CreateDatabase("T1");
                // Same pattern as GetStuInfo, calling the GetStuTiWenTouSuList procedure.
                dc = db.GetStoredProcCommand("GetStuTiWenTouSuList");
                dc.CommandType = CommandType.StoredProcedure;
                db.AddInParameter(dc, "@stu_id", DbType.String, stu_id);
                dt = db.ExecuteDataSet(dc).Tables[0];
            }
            catch
            {


            }
            finally
            {
                dc.Dispose();
            }
            return dt;
        }

        //学生提问
        public static bool InsertMessage(string title, string lxfx, string neirong)
        {
            // Null arguments become empty strings, so the row stores '' rather than NULL.
            // dbhelper.yxsqlT1 returns true only when the insert affects a row, and false on any
            // error.
            string sql = "Insert into Messages (Message_name,Message_phone,Message_content) values (@title,@lxfx,@neirong)";
            SqlParameter[] sqlParas = {
                                          new SqlParameter("@title", title ?? ""),
                                          new SqlParameter("@lxfx", lxfx ?? ""),
                                          new SqlParameter("@neirong", neirong ?? "")
                                      };
            return dbhelper.yxsqlT1(sql, sqlParas);
        }

        //修改密码
        public static bool UpdatePwd(string pwd, string stuid)
        {
            // Matches the student by Per_id; an unknown id affects no rows and so returns false,
            // the same as a database error.
            string sql = "update STU_MemberInfo set per_password=@pwd where Per_id=@stuid";
            SqlParameter[] sqlParas = {
                                          new SqlParameter("@pwd", pwd ?? ""),
                                          new SqlParameter("@stuid", stuid ?? "")
                                      };
            return dbhelper.yxsqlT1(sql, sqlParas);
        }

        public static DataTable GetTeacherInfo(string stu_id)
        {
            DataTable dt = new DataTable();
            DbCommand dc = null;
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Database db;
                db = DatabaseFactory.CreateDatabase("T1");
                // Same pattern as GetStuInfo, calling the GetTeacherInfo procedure.
                dc = db.GetStoredProcCommand("GetTeacherInfo");
                dc.CommandType = CommandType.StoredProcedure;
                db.AddInParameter(dc, "@stu_id", DbType.String, stu_id);
                dt = db.ExecuteDataSet(dc).Tables[0];
            }
            catch
            {


            }
            finally
            {
                dc.Dispose();
            }
            return dt;
        }
        #region 学生登陆
        /// <summary>
        /// Returns the matching STU_MemberInfo rows: an empty table when nothing matches the name
        /// and password, and null only when the query throws.
        /// </summary>
        public static DataTable StuLogin(string name, string pwd)
        {
            #region 表达式

            // Eleven digits starting with 1; such a name is checked against both per_phone and
            // per_mobile.
            Regex SJ = new Regex(@"^1\d{10}$");

            // Seventeen digits followed by a digit or X/x, 18 characters in all, which is looked
            // up in per_idcardno. The first pattern needs exactly 11 characters, so the two can
            // never both match.
            Regex SFZ = new Regex(@"^\d{17}(\d|X|x)$");
            #endregion



            try
            {
                string sql = "";
                //手机登陆
                if (SJ.Match(name).Success)
                {
                    sql = "select * from STU_MemberInfo where (per_phone=@name or per_mobile = @name) and per_password=@pwd and (state is null or state=0)";
                }

                //身份证登陆
                else if (SFZ.Match(name).Success)
                {
                    sql = "select * from STU_MemberInfo where per_idcardno=@name and per_password=@pwd and (state is null or state=0)";
                }
                //学号或准考证号登陆
                else
                {
                    // Anything else, e.g. a value containing letters, is tried as either per_id or
                    // train_learnID. In all three branches only rows whose state is NULL or 0
                    // qualify.
                    sql = "select * from STU_MemberInfo where (per_id=@name or train_learnID=@name) and per_password=@pwd and (state is null or state=0)";
                }
                // The same two parameters serve every branch; @name may appear twice in one query.
                return dbhelper.GetTable(sql, new SqlParameter("@name", name ?? ""), new SqlParameter("@pwd", pwd ?? ""));

            }
            catch
            {
                // dbhelper.GetTable does not catch, so its exceptions land here.
                return null;
            }
        }
        #endregion

        #region 分类查询
        /// <summary>
        /// Instance method, unlike the rest. sqlwhere is appended directly after "state=1", so it
        /// must begin with a space and a connector, e.g. " and typecode='KC'"; an empty string
        /// returns every row with state 1.
        /// </summary>
        public DataTable GetTypeManagerAll(string sqlwhere)
        {


            //分类管理
            string sql = "select * from SYS_TypeManager where  state=1" + sqlwhere;
            return dbhelper.GetTable(sql);
        }
        #endregion


        #region 学生收费
        /// <summary>
        /// Uses the "T1ConStr" configuration name rather than "T1". Returns the affected-row count
        /// from proc_AddStuShouFei as text, e.g. "1", or null if anything fails; the amount is
        /// passed as a string parameter.
        /// </summary>
        public static string GetStuShouFei(string stu_id, string money)
        {
            DbCommand dc = null;
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Database db;
                db = DatabaseFactory.CreateDatabase("T1ConStr");
                dc = db.GetStoredProcCommand("proc_AddStuShouFei");
                db.AddInParameter(dc, "@stuid", DbType.String, stu_id);
                db.AddInParameter(dc, "@zmoney", DbType.String, money);
                return db.ExecuteNonQuery(dc).ToString();

            }
            catch
            {
                return null;
            }
        }
        #endregion
        #region 附件上传
        /// <summary>
        /// 附件上传
        /// </summary>
        public static bool AddFiles(string stuid, byte[] byteurl, string pname, string name)
        {
            try
            {
                // savedate is set by the server's getdate(), and the student id fills both stuid
                // and saveoper.
                string sql = "insert into stu_other_files(stuid,files,filename,remark, savedate, saveoper) values(@stuid,@byteurl,@filename,@name,getdate(),@stuids)";
                SqlParameter[] sqlParas =  {
                                                    new SqlParameter("@stuid",stuid),//编码
                                                    new SqlParameter("@byteurl",byteurl),//图片文件
                                                    new SqlParameter("@filename",pname),//图片名字
                                                     new SqlParameter("@name",name),//图片类型
                                                     new SqlParameter("@stuids",stuid)
                                               };

                // These arguments are not null-coalesced; dbhelper's Params sends any null value,
                // such as a null byteurl, as SQL NULL.
                return dbhelper.yxsqlT1(sql, sqlParas);
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region 附件列表
        /// <summary>
        /// 附件列表
        /// </summary>
        public static DataTable GetFuJIanName(string stu_id)
        {
            DataTable dt = new DataTable();
            DbCommand dc = null;
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Database db;
                db = DatabaseFactory.CreateDatabase("T1");
                string sql = "select  * from dbo.stu_other_files where stuid=@stu_id";
                dc = db.GetStoredProcCommand(sql);
                // Setting CommandType.Text makes the command run the SELECT string as a query with
                // the @stu_id parameter.
                dc.CommandType = CommandType.Text;
                db.AddInParameter(dc, "@stu_id", DbType.String, stu_id ?? "");
                dt = db.ExecuteDataSet(dc).Tables[0];
            }
            catch
            {


            }
            finally
            {
                dc.Dispose();
            }
            return dt;
        }
        #endregion
        #region 修改信息
        /// <summary>
        /// 修改信息
        /// </summary>
        public static bool UpdateSudentInfo(string moblie, string diermoblie, string qq, string Email, string address, string stuid)
        {
            // The second number is stored in per_postcode and the qq value in per_nationality.
            // Only the row whose Per_id equals stuid is updated, and the method returns false if
            // there is none.
            string sql = "update STU_MemberInfo set Per_Mobile=@moblie,per_postcode=@diermoblie,per_nationality=@qq,Per_E_Mail=@Email"
                + ",Per_Homeaddress=@address  where Per_id=@stuid";
            SqlParameter[] sqlParas = {
                                          new SqlParameter("@moblie", moblie ?? ""),
                                          new SqlParameter("@diermoblie", diermoblie ?? ""),
                                          new SqlParameter("@qq", qq ?? ""),
                                          new SqlParameter("@Email", Email ?? ""),
                                          new SqlParameter("@address", address ?? ""),
                                          new SqlParameter("@stuid", stuid ?? "")
                                      };
            return dbhelper.yxsqlT1(sql, sqlParas);
        }
        #endregion

        #region 课程数量
        /// <summary>
        /// Returns the count as text, e.g. "3", or an empty string if the query throws.
        /// </summary>
        public static string GetKeCheng(string stuid)
        {
            string con = "";
            Microsoft.Practices.EnterpriseLibrary.Data.Database db;
            // The database is created before the try, so a configuration error here propagates to
            // the caller.
            db = DatabaseFactory.CreateDatabase("T1");
            DbCommand dc = null;
            try
            {
                // Counts 'KC' rows in sys_typemanager whose remark equals either the student's
                // self_c1 or per_phone value; the union gathers both values from the same student
                // row.
                string sql = "select count(*) from sys_typemanager where typecode='KC' AND remark in  (select self_c1 as zy from stu_memberinfo where  per_id=@stuid  \tunion select per_phone as zy from stu_memberinfo where per_id=@stuid)";
                dc = db.GetStoredProcCommand(sql);
                dc.CommandType = CommandType.Text;
                db.AddInParameter(dc, "@stuid", DbType.String, stuid ?? "");
                // COUNT(*) always yields one row, so ExecuteScalar does not return null here.
                con = db.ExecuteScalar(dc).ToString();
                return con;
            }
            catch
            {
            }
            finally
            {
                dc.Dispose();
            }
            // Reached only after an exception, leaving con as an empty string.
            return con;
        }
        #endregion
        #region 已过课程数量
        public static string GetYiGuoKeCheng(string stuid)
        {
            string con = "";
            Microsoft.Practices.EnterpriseLibrary.Data.Database db;
            db = DatabaseFactory.CreateDatabase("T1");
            DbCommand dc = null;
            try
            {
                // Counts the student's EXA_KS_INFO rows whose ks_result is 1.
                string sql = "select count(*) from dbo.EXA_KS_INFO where stu_id=@stuid and ks_result=1";
                dc = db.GetStoredProcCommand(sql);
                dc.CommandType = CommandType.Text;
                db.AddInParameter(dc, "@stuid", DbType.String, stuid ?? "");
                con = db.ExecuteScalar(dc).ToString();
                return con;
            }
            catch
            {
            }
            finally
            {
                dc.Dispose();
            }
            // Empty string when the query threw; otherwise the method has already returned the
            // count.
            return con;
        }
        #endregion
    }
}
