// 替身 (plain stand-in): 代替外部 T3 教学系统 CONS_Interface SOAP 服务的生成客户端 GARMEREL.Web.T3Sever.CONS_InterfaceSoapClient。
// 这不是本站的 WebService/T3_Interface.asmx (那是 T3 调本站; 方法也不同), 而是本站调 T3: 注册学员、发邮件、
// 考试计划、选班、财务流水。替身在本机把数据存进 T3Store (见 T3Store.cs), 按参数是否有效回答。
using System;

namespace GARMEREL.Web.T3Sever
{
    /// <summary>
    /// Unlike a generated ClientBase client, this class has only the default constructor (no
    /// endpoint or binding arguments) and no Close or Abort, and every call finishes in process
    /// without a SOAP request.
    /// </summary>
    public class CONS_InterfaceSoapClient
    {
        /// <summary>注册学员 (consumer); 已有则更新。学员 id 为空时失败</summary>
        public bool AddCons(string consId, string consName, string qq, string f4, string f5, string f6, string tel, string email,
            string sex, string account, string f11, string f12, string f13, string f14, string f15, string createDate,
            string updateDate, string f18, string f19, string f20, string userId, string f22, string f23, string f24,
            string createAccount, string createTime, string sysUp, string source, string consType, string createUserName,
            string f31, string f32, string f33, string f34, int state)
        {
            if (string.IsNullOrEmpty(consId)) return false;
            T3Store.Save("Cons", consId, "name", consName, "qq", qq, "tel", tel, "email", email, "sex", sex, "account", account,
                "createDate", createDate, "updateDate", updateDate, "userId", userId, "createAccount", createAccount,
                "createTime", createTime, "sysUp", sysUp, "source", source, "type", consType, "createUserName", createUserName,
                "state", state.ToString());
            return true;
        }

        /// <summary>邮件放进 T3 的发送队列; 地址不像邮箱或内容为空时失败</summary>
        public bool AddSMS_Email_Send(string email, string text)
        {
            if (string.IsNullOrEmpty(email) || email.IndexOf('@') < 1 || string.IsNullOrEmpty(text)) return false;
            T3Store.Save("EmailSend", null, "email", email, "text", text);
            return true;
        }

        /// <summary>同步考试计划: edit=0 新增 (已有时返回 0), edit=1 修改 (没有时新增); 返回影响的行数</summary>
        public int AddExaPlan(string planId, string planName, string paperId, string paperName, string startTime, string endTime,
            string description, string userId, string userName, int edit)
        {
            if (string.IsNullOrEmpty(planId)) return 0;
            if (edit == 0 && T3Store.Exists("ExamPlan", planId)) return 0;
            T3Store.Save("ExamPlan", planId, "name", planName, "paperId", paperId, "paperName", paperName, "start", startTime,
                "end", endTime, "description", description, "userId", userId, "userName", userName);
            return 1;
        }

        /// <summary>学员选班 (买课); 返回学员在 T3 的 id, 学员或班级为空时返回空串</summary>
        public string AddStu_xuanban_info(string stuId, string classId, float fee, string startTime, string endTime)
        {
            if (string.IsNullOrEmpty(stuId) || string.IsNullOrEmpty(classId)) return "";
            T3Store.Save("Xuanban", stuId + "|" + classId, "stuId", stuId, "classId", classId, "fee", fee.ToString(),
                "start", startTime, "end", endTime);
            return stuId;
        }

        /// <summary>财务流水; 会员为空或金额不是数字时失败</summary>
        public bool Add_T3Finance_List(string memberId, string money, string payWay, string kind, string item, string memberName, string remark)
        {
            double value;
            if (string.IsNullOrEmpty(memberId) || !double.TryParse(money, out value)) return false;
            T3Store.Save("Finance", null, "memberId", memberId, "money", value.ToString(), "payWay", payWay, "kind", kind,
                "item", item, "memberName", memberName, "remark", remark);
            return true;
        }
    }
}
