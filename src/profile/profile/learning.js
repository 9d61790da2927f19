// Client script of the training pages: the month calendars drawn from records, checked ids and calls to the ajax pages.
function esc(s) { return (s == null ? '' : '' + s).replace(/&/g, '&amp;').replace(/</g, '&lt;'); }

// Draws the month into #cal; each record {cid, thedt: yyyymmdd, coursename} stands in its day, linked by link(record) when given.
function drawCalendar(year, month, link) {
    var first = new Date(year, month - 1, 1).getDay(), days = new Date(year, month, 0).getDate();
    var h = '<table class="cal" border="1"><tr><th>日</th><th>一</th><th>二</th><th>三</th><th>四</th><th>五</th><th>六</th></tr><tr>';
    for (var i = 0; i < first; i++) h += '<td></td>';
    for (var d = 1; d <= days; d++) {
        var key = '' + year + (month < 10 ? '0' : '') + month + (d < 10 ? '0' : '') + d;
        h += '<td><b>' + d + '</b>';
        for (var j = 0; j < records.length; j++)
            if (records[j].thedt == key)
                h += '<div>' + (link ? '<a href="' + link(records[j]) + '">' + esc(records[j].coursename) + '</a>' : esc(records[j].coursename)) + '</div>';
        h += '</td>';
        if ((first + d) % 7 == 0 && d < days) h += '</tr><tr>';
    }
    document.getElementById('cal').innerHTML = h + '</tr></table>';
}

// The values of the checked boxes named name, joined by commas.
function checkedIds(name) {
    var ids = [], boxes = document.getElementsByName(name);
    for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
    return ids.join(',');
}

// Calls url, then reloads the page (or the opener of a popup).
function callAndReload(url, win) {
    var x = new XMLHttpRequest();
    x.open('GET', url, false);
    x.send();
    (win || window).location.reload();
}
