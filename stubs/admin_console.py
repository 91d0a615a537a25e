"""Stand-in for the Google Workspace Admin Console and GalmeTec's regions
service, for runs and tests on this machine.

It serves the sign-in, hosts, compliance and SMTP relay pages that the
Playwright page objects in GalmeTecGoogleWorkspace drive, keeps what their
forms save in memory for the server's lifetime and lists it, and serves
stubs/regions.json at /regions.json.

Usage: python3 stubs/admin_console.py PORT   (listens on 127.0.0.1:PORT)

Playwright locators are strict, so each page renders every text and label the
page objects look for exactly once, and an open dialog hides the screen behind
it (the `hidden` attribute) instead of overlaying it.
"""
import html
import itertools
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from pathlib import Path
from urllib.parse import parse_qs, urlsplit

REGIONS_FILE = Path(__file__).with_name('regions.json')

# What the forms saved, for the server's lifetime; the lock guards them
# because ThreadingHTTPServer answers each request on its own thread.
hosts, compliance_rules, relay_rules = [], [], []
lock = threading.Lock()
ids = itertools.count(1)

STYLE = """
body { font-family: sans-serif; margin: 2em; }
label { display: block; margin: .4em 0; }
td { border-bottom: 1px solid #ccc; padding: .3em .6em; }
[role=option] { cursor: pointer; border: 1px solid #ccc; padding: .2em .5em; }
[role=combobox] { cursor: pointer; border: 1px solid #ccc; padding: 0 .5em; }
/* An option list shows only its chosen option until that is clicked. */
[role=listbox]:not(.open) [aria-selected=false] { display: none; }
"""

SCRIPT = """
function show(id) {
  for (const screen of document.querySelectorAll('.screen'))
    screen.hidden = screen.id !== id;
}
function pick(option) {
  const list = option.parentElement;
  if (!list.classList.contains('open')) {
    list.classList.add('open');
    return;
  }
  list.classList.remove('open');
  for (const other of list.children)
    other.setAttribute('aria-selected', other === option);
  document.getElementsByName(list.dataset.field)[0].value = option.textContent;
}
function del(id) {
  const form = document.getElementById('delete');
  form.querySelector('input').value = id;
  if (form.dataset.confirm) show('confirm'); else form.submit();
}
"""


def esc(value):
    return html.escape(str(value))


def page(title, body):
    return (f'<!DOCTYPE html><html><head><meta charset="utf-8">'
            f'<title>{esc(title)}</title><style>{STYLE}</style>'
            f'<script>{SCRIPT}</script></head><body>{body}</body></html>')


def table(items, cells):
    # Settings are shown as "Name: value" so no cell's text equals a label the
    # page objects click by exact text (e.g. "Outbound").
    rows = ''.join(
        '<tr>' + ''.join(f'<td>{esc(c)}</td>' for c in cells(item))
        + f'<td><a href="#" onclick="del({item["id"]}); return false">'
        'Delete</a></td></tr>' for item in items)
    return f'<table>{rows}</table>'


def listbox(field, label, options):
    items = ''.join(
        f'<div role="option" aria-selected="{str(i == 0).lower()}" '
        f'onclick="pick(this)"><span>{esc(o)}</span></div>'
        for i, o in enumerate(options))
    return (f'<input type="hidden" name="{field}" value="{esc(options[0])}">'
            f'<div role="listbox" aria-label="{label}" data-field="{field}">'
            f'{items}</div>')


def rule_start(items):
    # The first rule is made through Configure, later ones through
    # "Add another rule", as in the console.
    name = 'Add another rule' if items else 'Configure'
    return f'<button type="button" onclick="show(\'rule\')">{name}</button>'


def confirm(action):
    return f"""
<div class="screen" id="confirm" hidden>
<h2>Confirm rule operation</h2><p>Delete this rule?</p>
<form id="delete" method="post" action="{action}" data-confirm="1">
<input type="hidden" name="id">
<button type="button" onclick="show('page')">CANCEL</button>
<button>PROCEED</button></form></div>"""


def sign_in_page(form):
    email = form['email']
    if not email:
        return page('Sign in', """<h1>Sign in</h1>
<form method="post" action="/">
<label for="email">Email or phone</label><input id="email" name="email">
<button>Next</button></form>""")
    return page('Sign in', f"""<h1>Hi {esc(email)}</h1>
<form method="post" action="/">
<input type="hidden" name="email" value="{esc(email)}">
<label for="password">Enter your password</label>
<input id="password" name="password" type="password">
<button>Next</button></form>""")


