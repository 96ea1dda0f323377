/*
 * Walks every .aspx, .ashx and .asmx file under the site root, leaving out /bin/, and requests
 * each one as a logged-in admin. It records every entry that answers with a server error. Entries
 * in NeedsInput are still requested, but their errors are not counted, because they cannot run
 * without input from the caller. Failures are collected rather than asserted one at a time, so one
 * run reports every failing URL with its status code and a message taken from the error page.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>以管理员登录后打开网站的每个入口 (site 下的每个 .aspx/.ashx/.asmx), 不能有服务器错误 (含转到错误页)</summary>
    [Collection("Site")]
    public class EntryPointWalkTests
    {
        private readonly SiteFixture site;
        public EntryPointWalkTests(SiteFixture site) { this.site = site; }

        /// <summary>
        /// 只有带上调用方给的输入才能运行的入口 (代码直接读取这些输入, 没有判空): 照样打开, 但不因服务器错误而失败.
        /// url -> 需要的输入
        /// </summary>
        private static readonly Dictionary<string, string> NeedsInput = new Dictionary<string, string>
        {
            { "/Ajax/FaceGetID.ashx", "上传的照片 (Filedata) 或以请求体发送的拍照图片, id_core" },
            { "/WebApplication1/GetFaceID.ashx", "上传的照片 (Filedata) 或以请求体发送的拍照图片, id_core" },
            { "/Mall/AD/ClickCount.ashx", "id: 广告编号 (GetByKey 后直接读 AD_VisitCount)" },
            { "/Mall/Backstage/StuQAInfo.aspx", "qid: 问题编号 (GetByKey 后直接读 QA_Count)" },
            { "/Mall/Alipay/notify_url_paypal.aspx", "PayPal 校验通过 (VERIFIED) 的通知: 未通过时 htInput 为空, 回答时直接读 htInput[\"mc_fee\"].ToString()" },
            { "/Mall/Order/AddOrder.ashx", "提交的订单: status=1/2/4/6 及商品项; 无 status 时 order 为 null 传给 AddOrderInfoByCart" },
            { "/Training/DataStatistics/DataCaCheHtml.ashx", "Referer: 调用它的统计页地址 (UrlReferrer.AbsoluteUri)" },
            { "/Training/Exam/DeleteExamInfo.ashx", "pV: 要删除的编号 (value.Split)" },
            { "/Training/Exam/LuckDraw_List.ashx", "nums, StartScore, EndScore (QueryString[..].ToString())" },
            { "/Training/ExamImportWord/ExamImportWordSave.ashx", "array: 试题 JSON (Deserialize)" },
            { "/Training/ExamPlan/ExamPlan_ListDetail.aspx", "epid: 考试计划编号 (GetByKey 后直接读 ExamPlan_ExamId)" },
            { "/Training/Learn/LearnPC.aspx", "Key: 课件编号 (Request[\"Key\"].ToString())" },
            { "/Training/Learn/LearnVide.aspx", "Key: 课件编号 (QueryString[\"Key\"].ToString())" },
            { "/Training/Learn/Learn_List.aspx", "key: 培训计划编号 (GetByKey 后直接读 PlanName)" },
            { "/Training/ResourceLibrary/ResourceLibraryEdit.aspx", "key: 资源编号 (Request[\"key\"].ToString())" },
            { "/Training/TeachingMent/GetOrgDataMap.ashx", "orgid: 机构编号 (Request[\"orgid\"].Trim())" },
            { "/Training/TeachingMent/GetTeaching.ashx", "orgid: 机构编号 (Request[\"orgid\"].Trim())" },
            { "/Training/TeachingMent/GetTeachingPlanAndExam.ashx", "orgid: 机构编号 (Request[\"orgid\"].Trim())" },
            { "/Training/TrainingTest/AddQuestions.ashx", "array: 试题 JSON (Deserialize)" },
            { "/Training/TrainingTest/CreateRandomExam.ashx", "array, sS, sC, biliArr, norepeatArr, isAppear (norepeatArr.ToString())" },
            { "/Training/TrainingTest/SaveQuestionByEdit.ashx", "array: 试题 JSON (Deserialize), exKey" },
            { "/Training/UserStudents/User_serlect.ashx", "json: 查询条件 JSON (Deserialize)" },
        };

        [Fact]
        public void EveryEntryPoint_AnswersWithoutServerError_LoggedInAsAdmin()
        {
            var client = site.NewClient();
            var failures = new List<string>();
            // A file path becomes a URL by cutting off the SiteRoot prefix and turning backslashes
            // into slashes, e.g. <root>\Mall\AD\ClickCount.ashx gives /Mall/AD/ClickCount.ashx;
            // this only matches the NeedsInput keys and the /bin/ filter if SiteRoot has no
            // trailing separator. Sorting keeps the failure list in a stable order.
            var urls = Directory.GetFiles(site.SiteRoot, "*.*", SearchOption.AllDirectories)
                .Where(f => f.EndsWith(".aspx") || f.EndsWith(".ashx") || f.EndsWith(".asmx"))
                .Select(f => f.Substring(site.SiteRoot.Length).Replace('\\', '/'))
                .Where(u => !u.StartsWith("/bin/"))
                .OrderBy(u => u);
            foreach (var url in urls)
            {
                client.LoginAdmin(); // 登录页等入口会结束会话: 每个入口前重新登录
                string body = client.Get(url);
                // An error is counted only when IsServerError flags the response and the URL is
                // not a NeedsInput key; the dictionary's values are notes and are never read.
                if (SiteClient.IsServerError(client.Last, body) && !NeedsInput.ContainsKey(url))
                    failures.Add(url + " -> " + (int)client.Last.StatusCode + " " + ErrorMessage(body));
            }
            // There is a single assertion after the walk, and its message lists each failing URL
            // on its own line.
            Assert.True(failures.Count == 0, failures.Count + " entry points fail:\n" + string.Join("\n", failures));
        }

        /// <summary>
        /// The regex finds the first exceptionMessage heading or Label1 span in the body, and its
        /// text is returned trimmed and HTML-decoded; when neither is found, the first 200
        /// characters of the body are returned.
        /// </summary>
        private static string ErrorMessage(string body)
        {
            var m = Regex.Match(body, "<h2 class=\"exceptionMessage\">([^<]*)</h2>|<span id=\"Label1\">([^<]*)</span>"); // 错误页显示记下的错误
            if (m.Success && m.Groups[2].Success) return WebUtility.HtmlDecode(m.Groups[2].Value.Trim());
            if (m.Success) return WebUtility.HtmlDecode(m.Groups[1].Value.Trim());
            // A body of 200 characters or fewer is returned whole.
            return body.Length > 200 ? body.Substring(0, 200) : body;
        }
    }
}
