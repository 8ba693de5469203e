namespace TalteNix.BRIRODORCommon1
{
	/// <summary>
	/// The BRIRODORCommon web service proxy with the licence, trial and login calls; the address is the one of CalreRen's proxy (BRIRODOR_SERVICE_URL, else this machine).
	/// </summary>
	[System.Web.Services.WebServiceBinding(Name = "BRIRODORCommonSoap", Namespace = "http://tempuri.org/")]
	public partial class BRIRODORCommon : CalreRen.BRIRODORCommon.BRIRODORCommon
	{
		[System.Web.Services.Protocols.SoapDocumentMethod("http://tempuri.org/IsACUsed", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public bool IsACUsed(string sn, string hd, string ac, string pswd)
		{
			object[] results = this.Invoke("IsACUsed", new object[] { sn, hd, ac, pswd });
			return ((bool)(results[0]));
		}

		[System.Web.Services.Protocols.SoapDocumentMethod("http://tempuri.org/GetCurrentTime", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public System.DateTime GetCurrentTime()
		{
			object[] results = this.Invoke("GetCurrentTime", new object[] {  });
			return ((System.DateTime)(results[0]));
		}

		[System.Web.Services.Protocols.SoapDocumentMethod("http://tempuri.org/LoggedInCloud", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public bool LoggedInCloud(string cellphone, string psw, string hdid)
		{
			object[] results = this.Invoke("LoggedInCloud", new object[] { cellphone, psw, hdid });
			return ((bool)(results[0]));
		}

		[System.Web.Services.Protocols.SoapDocumentMethod("http://tempuri.org/HasSpecialGrace", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public bool HasSpecialGrace(string cellphone, string psw, string hdid)
		{
			object[] results = this.Invoke("HasSpecialGrace", new object[] { cellphone, psw, hdid });
			return ((bool)(results[0]));
		}

		[System.Web.Services.Protocols.SoapDocumentMethod("http://tempuri.org/IsFreeTimeSlot", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public bool IsFreeTimeSlot(string code)
		{
			object[] results = this.Invoke("IsFreeTimeSlot", new object[] { code });
			return ((bool)(results[0]));
		}

		[System.Web.Services.Protocols.SoapDocumentMethod("http://tempuri.org/DoesTrialExist", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public bool DoesTrialExist(string userOrCode, bool dogMode, string appVersion)
		{
			object[] results = this.Invoke("DoesTrialExist", new object[] { userOrCode, dogMode, appVersion });
			return ((bool)(results[0]));
		}

		[System.Web.Services.Protocols.SoapDocumentMethod("http://tempuri.org/GetPromption", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public string GetPromption()
		{
			object[] results = this.Invoke("GetPromption", new object[] {  });
			return ((string)(results[0]));
		}

		[System.Web.Services.Protocols.SoapDocumentMethod("http://tempuri.org/GetShopLink", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public string GetShopLink()
		{
			object[] results = this.Invoke("GetShopLink", new object[] {  });
			return ((string)(results[0]));
		}

		[System.Web.Services.Protocols.SoapDocumentMethod("http://tempuri.org/GetVersionReleaseDate", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public string GetVersionReleaseDate(string versionT)
		{
			object[] results = this.Invoke("GetVersionReleaseDate", new object[] { versionT });
			return ((string)(results[0]));
		}

		[System.Web.Services.Protocols.SoapDocumentMethod("http://tempuri.org/GetHighestVersion", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public string GetHighestVersion(System.DateTime dtStart, int upYears)
		{
			object[] results = this.Invoke("GetHighestVersion", new object[] { dtStart, upYears });
			return ((string)(results[0]));
		}

		[System.Web.Services.Protocols.SoapDocumentMethod("http://tempuri.org/GetUpgradeContact", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public string GetUpgradeContact()
		{
			object[] results = this.Invoke("GetUpgradeContact", new object[] {  });
			return ((string)(results[0]));
		}

		[System.Web.Services.Protocols.SoapDocumentMethod("http://tempuri.org/GetNewVerTrialDays", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public int GetNewVerTrialDays(string sn, string requestCode, string kmVersion, int isZhengban)
		{
			object[] results = this.Invoke("GetNewVerTrialDays", new object[] { sn, requestCode, kmVersion, isZhengban });
			return ((int)(results[0]));
		}

		[System.Web.Services.Protocols.SoapDocumentMethod("http://tempuri.org/DoesLicValid", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public bool DoesLicValid(string sn, string id, bool isDog, out int count)
		{
			object[] results = this.Invoke("DoesLicValid", new object[] { sn, id, isDog });
			count = ((int)(results[1]));
			return ((bool)(results[0]));
		}
	}
}
