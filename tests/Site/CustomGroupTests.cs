/*
 * Drives the custom-group admin pages end to end through one logged-in admin client. A multipart
 * postback to the group form is rejected because the name contains a slash, and is then saved
 * under a valid name with an uploaded icon. The list page is scraped for the new group's hidden
 * id, and that id feeds the position search, the group-info handler, course distribution and a
 * second save that nests a child group under it. Each step uses what the step before it produced,
 * so the calls must run in this order.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>自定义组: 新增组 (图标, 课程, 可见部门), 组列表的课程数, 按名称找职位, 组信息, 分配课程; 名称含特殊字符不保存</summary>
    [Collection("Site")]
    public class CustomGroupTests
    {
        /// <summary>
        /// Shared fixture from the "Site" collection, and the only state the test keeps; each test
        /// gets its own client from it through NewClient.
        /// </summary>
        private readonly SiteFixture site;
        public CustomGroupTests(SiteFixture site) { this.site = site; }
        /// <summary>8x8 的 PNG 图标</summary>
        private static readonly byte[] Icon = System.Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAgAAAAICAIAAABLbSncAAAAEUlEQVR4nGM4YWSEFTEMLQkAc/tLAZi7j8gAAAAASUVORK5CYII=");

        [Fact]
        public void CustomGroup_IsSavedListedAndGivenCourses()
        {
            var c = site.NewClient();
            c.LoginAdmin();
            // One dictionary serves all three saves, and only the name, parent and description
            // change between them, so the two courses in csids and the department entry in users
            // carry over to every save.
            var fields = new Dictionary<string, string> {
                { "CGName", "a/b" }, { "ddlCGName", "0" }, { "Remark1", "职位" }, { "CGDescr", "入职课程" }, { "CustomGroup_sort", "1" },
                { "csids", "cs-1,cs-2" }, { "users", "00000000-0000-0000-0000-0000000000a1|所属部门|总部" } };
            // This first save sends no file, and the page must answer with the invalid-name
            // message for "a/b".
            Assert.Contains("分类名称不能包含", MultipartPostBack.Send(c, "/Training/CustomGroup/CustomGroup_Form.aspx", "Save", fields, "FileUpload1"));
            fields["CGName"] = "仓储岗位";
            Assert.Contains("操作成功", MultipartPostBack.Send(c, "/Training/CustomGroup/CustomGroup_Form.aspx", "Save", fields, "FileUpload1", "icon.png", Icon));

            // In the list row, the hidden cell between the name and the description holds the
            // group id; the last cell is the course count, 2 here because csids named cs-1 and
            // cs-2.
            var row = Regex.Match(c.Get("/Training/CustomGroup/CustomGroup_List.aspx"), "仓储岗位</span></td><td style='display:none'>([^<]+)</td><td[^>]*>入职课程</td><td[^>]*>2</td>");
            Assert.True(row.Success);
            string cgid = row.Groups[1].Value;
            // 岗位学习进度页: 输入职位名称, 脚本经 GetCustomGroup.ashx (getcgname) 列出职位, 点击打开其进度页; 进度页的脚本读职位信息 (getcginfo)
            Assert.Contains("/Training/CustomGroup/GetCustomGroup.ashx?action=getcgname&cgname=", c.Get("/Training/CustomGroup/postprogre.aspx"));
            // EscapeDataString percent-encodes the Chinese prefix; the reply must carry the saved
            // id in its data attribute and show the Remark1 value "职位" next to the name.
            Assert.Contains("data=\"" + cgid + "\">仓储岗位<span>职位</span>", c.Get("/Training/CustomGroup/GetCustomGroup.ashx?action=getcgname&cgname=" + System.Uri.EscapeDataString("仓储")));
            Assert.Contains("/Training/CustomGroup/GetCustomGroup.ashx?action=", c.Get("/Training/CustomGroup/ppinfo.aspx?cgid=" + cgid));
            string info = c.Get("/Training/CustomGroup/GetCustomGroup.ashx?action=getcginfo&gid=" + cgid);
            // The org value must equal the department id sent in the users field.
            Assert.Contains("\"org\":\"00000000-0000-0000-0000-0000000000a1\"", info);
            // 上传的图标 (32x32 缩略图) 随组保存
            string img = Regex.Match(info, "\"img\":\"(/Resources/Img/32x32_[^\"]+\\.png)\"").Groups[1].Value;
            Assert.NotEqual("", img);
            // Requesting the image path over the same HttpClient checks that the thumbnail is
            // actually served, not just recorded in the info.
            Assert.Equal(System.Net.HttpStatusCode.OK, c.Http.GetAsync(img).Result.StatusCode);

            // The endpoint replies with plain "1"; three course ids are sent, so the list count
            // below rises from 2 to 3.
            Assert.Equal("1", c.Post("/Training/CustomGroup/CustomDist.aspx?action=savecustom", new Dictionary<string, string> { { "cgid", cgid }, { "csid", "cs-1,cs-2,cs-3" } }));
            Assert.Matches("仓储岗位</span></td><td style='display:none'>" + cgid + "</td><td[^>]*>入职课程</td><td[^>]*>3</td>", c.Get("/Training/CustomGroup/CustomGroup_List.aspx"));
            Assert.Contains("getppinfo('" + cgid + "')", c.Get("/Training/CustomGroup/postprogre.aspx"));
            // 子组的一行与顶层组同列: 说明在课程数前
            fields["CGName"] = "仓储子岗位"; fields["ddlCGName"] = cgid; fields["CGDescr"] = "子组说明";
            // ddlCGName now holds the parent id instead of "0", which makes this save a child
            // group; its count is 2 because csids still lists the two original courses.
            Assert.Contains("操作成功", MultipartPostBack.Send(c, "/Training/CustomGroup/CustomGroup_Form.aspx", "Save", fields, "FileUpload1", "icon.png", Icon));
            Assert.Matches("仓储子岗位</span></td><td style='display:none'>[^<]+</td><td[^>]*>子组说明</td><td[^>]*>2</td>", c.Get("/Training/CustomGroup/CustomGroup_List.aspx"));
        }
    }
}
