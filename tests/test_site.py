import re, sqlite3
from urllib.request import urlopen

PAGE = 'http://127.0.0.1:8080/Default.aspx?rid='


def test_view_document():
    assert re.search(b'TaxInvoice.*<div>/Spar/Main XML_UID=2<', urlopen(PAGE + '2').read(), re.S)
    assert sqlite3.connect('remittance.db').execute('SELECT LastViewedDate FROM Documents WHERE XML_UID = 2').fetchone()[0]
    assert b'TaxInvoice' not in urlopen(PAGE + '9').read()

