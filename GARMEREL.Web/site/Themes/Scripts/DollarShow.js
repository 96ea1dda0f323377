// 表单页代码写出的回显脚本只用 $('#id').show() (直播信息页出错时 $("#mask").show()): 这些页面在 head 里、自己的脚本之前引用本文件
function $(sel) { var e = document.querySelector(sel); return { show: function () { if (e) e.style.display = ""; } }; }
