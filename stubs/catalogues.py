"""Stand-in for the two catalogue sites the scrapers read (www.ifanca.org and
muslimconsumergroup.com), so the site and its tests run without them. Reached as an HTTP proxy: it
answers /product/products/catalog/page:N and /products_list.html?panna=N with the products
of catalogues.tsv for page N, in the table layout each scraper reads.
Usage: python3 catalogues.py PORT (0 picks a free port); prints the port once listening."""
import http.server, os, re, sys

ROWS = [l.rstrip("\n").split("\t") for l in open(os.path.join(os.path.dirname(__file__), "catalogues.tsv"))
        if not l.startswith("#")]


def ifanca(page):
    rows = "".join("<tr><td><a href='#'>%s</a></td><td><a href='#'>%s</a></td></tr>" % tuple(r[2:4])
                   for r in ROWS if r[:2] == ["ifanca", page])
    return "<table class='tablebg'><tr><th>Product</th><th>Company</th></tr>%s</table>" % rows


def mcg(page):
    rows = "".join("<tr><td><img src='s.gif' title='%s'></td><td>%s</td><td>%s</td><td>%s</td><td>%s</td></tr>"
                   % tuple(r[2:7]) for r in ROWS if r[:2] == ["mcg", page])
    return "<table id='list_table'><tr><th></th><th>Product</th><th>Category</th><th>Brand</th><th>Comment</th></tr>%s</table>" % rows


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        m = re.search(r"/product/products/catalog/page:(\d+)$", self.path)
        n = re.search(r"/products_list\.html\?panna=(\d+)$", self.path)
        if not (m or n):
            return self.send_error(404)
        body = ("<html><body>%s</body></html>" % (ifanca(m.group(1)) if m else mcg(n.group(1)))).encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/html; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, *args):
        pass


server = http.server.ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
print(server.server_port, flush=True)
server.serve_forever()
