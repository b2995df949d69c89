using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;
using Microsoft.Reporting.WebForms;

/// <summary>
/// Shows a server report and exports remittance advice and tax invoice
/// documents as PDF, TIFF or web archive files.
/// </summary>
public partial class _Default : System.Web.UI.Page
{
    #region private members
    private string _dshDc = string.Empty;
    private string _dshDcIndicator = string.Empty;
    private string _uniqueId = "0";
    #endregion

    #region Load Page
    /// <summary>
    /// On load method
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //set up the report viewer form
        ReportViewer1.ShowParameterPrompts = true;
        ReportViewer1.ShowCredentialPrompts = true;
        ReportViewer1.ZoomPercent = 100;

       // Replaces the "0" default. This is null when the query has no rid, and it feeds both the
       // stored procedure and the report parameter.
       _uniqueId = Request.QueryString["rid"];

        var connString = ConfigurationManager.ConnectionStrings["connectionString"].ToString();
        using (SqlConnection conn = new SqlConnection(connString))
        {
            conn.Open();
            SqlCommand cmd = new SqlCommand("updateRAViewedDate", conn);
            cmd.Parameters.AddWithValue("@LastViewedDate", DateTime.Now.ToString());
            // Convert.ToInt32 turns a null rid into 0 but throws FormatException on non-numeric
            // text.
            cmd.Parameters.AddWithValue("@XML_UID", Convert.ToInt32(_uniqueId));
            // A missing session value becomes an empty string.
            cmd.Parameters.AddWithValue("@EAN_Number", Convert.ToString(Session["ProcEAN"]));
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            // CloseConnection closes the connection as soon as the reader is disposed.
            using (SqlDataReader dr = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection))
            {
                // With no row returned, TaxInvoice keeps the visibility set in markup.
                if (dr.HasRows)
                {
                    dr.Read();
                    TaxInvoice.Visible = (Convert.ToInt32(dr["IsTaxInvoice"])>0);
                }
            }
        }

        //Report processing and rendering will happen remotely on a report server
        ReportViewer1.ServerReport.ReportPath = "/Spar/Main";
        // This runs on every load, postbacks included, so the viewer always shows the rid from the
        // query string.
        ReportViewer1.ServerReport.SetParameters(new[] { new ReportParameter("XML_UID", _uniqueId) });
        ReportViewer1.ServerReport.Refresh();
        

    }
    #endregion

    #region Export methods
    protected enum ExportFormat
    {
        Pdf,
        Image,
        Mhtml
    }

    protected enum TypeOfForm
    {
        TaxInvoice,
        RemittanceAdvise
    }





    /// <summary>
    /// This subroutine renders a report using server side methods to the ReportExecution2005 
    /// service, and writes the resulting document to the result output response
    /// buffer.  The final output of the file is based on the selected option.  
    /// This code takes the following steps:
    ///  1.  Define authentication credentials
    ///  2.  Load the report on the server
    ///  3.  Send parameters to the server
    ///  4.  Request the file render and specify output format
    ///  5.  Write the file to the response
    /// </summary>
    protected void DoDocumentExport(ExportFormat exportFormat, TypeOfForm typeOfForm)
    {
        string deviceInfo = null;
        string extension = null;
        string encoding;
        string mimeType = string.Empty;
        ReportExecution2005.Warning[] _warnings;
        string[] _streamIDs;
        string reportFormatType = "";

        //  1.  Define authentication credentials
        ReportExecution2005.ReportExecutionService _executionService = new ReportExecution2005.ReportExecutionService();
        // The configured URL needs no trailing slash, because the path here begins with one.
        _executionService.Url = ConfigurationManager.AppSettings["ReportServerUrl"] + "/ReportExecution2005.asmx";
        // Calls the report server as the identity the page runs under.
        _executionService.Credentials = System.Net.CredentialCache.DefaultCredentials;

        switch (exportFormat)
        {
            case ExportFormat.Pdf:
                reportFormatType = "PDF";
                break;
            case ExportFormat.Image:
                reportFormatType = "IMAGE";
                break;
            case ExportFormat.Mhtml:
                reportFormatType = "MHTML";
                break;
        }

        // A report must be loaded first, because SetExecutionParameters and Render act on that
        // loaded execution.
        if (typeOfForm == TypeOfForm.RemittanceAdvise)
        {
            
            _executionService.LoadReport("/Spar/RemittancePrint", deviceInfo);
        }
            
        else if (typeOfForm == TypeOfForm.TaxInvoice)
        {
            

            _executionService.LoadReport("/Spar/TaxInvoicePrint", deviceInfo);
        }
            

        //  3.  Send parameters to the server

        ReportExecution2005.ParameterValue[] parameters;

        parameters = new ReportExecution2005.ParameterValue[1];
        parameters[0] = new ReportExecution2005.ParameterValue();
        parameters[0].Name = "XML_UID";
        // Page_Load runs before click handlers on a postback, so this is the rid read from the
        // current request.
        parameters[0].Value = _uniqueId;
        _executionService.SetExecutionParameters(parameters, "en-us");

        //   4.  Request the file render and specify output format
        byte[] File = _executionService.Render(reportFormatType, deviceInfo, out extension, out encoding, out mimeType, out _warnings, out _streamIDs);

        // The extension comes from the server's render result, for example "pdf01.pdf" for PDF.
        Response.AddHeader("content-disposition", "attachment; filename=pdf01." + extension);
        Response.OutputStream.Write(File, 0, File.Length);
        // Response.End stops page processing so no page markup is appended after the file bytes.
        // It does this by throwing ThreadAbortException, so nothing after it runs.
        Response.End();
    }

    protected void ExportToPdfClick(object sender, ImageClickEventArgs e)
    {

        DoDocumentExport(ExportFormat.Pdf, TypeOfForm.RemittanceAdvise);

    }



    protected void ExportToTiffClick(object sender, ImageClickEventArgs e)
    {

        DoDocumentExport(ExportFormat.Image, TypeOfForm.RemittanceAdvise);

    }

    protected void ExportToWebArchiveClick(object sender, ImageClickEventArgs e)
    {
        DoDocumentExport(ExportFormat.Mhtml, TypeOfForm.RemittanceAdvise);



    }

    protected void ExportTaxInvoiceToPdfClick(object sender, ImageClickEventArgs e)
    {

        DoDocumentExport(ExportFormat.Pdf, TypeOfForm.TaxInvoice);

    }



    protected void ExportTaxInvoiceToTiffClick(object sender, ImageClickEventArgs e)
    {

        DoDocumentExport(ExportFormat.Image, TypeOfForm.TaxInvoice);

    }

    protected void ExportTaxInvoiceToWebArchiveClick(object sender, ImageClickEventArgs e)
    {
        DoDocumentExport(ExportFormat.Mhtml, TypeOfForm.TaxInvoice);
    }
    #endregion
}
