<%@ Application Language="C#" %>
<script runat="server">
    // 记下最近一次未处理的错误, 由错误页 /Error/ErrorPage.aspx 显示 (Application["error"])
    void Application_Error(object sender, EventArgs e)
    {
        Exception ex = Server.GetLastError();
        if (ex == null) return;
        if (ex is HttpUnhandledException && ex.InnerException != null) ex = ex.InnerException;
        Application["error"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + Request.RawUrl + ": " + ex.GetType().Name + ": " + ex.Message;
    }
</script>
