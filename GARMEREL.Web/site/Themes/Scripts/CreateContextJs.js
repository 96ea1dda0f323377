// 列表的共用脚本: 框架的列表 (WinForms.GetListHTML / DataTableToHTML) 写在每个列表之后;
// 自己写列表的页面 (表头同样是 checkAllOff) 在列表之后引用本文件。
// 代码写出的调用 (showTipsMsg, mathshow, CowTabPage) 也在这里, 用到它们的页面在 head 里引用本文件。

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

// 代码写出的提示 (showTipsMsg(文字, 毫秒, 图标)) 用对话框显示
function showTipsMsg(msg) { alert(msg); }

// 问答题的 "插入公式" (代码写出的链接调它): 输入的公式由 gs/Mathtohtml.ashx 存成公式页 (/Resources/math/),
// 答案框 wd_题号 里插入该页; 答案框随即报 change, 答题即存的页面 (作业) 照常存下这道题
function mathshow(id) {
    var m = prompt("公式", ""); if (!m) return;
    var x = new XMLHttpRequest();
    x.open("POST", "/Training/TrainingTest/gs/Mathtohtml.ashx", true);
    x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
    x.onload = function () {
        if (x.responseText.indexOf("math_") != 0) { alert(x.responseText); return; }
        var t = document.getElementById("wd_" + id);
        t.value += '<iframe src="/Resources/math/' + x.responseText + '" frameborder="0"></iframe>';
        t.dispatchEvent(new Event("change", { bubbles: true }));
    };
    x.send("math=" + encodeURIComponent(m));
}

// 培训计划/培养计划表单的课程列表翻页 (GetCourseware.ashx 写出的上一页/下一页): 表单自己的 load 把列表放进 csPick
function CowTabPage(page, key) { load("/Training/plan/GetCourseware.ashx?page=" + page + "&key=" + encodeURIComponent(key || ""), "csPick"); }
