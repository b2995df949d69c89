#!/usr/bin/python3
# Report server stand-in: URL access and the ReportExecution2005 web service.
import base64, io, re
from email.mime.multipart import MIMEMultipart
from email.mime.text import MIMEText
from http.server import BaseHTTPRequestHandler, HTTPServer
from PIL import Image, ImageDraw

executions = []


def render(format, path, parameters):
    text = ' '.join([path] + ['='.join(parameter) for parameter in parameters])
    page = '<div>%s</div>' % text
    if format == 'HTML4.0':
        return page.encode(), 'html', 'text/html'
    if format == 'MHTML':
        return MIMEMultipart('related', None, [MIMEText(page, 'html')]).as_bytes(), 'mhtml', 'multipart/related'
    image = Image.new('1', (600, 40), 1)
    ImageDraw.Draw(image).text((10, 10), text, 0)
    output = io.BytesIO()
    if format == 'PDF':
        image.save(output, 'PDF', title=text)
        return output.getvalue(), 'pdf', 'application/pdf'
    image.save(output, 'TIFF', description=text)
    return output.getvalue(), 'tif', 'image/tiff'


class Handler(BaseHTTPRequestHandler):
    def reply(self, body, mime_type):
        self.send_response(200)
        self.send_header('Content-Type', mime_type)
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        path, *parameters = self.path.split('?')[1].split('&')
        self.reply(*render('HTML4.0', path, [p.split('=') for p in parameters if p[:3] != 'rs:'])[::2])

    def do_POST(self):
        body = self.rfile.read(int(self.headers['Content-Length'])).decode()
        request = dict(re.findall(r'<(\w+)>([^<]*)<', body))
        method = self.headers['SOAPAction'].split('/')[-1][:-1]
        header = answer = ''
        if method == 'LoadReport':
            executions.append([request['Report'], []])
            header = '<ExecutionHeader><ExecutionID>%d</ExecutionID></ExecutionHeader>' % (len(executions) - 1)
        elif method == 'SetExecutionParameters':
            executions[int(request['ExecutionID'])][1] = re.findall('<Name>(.*?)</Name><Value>(.*?)<', body)
        else:
            result, extension, mime_type = render(request['Format'], *executions[int(request['ExecutionID'])])
            answer = '<Result>%s</Result><Extension>%s</Extension><MimeType>%s</MimeType>' % (base64.b64encode(result).decode(), extension, mime_type)
        self.reply(('<s:Envelope xmlns:s="http://schemas.xmlsoap.org/soap/envelope/" xmlns="http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices">'
                    '<s:Header>%s</s:Header><s:Body><%sResponse>%s</%sResponse></s:Body></s:Envelope>' % (header, method, answer, method)).encode(), 'text/xml')


HTTPServer(('127.0.0.1', 8081), Handler).serve_forever()
