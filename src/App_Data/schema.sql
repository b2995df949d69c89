CREATE TABLE Documents (XML_UID int PRIMARY KEY, IsTaxInvoice int, LastViewedDate nvarchar(30), EAN_Number nvarchar(20))
GO
CREATE PROCEDURE updateRAViewedDate @LastViewedDate nvarchar(30), @XML_UID int, @EAN_Number nvarchar(20) AS
UPDATE Documents SET LastViewedDate = @LastViewedDate, EAN_Number = @EAN_Number WHERE XML_UID = @XML_UID;
SELECT IsTaxInvoice FROM Documents WHERE XML_UID = @XML_UID
GO
