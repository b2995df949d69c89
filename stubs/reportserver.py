#!/usr/bin/python3
# Report server stand-in: URL access.
from http.server import BaseHTTPRequestHandler, HTTPServer


def render(format, path, parameters):
    text = ' '.join([path] + ['='.join(parameter) for parameter in parameters])
    page = '<div>%s</div>' % text
    return page.encode(), 'html', 'text/html'


class Handler(BaseHTTPRequestHandler):
    def reply(self, body, mime_type):
        self.send_response(200)
        self.send_header('Content-Type', mime_type)
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        path, *parameters = self.path.split('?')[1].split('&')
        self.reply(*render('HTML4.0', path, [p.split('=') for p in parameters if p[:3] != 'rs:'])[::2])


HTTPServer(('127.0.0.1', 8081), Handler).serve_forever()
