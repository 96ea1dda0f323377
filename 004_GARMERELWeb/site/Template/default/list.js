// Small helper for the template views: GET a JSON answer, render its first array as <li> rows.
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
    document.getElementById(id).innerHTML = h || '<li>No data</li>';
  };
  x.send();
}