def console_page(form):
    return page('Admin console', """
<h1>Welcome to the Google Workspace Admin Console</h1><ul>
<li><a href="/hosts">Hosts</a></li>
<li><a href="/compliance">Compliance</a></li>
<li><a href="/relay">SMTP relay</a></li></ul>""")


def hosts_page(form, error=''):
    rows = table(hosts, lambda h: [h['name'], f"Host: {h['host']}",
                                   f"Port: {h['port']}"])
    return page('Hosts', f"""
<div class="screen" id="page"><h1>Hosts</h1><p>{esc(error)}</p>
<button type="button" onclick="show('host')">Add Route</button>{rows}
<form id="delete" method="post" action="/hosts/delete">
<input type="hidden" name="id"></form></div>
<form class="screen" id="host" method="post" action="/hosts" hidden>
<h2>Add mail route</h2>
<label for="name">Name</label><input id="name" name="name" required>
<label for="host-name">Enter host name or IP</label>
<input id="host-name" name="host" required>
<span>Port</span> <input name="port" aria-label="25" placeholder="25" required>
<button>Save</button></form>""")


def compliance_page(form):
    rows = table(compliance_rules, lambda r: [
        r['name'], 'Messages: ' + ', '.join(r['messages']),
        f"Expression: {r['type']}", f"Location: {r['location']}",
        f"Match: {r['match']}", f"Content: {r['content']}",
        f"Route: {r['route']}", f"TLS: {'on' if r['tls'] else 'off'}"])
    messages = ''.join(
        f'<label><input type="checkbox" name="messages" value="{m}">{m}'
        '</label>'
        for m in ('Inbound', 'Outbound', 'Internal - Sending',
                  'Internal - Receiving'))
    routes = ['Normal Routing'] + [h['name'] for h in hosts]
    return page('Compliance', f"""
<div class="screen" id="page"><h1>Compliance</h1>
<section aria-label="Content compliance"><h2>Content compliance</h2>
{rule_start(compliance_rules)}{rows}</section></div>
<form method="post" action="/compliance">
<div class="screen" id="rule" hidden><h2>Add setting</h2>
<label for="name">Content compliance name</label><input id="name" name="name">
<h3>1. Email messages to affect</h3>{messages}
<h3>2. Expressions</h3><p id="summary">No expression</p>
<button type="button" onclick="show('expr')">Add</button>
<h3>3. If the above expressions match, do the following</h3>
<label>Change route <span role="combobox" tabindex="0"
 onclick="document.getElementById('routes').hidden = false">Route</span>
</label>
<div id="routes" hidden>{listbox('route', 'Route', routes)}</div>
<label><input type="checkbox" name="tls">Require secure transport (TLS)</label>
<button>Save</button></div>
<div class="screen" id="expr" hidden><h2>Add expression</h2>
{listbox('type', 'Expression type', ['Simple content match',
         'Advanced content match', 'Metadata match'])}
{listbox('location', 'Location', ['Headers + Body', 'Full headers', 'Body',
         'Subject', 'Sender header', 'Recipients header'])}
{listbox('match', 'Match type', ['Contains text', 'Not contains text',
         'Equals', 'Starts with', 'Ends with', 'Matches regex'])}
<label for="content">Content</label><input id="content" name="content">
<button type="button" onclick="document.getElementById('summary').textContent
 = [...document.querySelectorAll('#expr input')].map(i => i.value).join(', ');
 show('rule')">Save</button></div></form>
{confirm('/compliance/delete')}""")


