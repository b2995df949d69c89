// ReportViewer control stand-in: shows the report server's HTML.
using System.Net;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Reporting.WebForms
{
    public class ReportViewer : WebControl
    {
        public bool ShowParameterPrompts, ShowCredentialPrompts;
        public int ZoomPercent;
        public ServerReport ServerReport { get; } = new ServerReport();

        /// <summary>
        /// Writes the downloaded HTML as it is and ignores the prompt and zoom fields, whereas the
        /// real viewer draws its own toolbar and report area.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write(ServerReport.Report);
        }
    }

    public class ServerReport
    {
        internal string Report, Parameters;
        public string ReportServerUrl { get; set; }
        public string ReportPath;

        public void SetParameters(ReportParameter[] parameters)
        {
            foreach (ReportParameter parameter in parameters)
                Parameters += parameter.Query;
        }

        public void Refresh()
        {
            Report = new WebClient().DownloadString(ReportServerUrl + "?" + ReportPath + "&rs:Format=HTML4.0" + Parameters);
        }
    }

    public class ReportParameter
    {
        internal string Query;

        public ReportParameter(string name, string value)
        {
            Query = "&" + name + "=" + value;
        }
    }
}
