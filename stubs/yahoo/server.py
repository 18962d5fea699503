#!/usr/bin/env python3
"""Stand-in for every server that CancelBid talks to, none of which can be had here:
the config server (config.example) and the help, home, ad and licence pages it names,
Yahoo! JAPAN's login (user.auctions / login.yahoo.co.jp), its OAuth 1.0 server
(auth.login.yahoo.co.jp), the auction API (auctions.yahooapis.jp) and the auction pages
(page. / edit.auctions.yahoo.co.jp).

It is an HTTP proxy: start CancelBid with http_proxy=http://127.0.0.1:PORT and every request
comes here; https arrives as CONNECT and is answered with TLS, with a certificate of a local
CA that the start makes with openssl and trusts for Mono with `cert-sync --user`.
Applications, users, auctions and blacklists come from a JSON file (data.json beside this file,
or the path given) and change as CancelBid works on them; logins and tokens live in memory.
http://127.0.0.1:PORT/state shows the state, and the OAuth approval page is served there too.
The licence server always refuses.

usage: server.py [data.json] [--port N]     (prints "listening on PORT" once ready)
"""
import base64, hashlib, hmac, html, http.server, json, os, secrets, socketserver, ssl
import subprocess, sys, threading, time, urllib.parse
from datetime import datetime, timedelta, timezone

JST = timezone(timedelta(hours=9))
PER_PAGE = 2  # mySellingList results per page
CONFIG_PATH = "/dotnet/config/CancelBidv116.xml"
LOCK = threading.RLock()


def enc(s):
    return urllib.parse.quote(s, safe="-._~")


class State:
    def __init__(self, path):
        self.dir = os.path.dirname(os.path.abspath(path))
        with open(path, encoding="utf-8") as f:
            d = json.load(f)
        self.config = os.path.join(self.dir, d.get("config", "config.xml"))
        self.lifetime = d.get("token_lifetime", 3600)
        self.apps = d["applications"]
        self.users = {u["id"]: dict(u, blacklist=u.get("blacklist", [])) for u in d["users"]}
        now = time.time()
        self.auctions = {a["id"]: dict(a, end=now + a["end"] * 60) for a in d["auctions"]}
        self.challenges, self.cookies = set(), {}
        self.request_tokens, self.access_tokens = {}, {}

    def app(self, **kw):
        (k, v), = kw.items()
        return next((a for a in self.apps if a[k] == v), None)

    def open_auctions(self, seller):
        now = time.time()
        return sorted((a for a in self.auctions.values() if a["seller"] == seller and a["end"] > now),
                      key=lambda a: a["end"])

    def dump(self):
        now = time.time()
        return {"users": self.users,
                "auctions": {k: dict(a, end=round((a["end"] - now) / 60, 2)) for k, a in self.auctions.items()},
                "access_tokens": [{"consumer_key": t["consumer_key"], "user": t["user"], "expired": t["expires"] < now}
                                  for t in self.access_tokens.values()]}


def page(title, body):
    return ("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=EUC-JP\">"
            "<title>%s</title></head><body>\n%s\n</body></html>\n" % (title, body)).encode("euc_jp")


def xml(body):
    return ('<?xml version="1.0" encoding="UTF-8"?>\n' + body).encode("utf-8")


def endtime(t):
    return datetime.fromtimestamp(t, JST).strftime("%Y-%m-%dT%H:%M:%S+09:00")


class Reply(Exception):
    def __init__(self, code, body=b"", ctype="text/html; charset=EUC-JP", headers=()):
        self.code, self.body, self.ctype, self.headers = code, body, ctype, list(headers)


def oauth_error(problem):
    return Reply(401, ("oauth_problem=" + problem).encode(), "text/plain",
                 [("WWW-Authenticate", 'OAuth oauth_problem="%s", realm="yahooapis.jp"' % problem)])


