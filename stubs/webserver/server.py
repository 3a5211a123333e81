"""Stand-in for the web sites the program downloads from (here the methods library: its method
collection zip and the page that offers it), on 127.0.0.1; Python 3 standard library only.

Start: python3 stubs/webserver/server.py [port]   (port 8080 if none is given)
ROUTES maps a URL path to a handler: handler(request) -> (content type, body bytes), where request
is the http.server request handler (its path holds the query). The data files are in data/.
"""
import io
import os
import sys
import zipfile
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

DATA = os.path.join(os.path.dirname(os.path.abspath(__file__)), "data")


def method_collection_zip(request):
    """The method collection zip of the methods library, built now from the XML data file."""
    buffer = io.BytesIO()
    with zipfile.ZipFile(buffer, "w", zipfile.ZIP_DEFLATED) as archive:
        archive.write(os.path.join(DATA, "allmeths.xml"), "allmeths.xml")
    return "application/zip", buffer.getvalue()


def method_collections_page(request):
    """The methods library's page that offers the collection zip."""
    page = '<html><body><a href="allmeths-xml.zip">All methods (XML, zip)</a></body></html>'
    return "text/html", page.encode("utf-8")


ROUTES = {
    "/method-collections/xml-zip-files/allmeths-xml.zip": method_collection_zip,
    "/method-collections/xml-zip-files/index.htm": method_collections_page,
}


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        route = ROUTES.get(self.path.split("?")[0])
        if route is None:
            self.send_error(404)
            return
        content_type, body = route(self)
        self.send_response(200)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8080
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
