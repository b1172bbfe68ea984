// 管理员组、会员组页面的权限树（TreeView 的 onclick 与启动脚本调用）。

// 勾选或取消一个节点时，它的操作权限与下级节点随之勾选或取消。
function OnTreeNodeChecked() {
    var e = window.event, box = e && (e.target || e.srcElement);
    if (!box || box.type != "checkbox" || /^checkbox\d$/.test(box.name)) return;
    var table = box;
    while (table && table.tagName != "TABLE") table = table.parentNode;
    var next = table && table.nextSibling;
    while (next && next.nodeType != 1) next = next.nextSibling;
    var lists = [table.getElementsByTagName("input")];
    if (next && next.tagName != "TABLE") lists.push(next.getElementsByTagName("input"));
    for (var l = 0; l < lists.length; l++)
        for (var i = 0; i < lists[l].length; i++)
            if (lists[l][i].type == "checkbox") lists[l][i].checked = box.checked;
}

// 节点复选框的提示文字取自节点，去掉它。
function clearCheckboxTitle() {
    var boxes = document.getElementsByTagName("input");
    for (var i = 0; i < boxes.length; i++)
        if (boxes[i].type == "checkbox") boxes[i].removeAttribute("title");
}