def relay_page(form):
    rows = table(relay_rules, lambda r: [
        r['name'], f"IP address: {r['address'] or 'any'}",
        f"Description: {r['description']}",
        f"TLS: {'on' if r['tls'] else 'off'}"])
    return page('SMTP relay', f"""
<div class="screen" id="page"><h1>Routing</h1>
<section aria-label="SMTP relay service"><h2>SMTP relay service</h2>
{rule_start(relay_rules)}{rows}</section></div>
<form method="post" action="/relay">
<div class="screen" id="rule" hidden><h2>Add setting</h2>
<label for="name">SMTP relay service name</label><input id="name" name="name">
<ul><li><span>Authentication</span>
<label><input type="checkbox" name="ip_only"
 onchange="document.getElementById('add').hidden = !this.checked">Only
 accept mail from the specified IP addresses</label><p id="summary"></p>
<button type="button" id="add" onclick="show('ip-range')" hidden>Add</button>
</li><li><span>Encryption</span><label><input type="checkbox"
 name="tls">Require TLS</label></li></ul>
<button>Save</button></div>
<div class="screen" id="ip-range" hidden><h2>Add IP address range</h2>
<label for="description">Description</label>
<input id="description" name="description">
<label for="ip">Enter IP address/range</label><input id="ip" name="address">
<button type="button" onclick="document.getElementById('summary').textContent
 = this.form.address.value + ' (' + this.form.description.value + ')';
 show('rule')">Save</button></div></form>
{confirm('/relay/delete')}""")


def new_host(form):
    # Routes pick hosts by name, so a second host of that name is refused.
    if any(h['name'].lower() == form['name'].lower() for h in hosts):
        return None
    return {'name': form['name'], 'host': form['host'],
            'port': form['port'] or '25'}


def new_compliance_rule(form):
    return {'name': form['name'], 'messages': form['messages'],
            'type': form['type'], 'location': form['location'],
            'match': form['match'], 'content': form['content'],
            'route': form['route'], 'tls': bool(form['tls'])}


def new_relay_rule(form):
    ip_only = bool(form['ip_only'])
    return {'name': form['name'], 'tls': bool(form['tls']),
            'address': form['address'] if ip_only else '',
            'description': form['description'] if ip_only else ''}


PAGES = {'/': sign_in_page, '/console': console_page, '/hosts': hosts_page,
         '/compliance': compliance_page, '/relay': relay_page}
STORES = {'/hosts': (hosts, new_host),
          '/compliance': (compliance_rules, new_compliance_rule),
          '/relay': (relay_rules, new_relay_rule)}


class Form(dict):
    """Posted fields: one stripped value each, '' when absent; the checkbox
    group "messages" keeps all its values."""

    def __init__(self, body):
        fields = parse_qs(body, keep_blank_values=True)
        super().__init__((k, v[0].strip()) for k, v in fields.items())
        self['messages'] = fields.get('messages', [])

    def __missing__(self, key):
        return ''


class Handler(BaseHTTPRequestHandler):
    def send(self, status, body, content_type='text/html; charset=utf-8'):
        data = body.encode() if isinstance(body, str) else body
        self.send_response(status)
        self.send_header('Content-Type', content_type)
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def redirect(self, path):
        # Post/redirect/get: a reload does not save the form twice.
        self.send_response(303)
        self.send_header('Location', path)
        self.send_header('Content-Length', '0')
        self.end_headers()

    def do_GET(self):
        path = urlsplit(self.path).path
        if path == '/regions.json':
            # Read on every request, so edits to the file show at once.
            self.send(200, REGIONS_FILE.read_bytes(),
                      'application/json; charset=utf-8')
        elif path in PAGES:
            with lock:
                self.send(200, PAGES[path](Form('')))
        else:
            self.send(404, page('Not found', '<h1>Not found</h1>'))

    def do_POST(self):
        path = urlsplit(self.path).path
        length = int(self.headers.get('Content-Length') or 0)
        form = Form(self.rfile.read(length).decode())
        store = path.removesuffix('/delete')
        if path == '/':
            if form['email'] and form['password']:
                self.redirect('/console')
            else:
                self.send(200, sign_in_page(form))
        elif path.endswith('/delete') and store in STORES:
            items = STORES[store][0]
            with lock:
                items[:] = [i for i in items if str(i['id']) != form['id']]
            self.redirect(store)
        elif path in STORES:
            items, new = STORES[path]
            with lock:
                item = new(form)
                if item:
                    item['id'] = next(ids)
                    items.append(item)
                    self.redirect(path)
                else:
                    error = f'A host named "{form["name"]}" already exists.'
                    self.send(409, hosts_page(form, error))
        else:
            self.send(404, page('Not found', '<h1>Not found</h1>'))


if __name__ == '__main__':
    server = ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Handler)
    print(f'Admin console stand-in on http://127.0.0.1:{sys.argv[1]}/', flush=True)
    server.serve_forever()
