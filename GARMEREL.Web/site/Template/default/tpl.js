// Small helpers for the template views (no framework). loadList: GET a JSON answer, render its first array as <li> rows.
// fields: property names shown; link(row): optional address of each row.
function loadList(id, url, fields, link) {
  var x = new XMLHttpRequest();
  x.open('GET', url, true);
  x.onload = function () {
    var d; try { d = JSON.parse(x.responseText); } catch (e) { d = []; }
    if (d && !(d instanceof Array)) {
      for (var k in d) {
        var v = d[k];
        if (typeof v == 'string' && v.charAt(0) == '[') { try { v = JSON.parse(v); } catch (e) { } }
        if (v instanceof Array) { d = v; break; }
      }
    }
    if (!(d instanceof Array)) d = d ? [d] : [];
    var h = '';
    for (var i = 0; i < d.length; i++) {
      var r = d[i], c = [];
      for (var j = 0; j < fields.length; j++) c.push(r[fields[j]] == null ? '' : r[fields[j]]);
      var t = c.join(' | ');
      h += '<li>' + (link ? '<a href="' + link(r) + '">' + t + '</a>' : t) + '</li>';
    }
    document.getElementById(id).innerHTML = h || '<li>暂无数据</li>';
  };
  x.send();
}

// Functions that the pages' own generated HTML calls.
function ahref(url) { location.href = url; }
function userlogin(a) { location.href = '/Index.htm?url=' + encodeURIComponent(a.getAttribute('data') || location.pathname + location.search); }
function onclickconvert(id) { }
// jQuery("#id").show() is written by the order pages' code
function jQuery(s) { var e = document.querySelector(s); return { show: function () { if (e) e.style.display = ''; }, hide: function () { if (e) e.style.display = 'none'; } }; }
// buy or add to cart: go to the order page with the item (pid: product package, type 1: shop ware, else course)
function addByCart(name, id, pid, price, type, mode) {
  var q = pid ? 'paitem=' + encodeURIComponent("'" + pid + "',") + '&Prcountitem=1,'
    : (type == '1' ? 'Pitem=' + encodeURIComponent("'" + id + "',") + '&shopcountitem=1,'
    : 'Citem=' + encodeURIComponent("'" + id + "',") + '&cwcountitem=1,');
  location.href = '/Mall/Mall_Finance_Order.aspx?' + q;
}
// POST form fields (object) to url, then call done(answer text)
function post(url, data, done) {
  var x = new XMLHttpRequest(), s = [];
  for (var k in data) s.push(k + '=' + encodeURIComponent(data[k]));
  x.open('POST', url, true);
  x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
  x.onload = function () { if (done) done(x.responseText.replace(/^\s+|\s+$/g, '')); };
  x.send(s.join('&'));
}
// learning progress written in place by the list pages: getprogress(done, total)
function getprogress(a, b) { document.write(b ? Math.min(100, Math.round((a || 0) * 100 / b)) + '%' : '0%'); }
// GET an HTML fragment into the element with this id
function loadHtml(id, url) {
  var x = new XMLHttpRequest();
  x.open('GET', url, true);
  x.onload = function () { document.getElementById(id).innerHTML = x.responseText == '1' ? '暂无数据' : x.responseText; };
  x.send();
}
