#!/usr/bin/env python3
"""Stand-in for the product's update server, which can't be had here.

It answers every GET on 127.0.0.1 with the newest version written in a file (one line, e.g.
2.1.0.0), read anew for each request. The program asks it at the Core setting UpdateUrl,
by default http://127.0.0.1:47812/version.
usage: update_server.py VERSION_FILE [port]
"""
import http.server, sys

version_file = sys.argv[1]
port = int(sys.argv[2]) if len(sys.argv) > 2 else 47812


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        with open(version_file, 'rb') as f:
            body = f.read().strip()
        self.send_response(200)
        self.send_header('Content-Type', 'text/plain')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)


http.server.HTTPServer(('127.0.0.1', port), Handler).serve_forever()
