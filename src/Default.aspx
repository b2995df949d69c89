<%@ Page CodeFile="Default.aspx.cs" Inherits="_Default" %>
<%@ Register Assembly="Microsoft.ReportViewer.WebForms" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>
<form runat="server">
Remittance advice:
<asp:ImageButton ID="ExportToPdf" runat="server" AlternateText="PDF" OnClick="ExportToPdfClick" />
<asp:ImageButton ID="ExportToTiff" runat="server" AlternateText="TIFF" OnClick="ExportToTiffClick" />
<asp:ImageButton ID="ExportToWebArchive" runat="server" AlternateText="Web archive" OnClick="ExportToWebArchiveClick" />
<asp:PlaceHolder ID="TaxInvoice" runat="server" Visible="false">
Tax invoice:
<asp:ImageButton ID="ExportTaxInvoiceToPdf" runat="server" AlternateText="PDF" OnClick="ExportTaxInvoiceToPdfClick" />
<asp:ImageButton ID="ExportTaxInvoiceToTiff" runat="server" AlternateText="TIFF" OnClick="ExportTaxInvoiceToTiffClick" />
<asp:ImageButton ID="ExportTaxInvoiceToWebArchive" runat="server" AlternateText="Web archive" OnClick="ExportTaxInvoiceToWebArchiveClick" />
</asp:PlaceHolder>
<rsweb:ReportViewer ID="ReportViewer1" runat="server"><ServerReport ReportServerUrl="<%$ AppSettings:ReportServerUrl %>" /></rsweb:ReportViewer>
</form>
