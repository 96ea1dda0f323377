// 列表的共用脚本: 框架的列表 (WinForms.GetListHTML / DataTableToHTML) 写在每个列表之后;
// 自己写列表的页面 (表头同样是 checkAllOff) 在列表之后引用本文件。

// 表头的 "全选" (checkAllOff): 各行的复选框 (name=checkbox) 未全选时全部勾选, 已全选时全部取消
function CheckAllLine() {
    var b = document.getElementsByName('checkbox'), all = b.length > 0;
    for (var i = 0; i < b.length; i++) all = all && b[i].checked;
    for (var i = 0; i < b.length; i++) b[i].checked = !all;
}

// 表头的 "全选" 只有提示 (title): 把提示写成它的文字, 让人看得见
function ShowCheckAll() {
    var l = document.querySelectorAll('label[id=checkAllOff]');
    for (var i = 0; i < l.length; i++) { l[i].innerHTML = l[i].title; l[i].style.cursor = 'pointer'; }
}
ShowCheckAll();
