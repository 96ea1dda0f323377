/*
 * Copies values between ASP.NET form controls and a Hashtable keyed by control ID, and builds HTML
 * for custom form fields. GetWebControls and SetWebControls both walk the control tree through
 * AllControls and use case-insensitive keys, so a column name matches a control ID whatever its
 * case. The two directions share conventions that let a form round-trip. Check boxes read and
 * write "1"/"0", multi-selects are comma-joined by SelectedValues and split again by SelectValues,
 * radio buttons are keyed by group name, and ToText turns stored values into the strings the
 * controls take. GetControlProperty is separate and only assembles markup strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RM.Common.DotNetUI
{
    /// <summary>
    /// 表单控件与 Hashtable 互相绑定: 控件 ID 对应 Hashtable 的键 (一般是表的列名, 不分大小写)
    /// </summary>
    public static class ControlBindHelper
    {
        /// <summary>
        /// 取页面 (或容器) 内所有输入控件的值: 键为控件 ID (单选按钮为组名)。
        /// 文本框、隐藏域、文本区、下拉框 (多选时值以逗号连接)、复选框 ("1"/"0")、单选按钮 (选中者的值)。
        /// 按钮、文件上传、图片按钮不取。
        /// </summary>
        public static Hashtable GetWebControls(Control page)
        {
            // The case-insensitive comparer lets callers look up a value by column name in any
            // case.
            Hashtable ht = new Hashtable(StringComparer.OrdinalIgnoreCase);
            // Controls are visited in document order; when two controls share an ID in different
            // naming containers, the later one overwrites the earlier value.
            foreach (Control control in AllControls(page))
            {
                if (string.IsNullOrEmpty(control.ID))
                {
                    continue;
                }
                // The order of these type tests matters: HTML radio buttons, check boxes and
                // button, file and image inputs all derive from HtmlInputControl, so they must be
                // caught before the general input branch.
                if (control is HtmlInputRadioButton)
                {
                    HtmlInputRadioButton radio = (HtmlInputRadioButton)control;
                    if (radio.Checked)
                    {
                        // Only the checked button writes, under its group name, so a group with
                        // nothing chosen has no key at all.
                        ht[string.IsNullOrEmpty(radio.Name) ? radio.ID : radio.Name] = radio.Value;
                    }
                }
                else if (control is HtmlInputCheckBox)
                {
                    ht[control.ID] = ((HtmlInputCheckBox)control).Checked ? "1" : "0";
                }
                else if (control is HtmlInputButton || control is HtmlInputFile || control is HtmlInputImage)
                {
                    continue;
                }
                else if (control is HtmlInputControl)
                {
                    ht[control.ID] = ((HtmlInputControl)control).Value;
                }
                else if (control is HtmlTextArea)
                {
                    ht[control.ID] = ((HtmlTextArea)control).Value;
                }
                else if (control is HtmlSelect)
                {
                    HtmlSelect select = (HtmlSelect)control;
                    // A multiple select with items A, B and C, where A and C are selected, yields
                    // "A,C".
                    ht[control.ID] = select.Multiple ? SelectedValues(select.Items) : select.Value;
                }
                else if (control is TextBox)
                {
                    ht[control.ID] = ((TextBox)control).Text;
                }
                else if (control is HiddenField)
                {
                    ht[control.ID] = ((HiddenField)control).Value;
                }
                else if (control is RadioButton)
                {
                    // RadioButton derives from CheckBox, so it is tested first; the stored value
                    // is the ID of the checked button, not a text value.
                    RadioButton radio = (RadioButton)control;
                    if (radio.Checked)
                    {
                        ht[string.IsNullOrEmpty(radio.GroupName) ? radio.ID : radio.GroupName] = radio.ID;
                    }
                }
                else if (control is CheckBox)
                {
                    ht[control.ID] = ((CheckBox)control).Checked ? "1" : "0";
                }
                else if (control is CheckBoxList || control is ListBox)
                {
                    // CheckBoxList and ListBox are tested before the general ListControl branch
                    // because they can hold several selections; DropDownList and RadioButtonList
                    // fall to the single-value branch below.
                    ht[control.ID] = SelectedValues(((ListControl)control).Items);
                }
                else if (control is ListControl)
                {
                    ht[control.ID] = ((ListControl)control).SelectedValue;
                }
            }
            return ht;
        }

        /// <summary>
        /// 把 Hashtable 的值填进 ID 与键相同 (不分大小写) 的控件; 标签 (Label/Literal) 也填。
        /// 日期只有日期部分时写成 yyyy-MM-dd, 否则 yyyy-MM-dd HH:mm:ss。
        /// </summary>
        public static void SetWebControls(Control page, Hashtable ht)
        {
            if (page == null || ht == null || ht.Count == 0)
            {
                return;
            }
            // Keys are copied into a case-insensitive dictionary so matching does not depend on
            // the comparer the caller's Hashtable was built with; keys that differ only in case
            // collapse to the last one seen.
            Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (DictionaryEntry entry in ht)
            {
                values[Convert.ToString(entry.Key)] = entry.Value;
            }
            foreach (Control control in AllControls(page))
            {
                if (string.IsNullOrEmpty(control.ID))
                {
                    continue;
                }
                object raw;
                // Radio buttons are handled before the ID lookup because their key is the group
                // name; every button in the group is updated, checked if its value matches and
                // unchecked otherwise.
                if (control is HtmlInputRadioButton)
                {
                    HtmlInputRadioButton radio = (HtmlInputRadioButton)control;
                    if (values.TryGetValue(string.IsNullOrEmpty(radio.Name) ? radio.ID : radio.Name, out raw))
                    {
                        radio.Checked = ToText(raw) == radio.Value;
                    }
                    continue;
                }
                if (control is RadioButton)
                {
                    RadioButton radio = (RadioButton)control;
                    if (values.TryGetValue(string.IsNullOrEmpty(radio.GroupName) ? radio.ID : radio.GroupName, out raw))
                    {
                        // This matches what GetWebControls writes for web radio buttons: the ID of
                        // the checked button.
                        radio.Checked = ToText(raw) == radio.ID;
                    }
                    continue;
                }
                // Controls with no matching key are left untouched, so a partial Hashtable changes
                // only the fields it names.
                if (!values.TryGetValue(control.ID, out raw))
                {
                    continue;
                }
                string value = ToText(raw);
                if (control is HtmlInputCheckBox)
                {
                    ((HtmlInputCheckBox)control).Checked = IsTrue(value);
                }
                else if (control is HtmlInputButton || control is HtmlInputFile || control is HtmlInputImage)
                {
                    continue;
                }
                else if (control is HtmlInputControl)
                {
                    ((HtmlInputControl)control).Value = value;
                }
                else if (control is HtmlTextArea)
                {
                    ((HtmlTextArea)control).Value = value;
                }
                else if (control is HtmlSelect)
                {
                    // A multiple select takes a comma list; a single select takes the whole string
                    // as one value.
                    SelectValues(((HtmlSelect)control).Items, value, ((HtmlSelect)control).Multiple);
                }
                else if (control is TextBox)
                {
                    ((TextBox)control).Text = value;
                }
                else if (control is HiddenField)
                {
                    ((HiddenField)control).Value = value;
                }
                else if (control is CheckBox && !(control is RadioButton))
                {
                    ((CheckBox)control).Checked = IsTrue(value);
                }
                else if (control is ListControl)
                {
                    // Multi-selection lists get the value split on commas; DropDownList and
                    // RadioButtonList select one item.
                    SelectValues(((ListControl)control).Items, value, control is CheckBoxList || control is ListBox);
                }
                else if (control is Label)
                {
                    ((Label)control).Text = HttpUtility.HtmlEncode(value);
                }
                else if (control is Literal)
                {
                    ((Literal)control).Text = HttpUtility.HtmlEncode(value);
                }
            }
        }

        /// <summary>
        /// 绑定下拉框 (DropDownList)
        /// </summary>
        /// <param name="dataSource">DataTable 或实体列表</param>
        /// <param name="ddl">下拉框</param>
        /// <param name="textField">显示列</param>
        /// <param name="valueField">值列</param>
        /// <param name="firstText">不为空时插在最前, 值为空串 (如 "全部"、"请选择")</param>
        public static void BindDropDownList(object dataSource, DropDownList ddl, string textField, string valueField, string firstText)
        {
            // Items are cleared first, and the optional first item, with an empty value, is
            // inserted after DataBind so that binding does not replace it.
            ddl.Items.Clear();
            ddl.DataSource = dataSource;
            ddl.DataTextField = textField;
            ddl.DataValueField = valueField;
            ddl.DataBind();
            if (!string.IsNullOrEmpty(firstText))
            {
                ddl.Items.Insert(0, new ListItem(firstText, ""));
            }
        }

        /// <summary>
        /// 绑定 HTML 下拉框 (select runat=server), 参数同 BindDropDownList
        /// </summary>
        public static void BindHtmlSelect(object dataSource, HtmlSelect select, string textField, string valueField, string firstText)
        {
            // Same steps as BindDropDownList, for a server-side HTML select.
            select.Items.Clear();
            select.DataSource = dataSource;
            select.DataTextField = textField;
            select.DataValueField = valueField;
            select.DataBind();
            if (!string.IsNullOrEmpty(firstText))
            {
                select.Items.Insert(0, new ListItem(firstText, ""));
            }
        }

        /// <summary>
        /// 绑定 Repeater
        /// </summary>
        public static void BindRepeaterList(object dataSource, Repeater repeater)
        {
            repeater.DataSource = dataSource;
            repeater.DataBind();
        }

        /// <summary>
        /// 生成自定义表单 (Base_AppendProperty) 一个字段的表格 HTML: &lt;th&gt;名称&lt;/th&gt;&lt;td&gt;控件&lt;/td&gt;。
        /// 控件的 id/name 为 "z_" + 字段 ID (提交后按 "z_" 前缀取回)。
        /// 行: colspan 不为空时独占一行; 否则 index 为 0 时开新行, 为 1 时结束该行 (每行两个字段)。
        /// </summary>
        /// <param name="type">控件类型: 1/text 文本框, 2/select 下拉 (数据源以 | 分隔), 3/date 日期, 4/textarea 及 5 多行文本, radio/checkbox 单选/多选 (数据源以 | 分隔)</param>
        /// <param name="name">显示名称</param>
        /// <param name="id">字段 ID</param>
        /// <param name="style">CSS 类名</param>
        /// <param name="length">宽度 (像素)</param>
        /// <param name="check">校验属性 (原样写入控件, 如 datacol="yes" err=".." checkexpession="..")</param>
        /// <param name="index">0: 行首, 1: 行尾</param>
        /// <param name="colspan">"colspan=n" 或空</param>
        /// <param name="dataSource">下拉/单选/多选的选项, 以 | 分隔</param>
        /// <param name="eventText">事件属性 (原样写入, 如 onchange="...")</param>
        /// <param name="maxlength">最大长度</param>
        public static string GetControlProperty(string type, string name, string id, string style, string length, string check, int index, string colspan, string dataSource, string eventText, string maxlength)
        {
            // Every id and name gets the "z_" prefix; for the field "age" the control is z_age.
            string controlId = "z_" + id;
            StringBuilder attrs = new StringBuilder();
            attrs.Append(" id=\"").Append(controlId).Append("\" name=\"").Append(controlId).Append("\"");
            if (!string.IsNullOrEmpty(style))
            {
                attrs.Append(" class=\"").Append(HttpUtility.HtmlAttributeEncode(style)).Append("\"");
            }
            int width;
            // A width is written only for a positive whole number; text such as "100px" fails the
            // parse and adds no style.
            if (int.TryParse(length, NumberStyles.Integer, CultureInfo.InvariantCulture, out width) && width > 0)
            {
                attrs.Append(" style=\"width:").Append(width).Append("px\"");
            }
            if (!string.IsNullOrEmpty(check))
            {
                // Check and event attributes are appended unencoded, so callers pass ready-made
                // attribute text.
                attrs.Append(" ").Append(check.Trim());
            }
            if (!string.IsNullOrEmpty(eventText))
            {
                attrs.Append(" ").Append(eventText.Trim());
            }
            int max;
            // maxlength is applied only to text inputs and text areas below.
            bool hasMax = int.TryParse(maxlength, NumberStyles.Integer, CultureInfo.InvariantCulture, out max) && max > 0;
            // Options are split on '|' with empty entries dropped, so "Male||Female" gives two
            // options; each is trimmed and HTML-encoded and used as both value and text.
            string[] options = (dataSource ?? "").Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            StringBuilder control = new StringBuilder();
            switch ((type ?? "").Trim().ToLower())
            {
                case "2":
                case "select":
                    control.Append("<select").Append(attrs).Append(">");
                    foreach (string option in options)
                    {
                        string text = HttpUtility.HtmlEncode(option.Trim());
                        control.Append("<option value=\"").Append(text).Append("\">").Append(text).Append("</option>");
                    }
                    control.Append("</select>");
                    break;
                case "3":
                case "date":
                    // The date field is a read-only text box that calls WdatePicker on focus.
                    control.Append("<input type=\"text\"").Append(attrs).Append(" onfocus=\"WdatePicker()\" readonly=\"readonly\" />");
                    break;
                case "4":
                case "5":
                case "textarea":
                    control.Append("<textarea").Append(attrs);
                    if (hasMax)
                    {
                        control.Append(" maxlength=\"").Append(max).Append("\"");
                    }
                    control.Append(" rows=\"3\"></textarea>");
                    break;
                case "radio":
                case "checkbox":
                    // Radio and check box groups do not use the shared attrs: each input has name
                    // z_id and ids z_id_0, z_id_1 and so on, the check attributes go only on the
                    // first input, and style, width and event text are not applied.
                    string inputType = type.Trim().ToLower();
                    for (int i = 0; i < options.Length; i++)
                    {
                        string text = HttpUtility.HtmlEncode(options[i].Trim());
                        control.Append("<label><input type=\"").Append(inputType).Append("\" name=\"").Append(controlId)
                            .Append("\" id=\"").Append(controlId).Append("_").Append(i).Append("\" value=\"").Append(text).Append("\"");
                        if (i == 0 && !string.IsNullOrEmpty(check))
                        {
                            control.Append(" ").Append(check.Trim());
                        }
                        control.Append(" />").Append(text).Append("</label> ");
                    }
                    break;
                // Types "1", "text", empty, null and anything unrecognised become a plain text
                // input.
                default:
                    control.Append("<input type=\"text\"").Append(attrs);
                    if (hasMax)
                    {
                        control.Append(" maxlength=\"").Append(max).Append("\"");
                    }
                    control.Append(" />");
                    break;
            }

            // The colspan text is inserted as written, for example "colspan=3".
            string cell = "<th>" + name + "</th><td" + (string.IsNullOrEmpty(colspan) ? "" : " " + colspan) + ">" + control + "</td>";
            if (!string.IsNullOrEmpty(colspan))
            {
                return "<tr>" + cell + "</tr>";
            }
            // Without colspan, two fields make one row: index 0 opens <tr> before its cell, and
            // any other index closes the row after it.
            return index == 0 ? "<tr>" + cell : cell + "</tr>";
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            // A null root yields nothing.
            if (parent == null)
            {
                yield break;
            }
            Stack<Control> stack = new Stack<Control>();
            stack.Push(parent);
            while (stack.Count > 0)
            {
                Control current = stack.Pop();
                // The root itself is skipped; only its descendants are returned.
                if (current != parent)
                {
                    yield return current;
                }
                if (current.HasControls())
                {
                    // Children are pushed in reverse so they pop in their original order, giving a
                    // depth-first walk in document order without recursion.
                    for (int i = current.Controls.Count - 1; i >= 0; i--)
                    {
                        stack.Push(current.Controls[i]);
                    }
                }
            }
        }

        private static string SelectedValues(ListItemCollection items)
        {
            List<string> selected = new List<string>();
            foreach (ListItem item in items)
            {
                if (item.Selected)
                {
                    selected.Add(item.Value);
                }
            }
            // With nothing selected the result is an empty string.
            return string.Join(",", selected.ToArray());
        }

        private static void SelectValues(ListItemCollection items, string value, bool multiple)
        {
            // Commas are split without trimming, so "A,C" selects A and C but "A, C" looks for "
            // C".
            List<string> wanted = new List<string>(multiple ? value.Split(',') : new string[] { value });
            ListItem first = null;
            foreach (ListItem item in items)
            {
                if (wanted.Contains(item.Value))
                {
                    first = item;
                    break;
                }
            }
            // If no wanted value exists among the items, the current selection is left unchanged.
            if (first == null)
            {
                return;
            }
            foreach (ListItem item in items)
            {
                // In single mode only the first matching item ends up selected, and every other
                // item is cleared.
                item.Selected = multiple ? wanted.Contains(item.Value) : item == first;
            }
        }

        private static string ToText(object value)
        {
            // Null and DBNull both become an empty string.
            if (value == null || value == DBNull.Value)
            {
                return "";
            }
            if (value is DateTime)
            {
                DateTime date = (DateTime)value;
                // A date at midnight is written as yyyy-MM-dd, so date-only values fill date
                // fields without a time part.
                return date.TimeOfDay == TimeSpan.Zero ? date.ToString("yyyy-MM-dd") : date.ToString("yyyy-MM-dd HH:mm:ss");
            }
            if (value is bool)
            {
                // Booleans become "1" or "0", matching what GetWebControls writes and IsTrue
                // reads.
                return (bool)value ? "1" : "0";
            }
            // Other values use the thread's current culture, so number formats such as decimal
            // separators follow that culture.
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        private static bool IsTrue(string value)
        {
            string v = (value ?? "").Trim().ToLower();
            // Any other text, including "0", "false" and empty, counts as unchecked; case and
            // surrounding spaces are ignored.
            return v == "1" || v == "true" || v == "on" || v == "yes" || v == "checked";
        }
    }
}
