import re, sqlite3
from urllib.parse import urlencode
from urllib.request import urlopen

PAGE = 'http://127.0.0.1:8080/Default.aspx?rid='


def export(button):
    form = re.findall(r'id="(__\w+)" value="([^"]*)"', urlopen(PAGE + '2').read().decode())
    response = urlopen(PAGE + '2', urlencode(form + [(button + '.x', 0), (button + '.y', 0)]).encode())
    return response.headers['Content-Disposition'].split('=')[1].encode() + response.read()


def test_view_document():
    assert re.search(b'TaxInvoice.*<div>/Spar/Main XML_UID=2<', urlopen(PAGE + '2').read(), re.S)
    assert sqlite3.connect('remittance.db').execute('SELECT LastViewedDate FROM Documents WHERE XML_UID = 2').fetchone()[0]
    assert b'TaxInvoice' not in urlopen(PAGE + '9').read()


def test_export_remittance_advice():
    assert re.match(b'pdf01.pdf%PDF.*' + '/Spar/RemittancePrint XML_UID=2'.encode('utf-16-be'), export('ExportToPdf'), re.S)


def test_export_tax_invoice():
    assert re.match(rb'pdf01.tifII\*.*/Spar/TaxInvoicePrint XML_UID=2', export('ExportTaxInvoiceToTiff'), re.S)
    assert re.match(b'pdf01.mhtml.*multipart/related.*<div>/Spar/TaxInvoicePrint XML_UID=2<', export('ExportTaxInvoiceToWebArchive'), re.S)