class Handler(http.server.BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"
    tls_host = None

    def log_message(self, fmt, *args):
        if os.environ.get("STANDIN_VERBOSE"):
            sys.stderr.write("%s %s\n" % (self.tls_host or "", fmt % args))

    def do_CONNECT(self):
        self.send_response(200, "Connection established")
        self.end_headers()
        self.connection = self.server.tls.wrap_socket(self.connection, server_side=True)
        self.rfile = self.connection.makefile("rb")
        self.wfile = socketserver._SocketWriter(self.connection)
        self.tls_host = self.path.split(":")[0]

    def do_GET(self):
        self.answer()

    def do_POST(self):
        self.answer()

    def answer(self):
        if self.tls_host:
            host, target = self.tls_host, self.path
        elif self.path.startswith("http://"):
            u = urllib.parse.urlsplit(self.path)
            host, target = u.hostname, u.path + ("?" + u.query if u.query else "")
        else:
            host, target = "local", self.path
        u = urllib.parse.urlsplit(target)
        n = int(self.headers.get("Content-Length") or 0)
        body = self.rfile.read(n).decode("latin-1") if n else ""
        q = {k: v[0] for k, v in urllib.parse.parse_qs(u.query + "&" + body, keep_blank_values=True,
                                                        encoding="euc_jp", errors="replace").items()}
        try:
            with LOCK:
                route = ROUTES.get((host, u.path)) or ROUTES.get((host, "*"))
                if route is None:
                    raise Reply(404, page("Not Found", "Not Found: %s%s" % (host, u.path)))
                route(self, self.server.state, q)
        except Reply as r:
            self.send_response(r.code)
            for k, v in r.headers:
                self.send_header(k, v)
            self.send_header("Content-Type", r.ctype)
            self.send_header("Content-Length", str(len(r.body)))
            self.end_headers()
            self.wfile.write(r.body)

    def cookie_user(self, st):
        for part in (self.headers.get("Cookie") or "").split(";"):
            k, _, v = part.strip().partition("=")
            if k == "Y" and v in st.cookies:
                return st.cookies[v]
        return None


# --- config server, and the pages that the config names ---

def config(h, st, q):
    with open(st.config, "rb") as f:
        raise Reply(200, f.read(), "text/xml")


def config_host(h, st, q):
    path = urllib.parse.urlsplit(h.path).path
    if path.startswith("/license/"):
        raise Reply(403, "ライセンスを確認できませんでした。".encode("euc_jp"), "text/plain; charset=EUC-JP")
    if path == "/ads/ad1.html":
        raise Reply(200, page("お知らせ", "<!--purge--><div>ヘッダー</div><!--/purge-->"
                                         "<p>CancelBid をご利用いただきありがとうございます。</p>"))
    raise Reply(200, page("CancelBid", "<h1>CancelBid</h1><p>%s</p>" % html.escape(path)))


# --- Yahoo! JAPAN login ---

def mystatus(h, st, q):
    u, c, a = secrets.token_hex(8), secrets.token_hex(8), secrets.token_urlsafe(12)
    st.challenges.add((u, c, a))
    user = h.cookie_user(st)
    raise Reply(200, page("マイ・オークション", (
        "<p>ログイン中：%s</p>" % user if user else "") +
        '<form method="post" action="https://login.yahoo.co.jp/config/login?">\n'
        '<input type="hidden" name=".u" value="%s">\n<input type="hidden" name=".challenge" value="%s">\n'
        '<input type="hidden" name=".albatross" value="">\n'
        'Yahoo! JAPAN ID <input name="login"> パスワード <input type="password" name="passwd">\n</form>\n'
        '<script>document.getElementsByName(".albatross")[0].value = "%s";</script>' % (u, c, a)))


def login(h, st, q):
    key = (q.get(".u"), q.get(".challenge"), q.get(".albatross"))
    user = st.users.get(q.get("login"))
    if key not in st.challenges or user is None or user["password"] != q.get("passwd"):
        st.challenges.discard(key)
        raise Reply(200, page("ログイン", "<p>IDまたはパスワードが正しくありません。</p>"))
    st.challenges.discard(key)
    value = secrets.token_hex(16)
    st.cookies[value] = user["id"]
    raise Reply(200, page("ログイン", "<p>ログインしました。</p>"),
                headers=[("Set-Cookie", "Y=%s; domain=.yahoo.co.jp; path=/" % value)])


# --- OAuth 1.0 (RFC 5849) ---

def consumer(st, q):
    app = st.app(consumer_key=q.get("oauth_consumer_key"))
    if app is None:
        raise oauth_error("consumer_key_unknown")
    return app


def check_plaintext(q, app, token_secret):
    if q.get("oauth_signature") != enc(app["consumer_secret"]) + "&" + enc(token_secret):
        raise oauth_error("signature_invalid")


def form_reply(**values):
    raise Reply(200, "&".join("%s=%s" % kv for kv in values.items()).encode(), "text/plain")


def get_request_token(h, st, q):
    app = consumer(st, q)
    check_plaintext(q, app, "")
    token, secret = secrets.token_hex(12), secrets.token_hex(16)
    st.request_tokens[token] = {"secret": secret, "consumer_key": app["consumer_key"], "user": None, "verifier": None}
    print("approve: http://127.0.0.1:%d/oauth/v2/request_auth?oauth_token=%s" % (h.server.server_port, token), flush=True)
    form_reply(oauth_token=token, oauth_token_secret=secret, oauth_expires_in=3600, oauth_callback_confirmed="true")


def request_auth(h, st, q):
    token = st.request_tokens.get(q.get("oauth_token"))
    if token is None:
        raise Reply(400, page("エラー", "<p>このリクエストトークンは無効です。</p>"))
    if "login" in q:
        user = st.users.get(q["login"])
        if user is None or user["password"] != q.get("passwd"):
            raise Reply(200, page("エラー", "<p>IDまたはパスワードが正しくありません。</p>"))
        token["user"], token["verifier"] = user["id"], secrets.token_hex(3)
        raise Reply(200, page("認証コード", '<p>認証コード：<b id="verifier">%s</b></p>'
                                           "<p>この認証コードを CancelBid に入力してください。</p>" % token["verifier"]))
    raise Reply(200, page("アクセスの許可", (
        "<p>CancelBid に Yahoo! JAPAN ID でのアクセスを許可しますか？</p>\n"
        '<form method="post" action="request_auth"><input type="hidden" name="oauth_token" value="%s">\n'
        'Yahoo! JAPAN ID <input name="login"> パスワード <input type="password" name="passwd">\n'
        '<input type="submit" value="同意する"></form>') % html.escape(q["oauth_token"])))


def issue_access_token(st, app, user, handle):
    token, secret = secrets.token_hex(16), secrets.token_hex(16)
    st.access_tokens[token] = {"secret": secret, "consumer_key": app["consumer_key"], "user": user,
                               "handle": handle, "expires": time.time() + st.lifetime}
    guid = hashlib.sha1(user.encode()).hexdigest()[:26].upper()
    form_reply(oauth_token=token, oauth_token_secret=secret, oauth_expires_in=st.lifetime,
               oauth_session_handle=handle, oauth_authorization_expires_in=2592000, xoauth_yahoo_guid=guid)


def get_token(h, st, q):
    app = consumer(st, q)
    if "oauth_session_handle" in q:
        old = st.access_tokens.get(q.get("oauth_token"))
        if old is None or old["handle"] != q["oauth_session_handle"] or old["consumer_key"] != app["consumer_key"]:
            raise oauth_error("permission_denied")
        check_plaintext(q, app, old["secret"])
        del st.access_tokens[q["oauth_token"]]
        issue_access_token(st, app, old["user"], old["handle"])
    req = st.request_tokens.get(q.get("oauth_token"))
    if req is None or req["consumer_key"] != app["consumer_key"]:
        raise oauth_error("token_rejected")
    check_plaintext(q, app, req["secret"])
    if req["verifier"] is None or req["verifier"] != q.get("oauth_verifier"):
        raise oauth_error("permission_unknown" if req["verifier"] is None else "token_rejected")
    del st.request_tokens[q["oauth_token"]]
    issue_access_token(st, app, req["user"], secrets.token_hex(20))


def oauth_user(h, st, url):
    """Checks the HMAC-SHA1 Authorization header of an API call; answers the token owner."""
    auth = h.headers.get("Authorization") or ""
    if not auth.startswith("OAuth "):
        raise oauth_error("parameter_absent")
    p = {}
    for part in auth[6:].split(","):
        k, _, v = part.strip().partition("=")
        p[k] = urllib.parse.unquote(v.strip('"'))
    app = st.app(consumer_key=p.get("oauth_consumer_key"))
    if app is None:
        raise oauth_error("consumer_key_unknown")
    token = st.access_tokens.get(p.get("oauth_token"))
    if token is None or token["consumer_key"] != app["consumer_key"]:
        raise oauth_error("permission_denied")
    u = urllib.parse.urlsplit(url)
    params = urllib.parse.parse_qsl(u.query, keep_blank_values=True)
    params += [(k, v) for k, v in p.items() if k.startswith("oauth_") and k != "oauth_signature"]
    norm = "&".join("%s=%s" % kv for kv in sorted((enc(k), enc(v)) for k, v in params))
    base = "&".join(["GET", enc("%s://%s%s" % (u.scheme, u.hostname, u.path)), enc(norm)])
    key = (enc(app["consumer_secret"]) + "&" + enc(token["secret"])).encode()
    sig = base64.b64encode(hmac.new(key, base.encode(), hashlib.sha1).digest()).decode()
    if p.get("oauth_signature_method") != "HMAC-SHA1" or not hmac.compare_digest(sig, p.get("oauth_signature", "")):
        raise oauth_error("signature_invalid")
    if token["expires"] < time.time():
        raise oauth_error("token_expired")
    return token["user"]


# --- auction API ---

def api_app(st, q):
    app = st.app(appid=q.get("appid"))
    if app is None:
        raise Reply(400, xml('<Error><Message>Invalid appid.</Message></Error>'), "text/xml")


def my_selling_list(h, st, q):
    user = oauth_user(h, st, h.path)
    items = st.open_auctions(user)
    page_no = int(q.get("page") or 1)
    chunk = items[(page_no - 1) * PER_PAGE:page_no * PER_PAGE]
    raise Reply(200, xml('<ResultSet xmlns="urn:yahoo:jp:auc:mySellingList" totalResultsAvailable="%d" '
                         'totalResultsReturned="%d" firstResultPosition="%d">\n%s</ResultSet>\n' % (
                             len(items), len(chunk), (page_no - 1) * PER_PAGE + 1, "".join(
                                 "<Result><AuctionID>%s</AuctionID><Title>%s</Title>"
                                 "<AuctionItemUrl>http://page.auctions.yahoo.co.jp/jp/auction/%s</AuctionItemUrl>"
                                 "<Bids>%d</Bids><EndTime>%s</EndTime></Result>\n" % (
                                     a["id"], html.escape(a["title"]), a["id"], len(a["bids"]), endtime(a["end"]))
                                 for a in chunk))), "text/xml")


def selling_list(h, st, q):
    api_app(st, q)
    items = st.open_auctions(q.get("sellerID"))
    raise Reply(200, xml('<ResultSet xmlns="urn:yahoo:jp:auc:sellingList" totalResultsAvailable="%d" '
                         'totalResultsReturned="%d" firstResultPosition="1">\n%s</ResultSet>\n' % (
                             len(items), len(items), "".join(
                                 "<Result><AuctionID>%s</AuctionID><Title>%s</Title><EndTime>%s</EndTime></Result>\n"
                                 % (a["id"], html.escape(a["title"]), endtime(a["end"])) for a in items))), "text/xml")


def show_rating(h, st, q):
    api_app(st, q)
    user = st.users.get(q.get("id"))
    if user is None:
        raise Reply(400, xml('<Error><Message>No such user.</Message></Error>'), "text/xml")
    raise Reply(200, xml('<ResultSet totalResultsAvailable="1" totalResultsReturned="1"><Result><Id>%s</Id>'
                         '<Rating><TotalGoodRating>%d</TotalGoodRating><TotalBadRating>%d</TotalBadRating>'
                         '</Rating></Result></ResultSet>\n' % (user["id"], user["good"], user["bad"])), "text/xml")


# --- auction pages ---

def bid_hist(h, st, q):
    a = st.auctions.get(q.get("aID"))
    if a is None:
        raise Reply(404, page("エラー", "<p>このオークションは存在しません。</p>"))
    rows = []
    for i, bidder in reversed(list(enumerate(a["bids"]))):
        mark = "（最高額入札者）" if i == len(a["bids"]) - 1 else ""
        rows.append('<tr><td>%s / <a href="http://rating.auctions.yahoo.co.jp/jp/show/rating?userID=%s">評価</a>%s'
                    "</td><td>%d円</td></tr>" % (bidder, bidder, mark, 1000 + 100 * i))
    raise Reply(200, page("入札履歴 - " + html.escape(a["title"]),
                          "<!-- BIDHISTORY -->\n<table>\n<tr><th>入札者</th><th>入札額</th></tr>\n%s\n</table>\n"
                          "<!-- /BIDHISTORY -->" % "\n".join(rows)))


def cancel_bid(h, st, q):
    user = h.cookie_user(st)
    a = st.auctions.get(q.get("aID"))
    bidder = q.get("cancelBidUserID")
    if user is None:
        raise Reply(200, page("ログイン", "<p>ログインしてください。</p>"))
    if a is None or a["seller"] != user or bidder not in a["bids"]:
        raise Reply(200, page("入札の取り消し", "<p>この入札は取り消せません。</p>"))
    a["bids"] = [b for b in a["bids"] if b != bidder]
    if q.get("blacklist") == "on" and bidder not in st.users[user]["blacklist"]:
        st.users[user]["blacklist"].append(bidder)
    raise Reply(200, page("入札の取り消し", "<p>入札の取り消し\u3000完了</p><p>%s さんの入札を取り消しました。</p>" % bidder))


def local(h, st, q):
    path = urllib.parse.urlsplit(h.path).path
    if path == "/state":
        raise Reply(200, json.dumps(st.dump(), ensure_ascii=False, indent=1).encode(), "application/json")
    if path == "/oauth/v2/request_auth":
        request_auth(h, st, q)
    raise Reply(404, page("Not Found", "Not Found"))


ROUTES = {
    ("config.example", CONFIG_PATH): config,
    ("config.example", "*"): config_host,
    ("user.auctions.yahoo.co.jp", "/jp/show/mystatus"): mystatus,
    ("login.yahoo.co.jp", "/config/login"): login,
    ("auth.login.yahoo.co.jp", "/oauth/v2/get_request_token"): get_request_token,
    ("auth.login.yahoo.co.jp", "/oauth/v2/request_auth"): request_auth,
    ("auth.login.yahoo.co.jp", "/oauth/v2/get_token"): get_token,
    ("auctions.yahooapis.jp", "/AuctionWebService/V1/mySellingList"): my_selling_list,
    ("auctions.yahooapis.jp", "/AuctionWebService/V2/sellingList"): selling_list,
    ("auctions.yahooapis.jp", "/AuctionWebService/V1/ShowRating"): show_rating,
    ("page.auctions.yahoo.co.jp", "/jp/show/bid_hist"): bid_hist,
    ("edit.auctions.yahoo.co.jp", "/jp/config/cancelbid"): cancel_bid,
    ("local", "*"): local,
}

HTTPS_HOSTS = ["login.yahoo.co.jp", "auth.login.yahoo.co.jp"]


def tls_context():
    """A local CA (made once, trusted for Mono with cert-sync --user) and a certificate for the https hosts."""
    d = os.path.join(os.environ.get("XDG_CACHE_HOME") or os.path.expanduser("~/.cache"), "cancelbid-standin")
    ca, key, crt = (os.path.join(d, n) for n in ("ca.pem", "host.key", "host.pem"))
    if not os.path.exists(crt):
        os.makedirs(d, exist_ok=True)
        run = lambda *a: subprocess.run(a, check=True, cwd=d, stdout=subprocess.DEVNULL, stderr=subprocess.DEVNULL)
        run("openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-keyout", "ca.key", "-out", "ca.pem",
            "-days", "3650", "-subj", "/CN=CancelBid stand-in CA",
            "-addext", "basicConstraints=critical,CA:TRUE", "-addext", "keyUsage=critical,keyCertSign,cRLSign")
        with open(os.path.join(d, "ext.cnf"), "w") as f:
            f.write("subjectAltName=" + ",".join("DNS:" + n for n in HTTPS_HOSTS) + "\n")
        run("openssl", "req", "-newkey", "rsa:2048", "-nodes", "-keyout", "host.key", "-out", "host.csr",
            "-subj", "/CN=" + HTTPS_HOSTS[0])
        run("openssl", "x509", "-req", "-in", "host.csr", "-CA", "ca.pem", "-CAkey", "ca.key", "-CAcreateserial",
            "-out", "host.pem", "-days", "825", "-extfile", "ext.cnf")
        run("cert-sync", "--user", ca)
    ctx = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    ctx.load_cert_chain(crt, key)
    return ctx


def main():
    args = sys.argv[1:]
    port = 8080
    if "--port" in args:
        i = args.index("--port")
        port = int(args[i + 1])
        del args[i:i + 2]
    data = args[0] if args else os.path.join(os.path.dirname(os.path.abspath(__file__)), "data.json")
    server = http.server.ThreadingHTTPServer(("127.0.0.1", port), Handler)
    server.daemon_threads = True
    server.state = State(data)
    server.tls = tls_context()
    print("listening on %d" % server.server_port, flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
