/*
 * Drives the mall through HTTP clients from the shared site fixture; each test creates its own
 * data as admin and checks what admins, members and anonymous visitors see. AddProduct and Order
 * are the shared steps, called in that order before any payment. AddProduct posts the multipart
 * product form and recovers the new id by name from the storefront list. Order opens the confirm
 * page, then posts AddOrder.ashx and returns the order id. The payment tests move an order from
 * unpaid to paid, by balance or by a signed notice, and check that refused attempts leave it
 * unpaid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>商城: 店面、订单、支付、商品管理、商城后台、广告、问答、圈子、后台、学分与数据中心</summary>
    [Collection("Site")]
    public class MallTests
    {
        private readonly SiteFixture site;
        public MallTests(SiteFixture site) { this.site = site; }

        /// <summary>管理员在产品表单 (multipart, 与浏览器相同) 新建产品, 从店面产品列表按名称找回它的编号</summary>
        internal static string AddProduct(SiteClient admin, string name, string price, string users, Dictionary<string, string> more = null)
        {
            // Every product gets the same class count and teacher and an "About <name>"
            // description. users, when given, is the "id|kind|name" list of attached entries.
            // Entries in more are copied last, so they can override any of these fields.
            var fields = new Dictionary<string, string> { { "AppendProduct_Name", name }, { "AppendProduct_Price", price }, { "AppendProduct_ClassCount", "12" },
                { "AppendProduct_TeacherName", "Ms Lee" }, { "AppendProduct_Discription", "About " + name } };
            if (users != null) fields["users"] = users;
            if (more != null) foreach (var f in more) fields[f.Key] = f.Value;
            Assert.Contains("操作成功", MultipartPostBack.Send(admin, "/Mall/AppendShop/AppendProductForm.aspx", "Save", fields, "FileUpload1"));
            // The list is searched by the name and the regex needs the id link to be followed
            // directly by it. If the name is not found, the group value is an empty string and
            // that is returned, which is why callers assert it is not empty.
            string list = admin.Get("/Mall/Mall_ProductList.aspx?keyName=" + Uri.EscapeDataString(name));
            return Regex.Match(list, "Mall_ProductInfo.aspx\\?id=([0-9a-f-]{36})\">" + Regex.Escape(name)).Groups[1].Value;
        }

        /// <summary>下单 (确认订单页 -> AddOrder.ashx 网上支付), 返回订单号</summary>
        internal static string Order(SiteClient buyer, string productId, string price)
        {
            // paitem is the quoted id with a trailing comma, and Prcountitem is a matching count
            // list, here one unit; the confirm page must echo the product id before the order is
            // placed.
            string confirm = buyer.Get("/Mall/Mall_Finance_Order.aspx?paitem=" + Uri.EscapeDataString("'" + productId + "',") + "&Prcountitem=1,");
            Assert.Contains(productId, confirm);
            // status 2 places an online-payment order, and the reply body is the new order id.
            // money is sent as given, although the balance test shows the charged total comes from
            // the product price.
            string oid = buyer.Post("/Mall/Order/AddOrder.ashx", new Dictionary<string, string> {
                { "status", "2" }, { "appenditem", "'" + productId + "'," }, { "Prcountitem", "1," }, { "money", price },
                { "shopitem", "" }, { "cwcountitem", "" }, { "shopcountitem", "" } }).Trim();
            Assert.Matches("^[0-9a-f-]{36}$", oid);
            return oid;
        }

        [Fact]
        public void Storefront_ShowsAProductInListSearchAndInfo()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            string id = AddProduct(admin, "Violin Starter", "88", null);
            Assert.NotEqual("", id);

            var visitor = site.NewClient();
            Assert.Contains("Violin Starter", visitor.Get("/Mall/Mall_ProductList.aspx?keyName=Violin"));
            // A search with no hit renders the nodata image instead of a product list.
            Assert.Contains("<img src='/Template/default/Images/nodata.gif'>", visitor.Get("/Mall/Mall_ProductList.aspx?keyName=Trumpet"));
            string info = visitor.Get("/Mall/Mall_ProductInfo.aspx?id=" + id);
            Assert.Contains("Violin Starter", info);
            Assert.Contains("88", info);
            Assert.Contains("About Violin Starter", info);

            // 课程中心的搜索框: 提交时页面的脚本把关键字同时放进 keyName (课程分类名), 只找到名称或分类含关键字的课程
            LearnPagesTests.NewCourse(admin, "Oboe Lessons", "/Resources/Video/intro.mp4", "");
            LearnPagesTests.NewCourse(admin, "Tuba Lessons", "/Resources/Video/intro.mp4", "");
            string found = visitor.Get("/Mall/Mall_CourseCenterList.aspx?keywork=Oboe&keyName=Oboe");
            Assert.Contains(">Oboe Lessons</a>", found);
            Assert.DoesNotContain(">Tuba Lessons</a>", found);
            // 课程分类树: 页面脚本从 GetType.ashx 取分类行, 点分类 (GetClickPrant) 打开该分类的课程
            Assert.Contains("/Template/default_dx/GetType.ashx?typechildId=", visitor.Get("/Mall/Mall_CourseCenterList.aspx"));
            // Reads the category id from the tree row labelled "Type Oboe Lessons", the category
            // named after the course just created.
            string type = Regex.Match(visitor.Get("/Template/default_dx/GetType.ashx?typechildId="), "GetClickPrant\\('([^']+)'\\)\" class=\"folder\">Type Oboe Lessons<").Groups[1].Value;
            Assert.Contains("<h2>课程中心: <a href='/Mall/Mall_List.aspx?typeid=" + type + "'>Type Oboe Lessons</a></h2>", visitor.Get("/Mall/Mall_CourseCenterList.aspx?typeid=" + type));
        }

        [Fact]
        public void Order_IsListedUnpaidWithAPayLink_AndNeedsSignIn()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            string id = AddProduct(admin, "Cello Club", "120", "G-cello|用户工作组|Cello group");
            string oid = Order(admin, id, "120");

            string orders = admin.Get("/Mall/Order/Mall_Finarlce_OrderIList.aspx");
            Assert.Contains("Cello Club", orders);
            Assert.Contains("/Mall/Alipay/Gobuy.aspx?oid=" + oid, orders);
            Assert.Contains("去付款", orders);
            // 页头的购物车件数: GetByCart.ashx 答登录用户购物车里的件数, 未登录不答
            Assert.Contains("/Mall/Order/GetByCart.ashx", orders);
            // Placing an order puts nothing in the cart, so the signed-in count is still 0.
            Assert.Equal("0", admin.Get("/Mall/Order/GetByCart.ashx").Trim());

            var visitor = site.NewClient();
            // An anonymous visitor is sent away from the confirm page. Since the client follows
            // redirects, Last holds the final request, whose path is the site root.
            visitor.Get("/Mall/Mall_Finance_Order.aspx?paitem=" + Uri.EscapeDataString("'" + id + "',") + "&Prcountitem=1,");
            Assert.Equal("/", visitor.Last.RequestMessage.RequestUri.AbsolutePath);
            Assert.Equal("", visitor.Get("/Mall/Order/GetByCart.ashx").Trim());
        }

        [Fact]
        public void BalancePayment_FromTheMobileOrderPageAndTheOrderList_NeedsEnoughBalance()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            string id = AddProduct(admin, "Oud Circle", "120", "G-oud|用户工作组|Oud group");
            // 会员用管理员生成的充值卡 (150) 充值
            admin.PostBack("/Finance/Card/Funance_CardForm.aspx", null, new Dictionary<string, string> { { "Card_BatchNum", "952" }, { "SumCount", "1" }, { "Card_MarkCount", "1" }, { "Card_EndTime", "365" }, { "Card_Money", "150" } });
            // Without a button name the post answers with the generated cards as an Excel sheet.
            // The single card is read from row 1, and the leading apostrophe marking each cell as
            // text is trimmed from the number and the password.
            var card = new HSSFWorkbook(new MemoryStream(admin.Last.Content.ReadAsByteArrayAsync().Result)).GetSheetAt(0).GetRow(1);
            var m = site.NewMember("balanceuser", "Balance Member");
            Assert.Contains("操作成功", m.PostBack("/Finance/Finance_RechargeCard.aspx", "Save", new Dictionary<string, string> {
                { "Card_ID", card.GetCell(0).StringCellValue.TrimStart('\'') }, { "Card_Pwd", card.GetCell(1).StringCellValue.TrimStart('\'') } }));

            // 手机确认订单页的 "余额付款": 页面脚本先下单 (status 2, 答订单号), 再用余额付这笔订单 (status 6)
            string page = m.Get("/Mall/Order/Mall_Finance_Order_m.aspx?paitem=" + Uri.EscapeDataString("'" + id + "',") + "&Prcountitem=1,");
            Assert.Contains("/Mall/Order/AddOrder.ashx", page);
            // This order is paid at once from the 150 balance, leaving 30.
            string paid = Order(m, id, "120");
            // status 6 pays an existing order from the balance and answers 1 on success.
            Assert.Equal("1", m.Post("/Mall/Order/AddOrder.ashx", new Dictionary<string, string> { { "status", "6" }, { "oid", paid } }).Trim());

            // 订单列表里未付订单的 "余额付款" 付同一格 "去付款" 链接里的订单; 余额 (30) 不够时答 5, 订单仍未付
            string unpaid = Order(m, id, "120");
            string orders = m.Get("/Mall/Order/Mall_Finarlce_OrderIList.aspx");
            // The unpaid row carries both the pay link and a balance button for 120.00, while the
            // paid order no longer has a pay link.
            Assert.Contains("Gobuy.aspx?oid=" + unpaid + "'/><strong>去付款</strong></a> <a href=\"javascript:onclickbtn(120.00);\" >余额付款</a>", orders);
            Assert.DoesNotContain("Gobuy.aspx?oid=" + paid, orders);
            Assert.Equal("5", m.Post("/Mall/Order/AddOrder.ashx", new Dictionary<string, string> { { "status", "6" }, { "oid", unpaid } }).Trim());
            // 订单总价按产品价格算, 不按页面传来的金额 (0 元的订单也要付 120)
            Assert.Equal("5", m.Post("/Mall/Order/AddOrder.ashx", new Dictionary<string, string> { { "status", "6" }, { "oid", Order(m, id, "0") } }).Trim());
            // After both refusals the unpaid order is still listed with its pay link.
            Assert.Contains("Gobuy.aspx?oid=" + unpaid, m.Get("/Mall/Order/Mall_Finarlce_OrderIList.aspx"));
        }

        [Fact]
        public void AlipayNotify_RefusedWhileUnpaid_CompletesTheOrderOncePaid()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            string id = AddProduct(admin, "Flute Course", "60", "G-flute|用户工作组|Flute group");
            string oid = Order(admin, id, "60");

            // 去付款: 支付页生成带签名的支付宝请求, 商户订单号为 "A" + 订单号
            string request = admin.PostBack("/Mall/Alipay/Gobuy.aspx?oid=" + oid + "&p=60", "BtnAlipay", new Dictionary<string, string>());
            Assert.Contains("value='A" + oid + "'", request);

            // A SortedDictionary keeps the parameters in key order. The signature is computed over
            // these entries before sign and sign_type are added.
            var notify = new SortedDictionary<string, string> {
                { "out_trade_no", "A" + oid }, { "trade_no", "T" + oid.Substring(0, 8) }, { "trade_status", "TRADE_SUCCESS" },
                { "total_fee", "60" }, { "price", "60" }, { "notify_id", "n1" } };
            notify["sign"] = Com.Alipay.Submit.BuildMysign(notify);
            notify["sign_type"] = "MD5";
            var gateway = site.NewClient();
            // Although the signature matches, the notice is answered with fail because the payment
            // ledger has not yet been marked for "A" + oid.
            Assert.StartsWith("fail", gateway.Post("/Mall/Alipay/notify_url.aspx", notify));
            // PayPal 的通知: PayPal 没发过它, 校验 (替身 stubs/PayPal) 答 INVALID, 不记付款
            gateway.Post("/Mall/Alipay/notify_url_paypal.aspx", new Dictionary<string, string> { { "invoice", "A" + oid }, { "mc_fee", "60" }, { "payment_fee", "60" } });
            // PayPal 带买家回来的返回页: PayPal 校验不过, 不记付款
            Assert.DoesNotContain("付款成功", gateway.Get("/Mall/Alipay/returnurl_paypail.aspx?order_id=A" + oid + "&responseEnvelope.ack=Success&total_fee=60"));
            Assert.Contains("/Mall/Alipay/Gobuy.aspx?oid=" + oid, admin.Get("/Mall/Order/Mall_Finarlce_OrderIList.aspx"));

            // Records "A" + oid as paid in the payment ledger; after this, the same signed Alipay
            // notice is accepted.
            Com.Alipay.PaymentLedger.MarkPaid("A" + oid);
            // 校验通过但付款未完成 (Pending) 的 PayPal 通知: 不记付款
            gateway.Post("/Mall/Alipay/notify_url_paypal.aspx", new Dictionary<string, string> { { "invoice", "A" + oid }, { "mc_fee", "60" }, { "payment_fee", "60" }, { "payment_status", "Pending" }, { "receiver_email", "" } });
            Assert.Contains("/Mall/Alipay/Gobuy.aspx?oid=" + oid, admin.Get("/Mall/Order/Mall_Finarlce_OrderIList.aspx"));
            // The identical notice, sent again after marking, now answers success, and the order
            // leaves the unpaid state.
            Assert.Equal("success", gateway.Post("/Mall/Alipay/notify_url.aspx", notify).Trim());
            string orders = admin.Get("/Mall/Order/Mall_Finarlce_OrderIList.aspx");
            Assert.Contains("Flute Course", orders);
            Assert.DoesNotContain("Gobuy.aspx?oid=" + oid, orders);
            Assert.Contains("已付款", orders);
            // 支付宝把买家带回 return_url (GET, 参数与签名同通知): 订单仍为已付
            Assert.Contains("付款成功", admin.Get("/Mall/Alipay/return_url.aspx?" + new FormUrlEncodedContent(notify).ReadAsStringAsync().Result));
            Assert.Matches("<strong>Flute Course</strong></td>  <td >[^<]*</td>  <td>已付款</td>", admin.Get("/Mall/Order/Mall_Finarlce_OrderIList.aspx"));
        }

        [Fact]
        public void ShopItemAndProduct_AreSavedAndListedInAdminAndShop()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            // 产品种类: 编号由表单填写 (文字), 保存后作为上级种类列出
            Assert.Contains("操作成功", admin.PostBack("/Warehouse/ProductsType_Form.aspx", "Save", new Dictionary<string, string> { { "PT_FID", "" }, { "PT_ID", "PT01" }, { "PT_Name", "Strings" } }));
            // The type id is typed into the form, and the saved type then appears as a parent
            // option on a new form.
            Assert.Contains("<option value=\"PT01\">Strings</option>", admin.Get("/Warehouse/ProductsType_Form.aspx"));
            string page = admin.Get("/Mall/AppendShop/AppendShopForm.aspx");
            // KeyF is the new item's key, issued by the form page. Both the photo upload and the
            // save use it, so the photo belongs to this item.
            string key = Regex.Match(page, "name=\"KeyF\" value=\"([^\"]+)\"").Groups[1].Value;
            // 物品图片: 页面脚本把选的文件连同物品主键发给 AddAppendPhoto.ashx (Loadcontrol 为文件域名称); 不是图片答 3
            Func<string, byte[], string> upload = (name, data) =>
            {
                var photo = new MultipartFormDataContent();
                photo.Add(new ByteArrayContent(System.Text.Encoding.ASCII.GetBytes(key)), "Key");
                photo.Add(new ByteArrayContent(System.Text.Encoding.ASCII.GetBytes("ShopPhotoFile")), "Loadcontrol");
                photo.Add(new ByteArrayContent(data), "ShopPhotoFile", name);
                return admin.Post("/Mall/AppendShop/AddAppendPhoto.ashx", photo).Trim();
            };
            Assert.Contains("/Mall/AppendShop/AddAppendPhoto.ashx", page);
            Assert.Equal("3", upload("stand.txt", System.Text.Encoding.UTF8.GetBytes("not a picture")));
            // The same call with this byte string under a .png name is accepted and answers 1.
            Assert.Equal("1", upload("stand.png", Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==")));
            // HiddenFields copies the page's hidden inputs, and the item fields are then set on
            // top of them.
            var form = SiteClient.HiddenFields(page);
            form["KeyF"] = key;
            form["ShopWare_Name"] = "Music Stand";
            form["ShopWare_Price"] = "35";
            form["ShopWare_Unit"] = "元";
            form["ShopWare_Dispatching"] = "1";
            form["ShopWare_City"] = "Sydney";
            form["ShopWare_Discription"] = "Foldable stand";
            // 扩展属性: "添加属性" 加的行由页面脚本 (setAppend) 在保存前写成 AppendProperty_value "控件名|值;..."
            form["AppendProperty_value"] = "Pfunction1|产地;typeid1|1;value1|Hangzhou";
            // AddAppendShop.ashx answers 1 when the item is saved.
            Assert.Equal("1", admin.Post("/Mall/AppendShop/AddAppendShop.ashx", form).Trim());

            string list = admin.PostBack("/Mall/AppendShop/AppendShopList.aspx", "lbtSearch", new Dictionary<string, string> { { "Searchwhere", "ShopWare_Name" }, { "txt_Search", "Stand" } });
            // Exactly one row matches "Stand", and its checkbox value is the item key.
            Assert.Single(Regex.Matches(list, "name=\"checkbox\""));
            Assert.Contains("value=" + key + ">", list);
            // 店面的关键字搜索只列名称含关键字的物品
            form["KeyF"] = Regex.Match(admin.Get("/Mall/AppendShop/AppendShopForm.aspx"), "name=\"KeyF\" value=\"([^\"]+)\"").Groups[1].Value;
            form["ShopWare_Name"] = "Harp Strings";
            Assert.Equal("1", admin.Post("/Mall/AppendShop/AddAppendShop.ashx", form).Trim());
            Assert.Contains("id=" + key + "\">Music Stand</a> 35 元</li>    <div class='clear'></div></ul><div class=\"pagedown\"><span class=\"pageinfo\">共 1 条", site.NewClient().Get("/Mall/Mall_AppendShopList.aspx?keywork=Stand"));
            string info = site.NewClient().Get("/Mall/Mall_AppendShopInfo.aspx?id=" + key);
            Assert.Contains("Music Stand", info);
            Assert.Contains("Foldable stand", info);
            Assert.Contains("<li>产地: Hangzhou</li>", info);
            // The uploaded picture is shown under a generated 200x200 file name.
            Assert.Matches("<img id='\\d+' style='display:block;' src='/Resources/Img/200x200_\\d+\\.png'", info);
            // 物品表单列出已有图片, 删除: 页面脚本把图片编号 (Key) 发给 DeleteAppendPhoto.ashx (答 1); 店面不再显示它
            string shopEdit = admin.Get("/Mall/AppendShop/AppendShopForm.aspx?Key=" + key);
            string photoId = Regex.Match(shopEdit, "onclick=\"return delPhoto\\('(\\d+)'\\)\">删除</a>").Groups[1].Value;
            Assert.NotEqual("1", site.NewClient().Post("/Mall/AppendShop/DeleteAppendPhoto.ashx", new Dictionary<string, string> { { "Key", photoId } }).Trim()); // 没登录: 不删
            Assert.Equal("1", admin.Post("/Mall/AppendShop/DeleteAppendPhoto.ashx", new Dictionary<string, string> { { "Key", photoId } }).Trim());
            info = site.NewClient().Get("/Mall/Mall_AppendShopInfo.aspx?id=" + key);
            Assert.Contains("Music Stand", info);
            Assert.DoesNotContain("<img id='" + photoId + "'", info);

            // 商品的直播: 表单的 "选择直播" 列出 GetLive.ashx 的直播, 勾选的直播 (checkbox_le "序号|编号", checkbox_name_le_序号) 随商品保存
            var live = new Dictionary<string, string> { { "LiveTelecast_Name", "Harp live" }, { "LiveTelecast_StartDate", DateTime.Now.AddDays(1).ToString("yyyy-MM-dd 09:00") }, { "LiveTelecast_IsOpen", "1" }, { "LiveTelecast_MaxCount", "50" } };
            Assert.Contains("操作成功", admin.PostBack("/LiveTelecast/LiveTelecast_Form.aspx", "Save", live));
            // GetLive.ashx rows call setcs with the live id and name; the id is taken from the row
            // named Harp live.
            string liveId = Regex.Match(admin.Get("/Mall/AppendShop/GetLive.ashx?page=1&key="), "setcs\\(this,'([^']+)','Harp live'").Groups[1].Value;
            // The index 1 in checkbox_le "1|id" points at checkbox_name_le_1, which carries the
            // live's name.
            AddProduct(admin, "Harp Pack", "300", null, new Dictionary<string, string> { { "checkbox_le", "1|" + liveId }, { "checkbox_name_le_1", "Harp live" } });
            string products = admin.Get("/Mall/AppendShop/AppendProductList.aspx");
            Assert.Contains("Harp Pack", products);
            // 修改 (列表的 edit: 选中行的主键): 表单带出价格 300 (数据库给 300.00)
            string product = Regex.Match(products, "value=\"([^\"]+)\" name=\"checkbox\" /></td><td>Harp Pack").Groups[1].Value;
            string edit = admin.Get("/Mall/AppendShop/AppendProductForm.aspx?key=" + product);
            Assert.Contains("id=\"AppendProduct_Price\" type=\"text\" value=\"300\"", edit);
            Assert.Contains("addLive('" + liveId + "','Harp live');", edit);
            // 产品里的商品: 表单的 "查询商品" 取 GetAppendShop.ashx 的行, 点行 (SelectShop) 把 "编号|商品|名称" 加进 users 随产品保存
            Assert.Contains("/Mall/AppendShop/GetAppendShop.ashx?key=", edit);
            Assert.Contains("SelectShop('" + key + "','Music Stand')", admin.Get("/Mall/AppendShop/GetAppendShop.ashx?key=Stand"));
            // users holds "key|商品|name" for the Music Stand item, so the product page shows that
            // item's description and the edit form selects it again.
            string pack = AddProduct(admin, "Stand Pack", "50", key + "|商品|Music Stand");
            Assert.Contains("Foldable stand", site.NewClient().Get("/Mall/Mall_ProductInfo.aspx?id=" + pack));
            Assert.Contains("SelectShop('" + key + "','Music Stand');", admin.Get("/Mall/AppendShop/AppendProductForm.aspx?key=" + pack));
        }

        [Fact]
        public void News_NeedsTitle_IsListedInAdminAndStorefront()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            var news = new Dictionary<string, string> { { "N_title", "" }, { "N_type", "1" }, { "N_Author", "Office" }, { "N_Source", "Site" }, { "N_Recommend", "0" }, { "N_Number", "0" }, { "mate", "" }, { "N_cantent", "Concert on Friday" } };
            // With an empty title the save is refused with the empty-field message; the same
            // fields with a title are then added.
            Assert.Contains("不允许存在空项", MultipartPostBack.Send(admin, "/Mall/Admin/New_Form.aspx", "Save", news, "FileUpload1"));
            news["N_title"] = "Spring concert";
            Assert.Contains("增加成功", MultipartPostBack.Send(admin, "/Mall/Admin/New_Form.aspx", "Save", news, "FileUpload1"));
            Assert.Contains("Spring concert", admin.Get("/Mall/Admin/New_List.aspx"));
            Assert.Contains("Spring concert", site.NewClient().Get("/Mall/Nlist.aspx"));

            var link = new Dictionary<string, string> { { "title", "Partner school" }, { "link", "http://partner.example" }, { "Sort", "1" } };
            // The saved link is rendered on the storefront index as an anchor that opens in a new
            // window.
            Assert.Contains("操作成功", MultipartPostBack.Send(admin, "/Mall/Admin/Link_Form.aspx", "Save", link, "FileUpload1"));
            Assert.Contains("<a href=\"http://partner.example\" target=\"_blank\">Partner school</a>", site.NewClient().Get("/Mall/Mall_Index.aspx"));

            // 商城课件 (菜单): 按课件名称查
            string cs = LearnPagesTests.NewCourse(admin, "Mall Violin", "/Resources/Video/intro.mp4", "");
            // like 1 with getby Violin filters courseware by name. The matching row must show the
            // course id, name and category, and no cell starting with Safety may appear.
            string found = admin.PostBack("/Mall/Admin/Mall_Courseware.aspx", null, new Dictionary<string, string> { { "like", "1" }, { "getby", "Violin" } });
            Assert.Contains("value=\"" + cs + "\" name=\"checkbox\" /></td><td>Mall Violin</td><td>Type Mall Violin</td>", found);
            Assert.DoesNotContain("<td>Safety", found);
        }

        [Fact]
        public void Advert_IsListed_AndEachClickIsCountedAndRedirected()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            // AD_Href has no scheme and points back at this site's storefront index on the fixture
            // port, so following the click stays on the test server.
            var ad = new Dictionary<string, string> { { "AD_Size", "300*100" }, { "AD_EndTime", "2030-01-01" }, { "AD_Order", "5" },
                { "AD_Href", "127.0.0.1:" + SiteFixture.Port + "/Mall/Mall_Index.aspx" }, { "AD_Explain", "Summer sale" } };
            Assert.Contains("操作成功", MultipartPostBack.Send(admin, "/Mall/AD/Mall_ADForm.aspx", "Save", ad, "FileUpload1"));
            string list = admin.Get("/Mall/AD/Mall_ADList.aspx");
            string id = Regex.Match(list, "value=\"([0-9a-f-]{36})\" name=\"checkbox\" /></td><td>Summer sale</td>").Groups[1].Value;
            // After the description, the columns show the order 5 and a click count of 0.
            Assert.Contains("<td>5</td><td>0</td>", list);

            // 店面首页显示广告, 点击经 ClickCount.ashx 计数后转到广告地址
            var visitor = site.NewClient();
            Assert.Contains("<a href=\"/Mall/AD/ClickCount.ashx?id=" + id + "\">", visitor.Get("/Mall/Mall_Index.aspx"));
            // The click handler counts the click and redirects. Last holds the followed request,
            // whose path ends at the advert's target, and the count becomes 1.
            visitor.Get("/Mall/AD/ClickCount.ashx?id=" + id);
            Assert.EndsWith("/Mall/Mall_Index.aspx", visitor.Last.RequestMessage.RequestUri.AbsolutePath);
            Assert.Contains("<td>5</td><td>1</td>", admin.Get("/Mall/AD/Mall_ADList.aspx"));
        }

        [Fact]
        public void QAType_RefusesSpecialCharacters_IsListed_AndAnsweringNeedsSignIn()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            var type = new Dictionary<string, string> { { "QAType_Name", "Piano a/b" }, { "QAType_Order", "1" }, { "QAType_PrantId", "" } };
            // A name containing a slash is refused; the plain name is saved next.
            Assert.Contains("分类名称不能包含", MultipartPostBack.Send(admin, "/Mall/QA/QAType_Form.aspx", "Save", type, "FileUpload1"));
            type["QAType_Name"] = "Piano questions";
            Assert.Contains("操作成功", MultipartPostBack.Send(admin, "/Mall/QA/QAType_Form.aspx", "Save", type, "FileUpload1"));
            Assert.Contains("Piano questions", admin.Get("/Mall/QA/QAType_List.aspx"));
            var visitor = site.NewClient();
            Assert.Contains("Piano questions", visitor.Get("/Mall/QA/QA_Index.aspx"));
            // 商城首页的最新问答取自 GetQA.ashx (按页答 totalCount 和 qalist; 程序里没有提问的页面, 没有问答)
            const string qa = "/Mall/QA/GetQA.ashx?PageIndex=1&PageSize=5&orderfile=QA_CreateDate&ordertype=desc&sqlwhere=";
            Assert.Contains(qa, visitor.Get("/Mall/Mall_Index.aspx"));
            // With no questions, the reply is a total of 0 and an empty list string.
            Assert.Equal("{\"totalCount\":0,\"qalist\":\"[]\"}", visitor.Get(qa).Trim());
            // An answer posted without signing in is answered with 2.
            Assert.Equal("2", visitor.Post("/Mall/QA/AddPRINOVIO_QADetail.ashx", new Dictionary<string, string> { { "qaid", "q1" }, { "content", "Practise daily" } }).Trim());
        }
    }
}
