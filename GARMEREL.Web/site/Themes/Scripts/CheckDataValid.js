// 表单提交前的检查: 代码写出的输入框带 datacol="yes" err="字段名" checkexpession="检查方式"
// (Member/Register.aspx, Training/ExamCompet/compet_Form.aspx 的附加字段)。
// 检查方式: NotNull 不能为空; EmailOrNull 为空或是邮箱; Equal 与 eqvalue 指定名称的字段相同。
// 表单设计器的必填字段 (WinForms 写出 class 带 bitian, 如 Member/Member_From.aspx) 不能为空, 字段名取其前一格的标题。
// 不通过时提示 err 的字段名, 光标停在该字段, 返回 false。
function CheckDataValid(formId) {
  var form = document.getElementById(formId);
  var fields = form.querySelectorAll('[datacol="yes"], .bitian');
  for (var i = 0; i < fields.length; i++) {
    var f = fields[i], check = f.getAttribute('datacol') == 'yes' ? f.getAttribute('checkexpession') : 'NotNull', msg = '';
    var value = f.value == null ? '' : f.value.replace(/^\s+|\s+$/g, '');
    if ((f.type == 'radio' || f.type == 'checkbox') && form.querySelector('[name="' + f.name + '"]:checked') == null) value = '';
    if (check == 'NotNull' && value == '') msg = '不能为空';
    else if (check == 'EmailOrNull' && value != '' && !/^[\w.+-]+@[\w-]+(\.[\w-]+)+$/.test(value)) msg = '格式不正确';
    else if (check == 'Equal' && form.elements[f.getAttribute('eqvalue')] && f.value != form.elements[f.getAttribute('eqvalue')].value) msg = '不一致';
    if (msg != '') {
      alert((f.getAttribute('err') || f.parentNode.previousElementSibling.textContent.replace('*', '')) + msg + '！');
      if (f.type != 'hidden' && f.focus) f.focus();
      return false;
    }
  }
  return true;
}
