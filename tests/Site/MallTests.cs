using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>商城 (J38-J48): 店面、订单、支付、商品管理、商城后台、广告、问答、圈子、后台、学分与数据中心</summary>
    [Collection("Site")]
    public class MallTests
    {
        private readonly SiteFixture site;
        public MallTests(SiteFixture site) { this.site = site; }

        /// <summary>管理员在产品表单 (multipart, 与浏览器相同) 新建产品, 从店面产品列表按名称找回它的编号</summary>
        private static string AddProduct(SiteClient admin, string name, string price, string users)
        {
            var fields = new Dictionary<string, string> { { "AppendProduct_Name", name }, { "AppendProduct_Price", price }, { "AppendProduct_ClassCount", "12" },
                { "AppendProduct_TeacherName", "Ms Lee" }, { "AppendProduct_Discription", "About " + name } };
            if (users != null) fields["users"] = users;
            Assert.Contains("操作成功", MultipartPostBack.Send(admin, "/Mall/AppendShop/AppendProductForm.aspx", "Save", fields, "FileUpload1"));
            string list = admin.Get("/Mall/Mall_ProductList.aspx?keyName=" + Uri.EscapeDataString(name));
            return Regex.Match(list, "Mall_ProductInfo.aspx\\?id=([0-9a-f-]{36})\">" + Regex.Escape(name)).Groups[1].Value;
        }

        /// <summary>下单 (确认订单页 -> AddOrder.ashx 网上支付), 返回订单号</summary>
        private static string Order(SiteClient buyer, string productId, string price)
        {
            string confirm = buyer.Get("/Mall/Mall_Finance_Order.aspx?paitem=" + Uri.EscapeDataString("'" + productId + "',") + "&Prcountitem=1,");
            Assert.Contains(productId, confirm);
            string oid = buyer.Post("/Mall/Order/AddOrder.ashx", new Dictionary<string, string> {
                { "status", "2" }, { "appenditem", "'" + productId + "'," }, { "Prcountitem", "1," }, { "money", price },
                { "shopitem", "" }, { "cwcountitem", "" }, { "shopcountitem", "" } }).Trim();
            Assert.Matches("^[0-9a-f-]{36}$", oid);
            return oid;
        }

        [Fact]
        public void J38_Storefront_ShowsAProductInListSearchAndInfo()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            string id = AddProduct(admin, "Violin Starter", "88", null);
            Assert.NotEqual("", id);

            var visitor = site.NewClient();
            Assert.Contains("Violin Starter", visitor.Get("/Mall/Mall_ProductList.aspx?keyName=Violin"));
            Assert.DoesNotContain("Violin Starter", visitor.Get("/Mall/Mall_ProductList.aspx?keyName=Trumpet"));
            string info = visitor.Get("/Mall/Mall_ProductInfo.aspx?id=" + id);
            Assert.Contains("Violin Starter", info);
            Assert.Contains("88", info);
            Assert.Contains("About Violin Starter", info);
            Assert.False(SiteClient.IsServerError(visitor.Last, visitor.Get("/Mall/Mall_Teacher.aspx")));
        }

        [Fact]
        public void J39_Order_IsListedUnpaidWithAPayLink_AndNeedsSignIn()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            string id = AddProduct(admin, "Cello Club", "120", "G-cello|用户工作组|Cello group");
            string oid = Order(admin, id, "120");

            string orders = admin.Get("/Mall/Order/Mall_Finarlce_OrderIList.aspx");
            Assert.Contains("Cello Club", orders);
            Assert.Contains("/Mall/Alipay/Gobuy.aspx?oid=" + oid, orders);
            Assert.Contains("去付款", orders);

            var visitor = site.NewClient();
            visitor.Get("/Mall/Mall_Finance_Order.aspx?paitem=" + Uri.EscapeDataString("'" + id + "',") + "&Prcountitem=1,");
            Assert.DoesNotContain("Mall_Finance_Order", visitor.Last.RequestMessage.RequestUri.AbsolutePath);
        }

        [Fact]
        public void J40_AlipayNotify_RefusedWhileUnpaid_CompletesTheOrderOncePaid()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            string id = AddProduct(admin, "Flute Course", "60", "G-flute|用户工作组|Flute group");
            string oid = Order(admin, id, "60");

            // 去付款: 支付页生成带签名的支付宝请求, 商户订单号为 "A" + 订单号
            string request = admin.PostBack("/Mall/Alipay/Gobuy.aspx?oid=" + oid + "&p=60", "BtnAlipay", new Dictionary<string, string>());
            Assert.Contains("value='A" + oid + "'", request);

            var notify = new SortedDictionary<string, string> {
                { "out_trade_no", "A" + oid }, { "trade_no", "T" + oid.Substring(0, 8) }, { "trade_status", "TRADE_SUCCESS" },
                { "total_fee", "60" }, { "price", "60" }, { "notify_id", "n1" } };
            notify["sign"] = Com.Alipay.Submit.BuildMysign(notify);
            notify["sign_type"] = "MD5";
            var gateway = site.NewClient();
            Assert.StartsWith("fail", gateway.Post("/Mall/Alipay/notify_url.aspx", notify));
            // PayPal 的通知: PayPal 没发过它, 校验 (替身 stubs/PayPal) 答 INVALID, 页面照常回答, 不记付款
            string paypal = gateway.Post("/Mall/Alipay/notify_url_paypal.aspx", new Dictionary<string, string> { { "invoice", "A" + oid }, { "mc_fee", "60" }, { "payment_fee", "60" } });
            Assert.False(SiteClient.IsServerError(gateway.Last, paypal));
            Assert.Contains("/Mall/Alipay/Gobuy.aspx?oid=" + oid, admin.Get("/Mall/Order/Mall_Finarlce_OrderIList.aspx"));

            Com.Alipay.PaymentLedger.MarkPaid("A" + oid);
            Assert.Contains("付款成功", gateway.Post("/Mall/Alipay/notify_url.aspx", notify));
            string orders = admin.Get("/Mall/Order/Mall_Finarlce_OrderIList.aspx");
            Assert.Contains("Flute Course", orders);
            Assert.DoesNotContain("Gobuy.aspx?oid=" + oid, orders);
            Assert.Contains("已付款", orders);
        }

        [Fact]
        public void J41_ShopItemAndProduct_AreSavedAndListedInAdminAndShop()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            string page = admin.Get("/Mall/AppendShop/AppendShopForm.aspx");
            string key = Regex.Match(page, "name=\"KeyF\" value=\"([^\"]+)\"").Groups[1].Value;
            var form = SiteClient.HiddenFields(page);
            form["KeyF"] = key;
            form["ShopWare_Name"] = "Music Stand";
            form["ShopWare_Price"] = "35";
            form["ShopWare_Unit"] = "元";
            form["ShopWare_Dispatching"] = "1";
            form["ShopWare_City"] = "Sydney";
            form["ShopWare_Discription"] = "Foldable stand";
            Assert.Equal("1", admin.Post("/Mall/AppendShop/AddAppendShop.ashx", form).Trim());

            string list = admin.PostBack("/Mall/AppendShop/AppendShopList.aspx", "lbtSearch", new Dictionary<string, string> { { "Searchwhere", "ShopWare_Name" }, { "txt_Search", "Stand" } });
            Assert.Single(Regex.Matches(list, "name=\"checkbox\""));
            Assert.Contains("value=" + key + ">", list);
            string info = site.NewClient().Get("/Mall/Mall_AppendShopInfo.aspx?id=" + key);
            Assert.Contains("Music Stand", info);
            Assert.Contains("Foldable stand", info);

            AddProduct(admin, "Harp Pack", "300", null);
            string products = admin.Get("/Mall/AppendShop/AppendProductList.aspx");
            Assert.Contains("Harp Pack", products);
            // 修改 (列表的 edit: 选中行的主键): 表单带出价格 300 (数据库给 300.00)
            string product = Regex.Match(products, "value=\"([^\"]+)\" name=\"checkbox\" /></td><td>Harp Pack").Groups[1].Value;
            Assert.Contains("id=\"AppendProduct_Price\" type=\"text\" value=\"300\"", admin.Get("/Mall/AppendShop/AppendProductForm.aspx?key=" + product));
        }

        [Fact]
        public void J42_News_NeedsTitle_IsListedInAdminAndStorefront()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            var news = new Dictionary<string, string> { { "N_title", "" }, { "N_type", "1" }, { "N_Author", "Office" }, { "N_Source", "Site" }, { "N_Recommend", "0" }, { "N_Number", "0" }, { "mate", "" }, { "N_cantent", "Concert on Friday" } };
            Assert.Contains("不允许存在空项", MultipartPostBack.Send(admin, "/Mall/Admin/New_Form.aspx", "Save", news, "FileUpload1"));
            news["N_title"] = "Spring concert";
            Assert.Contains("增加成功", MultipartPostBack.Send(admin, "/Mall/Admin/New_Form.aspx", "Save", news, "FileUpload1"));
            Assert.Contains("Spring concert", admin.Get("/Mall/Admin/New_List.aspx"));
            Assert.Contains("Spring concert", site.NewClient().Get("/Mall/Nlist.aspx"));

            var link = new Dictionary<string, string> { { "title", "Partner school" }, { "link", "http://partner.example" }, { "Sort", "1" } };
            Assert.Contains("操作成功", MultipartPostBack.Send(admin, "/Mall/Admin/Link_Form.aspx", "Save", link, "FileUpload1"));
        }

        [Fact]
        public void J43_Advert_IsListed_AndEachClickIsCountedAndRedirected()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            var ad = new Dictionary<string, string> { { "AD_Size", "300*100" }, { "AD_EndTime", "2030-01-01" }, { "AD_Order", "5" },
                { "AD_Href", "127.0.0.1:" + SiteFixture.Port + "/Mall/Mall_Index.aspx" }, { "AD_Explain", "Summer sale" } };
            Assert.Contains("操作成功", MultipartPostBack.Send(admin, "/Mall/AD/Mall_ADForm.aspx", "Save", ad, "FileUpload1"));
            string list = admin.Get("/Mall/AD/Mall_ADList.aspx");
            string id = Regex.Match(list, "value=\"([0-9a-f-]{36})\" name=\"checkbox\" /></td><td>Summer sale</td>").Groups[1].Value;
            Assert.Contains("<td>5</td><td>0</td>", list);

            var visitor = site.NewClient();
            visitor.Get("/Mall/AD/ClickCount.ashx?id=" + id);
            Assert.EndsWith("/Mall/Mall_Index.aspx", visitor.Last.RequestMessage.RequestUri.AbsolutePath);
            Assert.Contains("<td>5</td><td>1</td>", admin.Get("/Mall/AD/Mall_ADList.aspx"));
        }

        [Fact]
        public void J44_QAType_RefusesSpecialCharacters_IsListed_AndAnsweringNeedsSignIn()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            var type = new Dictionary<string, string> { { "QAType_Name", "Piano a/b" }, { "QAType_Order", "1" }, { "QAType_PrantId", "" } };
            Assert.Contains("分类名称不能包含", MultipartPostBack.Send(admin, "/Mall/QA/QAType_Form.aspx", "Save", type, "FileUpload1"));
            type["QAType_Name"] = "Piano questions";
            Assert.Contains("操作成功", MultipartPostBack.Send(admin, "/Mall/QA/QAType_Form.aspx", "Save", type, "FileUpload1"));
            Assert.Contains("Piano questions", admin.Get("/Mall/QA/QAType_List.aspx"));
            var visitor = site.NewClient();
            Assert.Contains("Piano questions", visitor.Get("/Mall/QA/QA_Index.aspx"));
            Assert.Equal("2", visitor.Post("/Mall/QA/AddPRINOVIO_QADetail.ashx", new Dictionary<string, string> { { "qaid", "q1" }, { "content", "Practise daily" } }).Trim());
        }
    }
}
