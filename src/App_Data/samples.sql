INSERT INTO Documents (XML_UID, IsTaxInvoice) VALUES (1, 0), (2, 1)
