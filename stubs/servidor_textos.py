# Stand-in for the game's text server that php_text downloads from: serves the content of one file for any
# GET, on 127.0.0.1 at the given port. Usage: python3 servidor_textos.py PORT FILE
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


class Textos(BaseHTTPRequestHandler):
    def do_GET(self):
        with open(sys.argv[2], "rb") as f:
            data = f.read()
        self.send_response(200)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


HTTPServer(("127.0.0.1", int(sys.argv[1])), Textos).serve_forever()
