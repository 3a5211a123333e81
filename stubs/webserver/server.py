#!/usr/bin/env python3
"""Stand-in for the web sites the program talks to, served on 127.0.0.1 (Python 3 standard
library only):

- the methods library: its method collection zip, built when asked from data/allmeths.xml, and
  the page that offers it;
- the performance site: search.php (the performances of data/performances.xml that meet every
  criterion the request carries, in the site's XML export), export.php?id= (one performance's
  XML export), view.php?id= (a performance's page) and submit.php (the submission form);
- the version check: latestversion.txt (the latest version, then the installer's file name) and
  that installer.

Start: python3 stubs/webserver/server.py [port]   (port 8080 by default)
ROUTES maps a URL path to a handler: handler(query) -> (status, content type, body bytes).
"""
import io
import os
import sys
import xml.etree.ElementTree as ET
import zipfile
from html import escape
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlsplit

DATA = os.path.join(os.path.dirname(os.path.abspath(__file__)), "data")


def performances():
    return ET.parse(os.path.join(DATA, "performances.xml")).getroot().findall("performance")


def place_name(performance, kind):
    return next((name.text or "" for name in performance.iter("place-name") if name.get("type") == kind), "")


def contains(text, criterion):
    return criterion.lower() in (text or "").lower()


def matches(performance, query):
    """Whether the performance meets every criterion of a search request."""
    get = lambda name: query.get(name, [""])[0].strip()
    ring = performance.find("place/ring")
    date = performance.findtext("date") or ""
    return all([
        contains(performance.findtext("association"), get("association")),
        not get("ringer") or any(contains(ringer.text, get("ringer")) for ringer in performance.iter("ringer")),
        contains(place_name(performance, "place"), get("place")),
        contains(place_name(performance, "dedication"), get("dedication")),
        contains(place_name(performance, "county"), get("county")),
        contains(performance.findtext("title/method"), get("method")),
        not get("date_from") or date >= get("date_from"),
        not get("date_to") or date <= get("date_to"),
        not get("bells") or (ring is not None and ring.get("type") == get("bells")),
        not get("length") or (int(performance.findtext("title/changes") or 0) >= 5000) == (get("length") == "peal"),
    ])


def xml_reply(element):
    return 200, "text/xml; charset=utf-8", ET.tostring(element, encoding="utf-8")


def html_reply(title, body):
    return 200, "text/html; charset=utf-8", ("<html><head><title>%s</title></head><body><div id=\"page-content\"><h1>%s</h1>%s</div></body></html>" % (escape(title), escape(title), body)).encode("utf-8")


def find(query):
    return next((p for p in performances() if p.get("id") == query.get("id", [""])[0]), None)


def search(query):
    found = ET.Element("performances")
    found.extend(p for p in performances() if matches(p, query))
    return xml_reply(found)


def export(query):
    performance = find(query)
    return xml_reply(performance) if performance is not None else (404, "text/plain", b"No such performance")


def view(query):
    performance = find(query)
    if performance is None:
        return 404, "text/plain", b"No such performance"
    lines = [", ".join(place_name(performance, kind) for kind in ("dedication", "place", "county")), performance.findtext("date"),
             "%s %s" % (performance.findtext("title/changes"), performance.findtext("title/method"))]
    lines += ["%s %s" % (ringer.get("bell"), ringer.text) for ringer in performance.iter("ringer")]
    lines += [footnote.text or "" for footnote in performance.iter("footnote")]
    return html_reply(performance.findtext("association") or "Performance", "<br>".join(escape(line or "") for line in lines))


def submit(query):
    fields = ["association", "place", "dedication", "county", "date", "changes", "method", "duration", "composer", "footnotes"]
    fields += ["ringer%d" % bell for bell in range(1, 17)]
    inputs = "".join("<p>%s <input name=\"%s\"></p>" % (name, name) for name in fields)
    checks = "".join("<p>conductor%d <input type=\"checkbox\" name=\"conductor%d\"></p>" % (bell, bell) for bell in range(1, 17))
    return html_reply("Submit a performance", "<form method=\"post\" action=\"submit.php\">%s<p>handbells <input type=\"checkbox\" name=\"handbells\"></p>%s<input type=\"submit\" value=\"Submit\"></form>" % (inputs, checks))


def data_file(name, content_type):
    def reply(query):
        with open(os.path.join(DATA, name), "rb") as f:
            return 200, content_type, f.read()
    return reply


def method_collection_zip(query):
    """The method collection zip of the methods library, built now from the XML data file."""
    buffer = io.BytesIO()
    with zipfile.ZipFile(buffer, "w", zipfile.ZIP_DEFLATED) as archive:
        archive.write(os.path.join(DATA, "allmeths.xml"), "allmeths.xml")
    return 200, "application/zip", buffer.getvalue()


def method_collections_page(query):
    """The methods library's page that offers the collection zip."""
    return html_reply("Method collections", '<a href="allmeths-xml.zip">All methods (XML, zip)</a>')


with open(os.path.join(DATA, "latestversion.txt")) as version_file:
    INSTALLER = version_file.read().split()[1]

ROUTES = {
    "/method-collections/xml-zip-files/allmeths-xml.zip": method_collection_zip,
    "/method-collections/xml-zip-files/index.htm": method_collections_page,
    "/search.php": search,
    "/export.php": export,
    "/view.php": view,
    "/submit.php": submit,
    "/latestversion.txt": data_file("latestversion.txt", "text/plain"),
    "/" + INSTALLER: data_file(INSTALLER, "application/octet-stream"),
}


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        route = ROUTES.get(url.path)
        status, content_type, body = route(parse_qs(url.query)) if route else (404, "text/plain", b"Not found")
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8080
    HTTPServer(("127.0.0.1", port), Handler).serve_forever()
