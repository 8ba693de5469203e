namespace CalreRen.BRIRODORCommon
{
	/// <summary>
	/// The client proxy of the BRIRODORCommon web service (System.Web.Services client style).
	/// Its address comes from the setting BRIRODOR_SERVICE_URL (an environment variable), which points at this machine.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	[System.Web.Services.WebServiceBinding(Name = "BRIRODORCommonSoap", Namespace = "http://tempuri.org/")]
	public partial class BRIRODORCommon : System.Web.Services.Protocols.SoapHttpClientProtocol
	{
		public BRIRODORCommon()
		{
			this.Url = ServiceUrl;
		}

		/// <summary>The service address: the setting BRIRODOR_SERVICE_URL, else the service on this machine.</summary>
		public static string ServiceUrl
		{
			get
			{
				string url = System.Environment.GetEnvironmentVariable("BRIRODOR_SERVICE_URL");
				return string.IsNullOrEmpty(url) ? "http://localhost/BRIRODORCommon/BRIRODORCommon.asmx" : url;
			}
		}

		[System.Web.Services.Protocols.SoapDocumentMethod("http://tempuri.org/LogBRIRODORException", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public string LogBRIRODORException(string asmName, string cmdName, string whyAndHow, string msg, string stack, string time, string machine, string appVer, string key)
		{
			object[] results = this.Invoke("LogBRIRODORException", new object[] { asmName, cmdName, whyAndHow, msg, stack, time, machine, appVer, key });
			return ((string)(results[0]));
		}
	}
}
