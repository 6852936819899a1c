// Small helpers for the back-office pages; no library.

// Posts fields to an action and hands its JSON answer to done.
function postJson(url, fields, done) {
    var x = new XMLHttpRequest();
    x.open('POST', url);
    x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
    x.onload = function () { done(JSON.parse(x.responseText)); };
    x.send(Object.keys(fields).map(function (k) { return k + '=' + encodeURIComponent(fields[k]); }).join('&'));
}

// Calls handler(element, event) for clicks on elements of a class, now and after the page changes.
function onClickOf(className, handler) {
    document.addEventListener('click', function (e) {
        if (e.target.classList.contains(className)) { e.preventDefault(); handler(e.target, e); }
    });
}

// Sends a search box's title to a Search action and puts the table it answers in place.
function searchInto(form, url, table, answer) {
    form.onsubmit = function (e) {
        e.preventDefault();
        postJson(url, { title: form.elements.title.value }, function (r) { table.innerHTML = r[answer]; });
    };
}

// Posts an upload form's files, then opens the page that shows them.
function uploadThen(form, next) {
    form.onsubmit = function (e) {
        e.preventDefault();
        var x = new XMLHttpRequest();
        x.open('POST', form.action);
        x.onload = function () { location.href = next; };
        x.send(new FormData(form));
    };
}
