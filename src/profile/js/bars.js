// Draws the rows of a chart-data page ([{name, value[, group]}, ...]) as a bar per row into box.
function bars(box, url) {
    $.getJSON(url, function (rows) {
        var max = 1;
        $.each(rows, function (i, r) { max = Math.max(max, r.value); });
        $.each(rows, function (i, r) {
            $('<div class="bar">').text((r.name || '未填') + (r.group ? '（' + r.group + '）' : '') + '：' + r.value)
                .prepend($('<span style="display:inline-block;height:12px;background:#4a90d9">').width(200 * r.value / max)).appendTo(box);
        });
    });
}
