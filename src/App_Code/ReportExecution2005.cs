/*
 * Hand-written SOAP client proxy that loads a report on a report execution web service, sets its
 * parameters and renders it to bytes. All three calls share one execution session through
 * ExecutionHeaderValue. LoadReport fills it from the response header, and the other two calls send
 * it back, so LoadReport has to run first on the same proxy instance.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace ReportExecution2005
{
    [WebServiceBinding(Namespace = "http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices")]
    public class ReportExecutionService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Stays null until LoadReport fills it or the caller sets it, so parameters sent or
        /// renders made before that carry no session header.
        /// </summary>
        public ExecutionHeader ExecutionHeaderValue;

        [SoapDocumentMethod, SoapHeader("ExecutionHeaderValue", Direction = SoapHeaderDirection.Out)]
        public void LoadReport(string Report, string HistoryID)
        {
            Invoke("LoadReport", new object[] { Report, HistoryID });
        }

        [SoapDocumentMethod, SoapHeader("ExecutionHeaderValue")]
        public void SetExecutionParameters(ParameterValue[] Parameters, string ParameterLanguage)
        {
            Invoke("SetExecutionParameters", new object[] { Parameters, ParameterLanguage });
        }

        [SoapDocumentMethod, SoapHeader("ExecutionHeaderValue")]
        [return: XmlElement("Result")]
        public byte[] Render(string Format, string DeviceInfo, out string Extension, out string Encoding, out string MimeType, out Warning[] Warnings, out string[] StreamIds)
        {
            // Invoke returns the return value at index 0 and the out parameters after it in
            // declaration order, so Extension comes from index 1 and StreamIds from index 5.
            object[] results = Invoke("Render", new object[] { Format, DeviceInfo });
            Extension = (string)results[1];
            Encoding = (string)results[2];
            MimeType = (string)results[3];
            Warnings = (Warning[])results[4];
            StreamIds = (string[])results[5];
            return (byte[])results[0];
        }
    }

    public class ExecutionHeader : SoapHeader
    {
        public string ExecutionID;
    }

    public class ParameterValue
    {
        public string Name, Value;
    }

    public class Warning
    {
    }
}
