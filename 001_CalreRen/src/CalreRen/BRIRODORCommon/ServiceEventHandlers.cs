namespace CalreRen.BRIRODORCommon
{
	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void AddACToHistoryCompletedEventHandler(object sender, AddACToHistoryCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void AddRegisterUserInfoCompletedEventHandler(object sender, AddRegisterUserInfoCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void ChangeCellPhoneCompletedEventHandler(object sender, ChangeCellPhoneCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void DoesAccountExistCompletedEventHandler(object sender, DoesAccountExistCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void ForgetAndChangePasswordCompletedEventHandler(object sender, ForgetAndChangePasswordCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void Generate1WeeksFreeAC32CompletedEventHandler(object sender, Generate1WeeksFreeAC32CompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void Generate1WeeksFreeACCompletedEventHandler(object sender, Generate1WeeksFreeACCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void GenerateACForWebCompletedEventHandler(object sender, GenerateACForWebCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void GenerateACForWebHardDogCompletedEventHandler(object sender, GenerateACForWebHardDogCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void GenerateACFreeAC6CompletedEventHandler(object sender, GenerateACFreeAC6CompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void GenerateACFreeAC7CompletedEventHandler(object sender, GenerateACFreeAC7CompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void GenerateACFreeACv63CompletedEventHandler(object sender, GenerateACFreeACv63CompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void GenerateACRemoteCompletedEventHandler(object sender, GenerateACRemoteCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void GetACSourceStringCompletedEventHandler(object sender, GetACSourceStringCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void GetCurrentTimeCompletedEventHandler(object sender, GetCurrentTimeCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void GetPasswordCompletedEventHandler(object sender, GetPasswordCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void GetPurchaseDetailsFromACCompletedEventHandler(object sender, GetPurchaseDetailsFromACCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void GetPusherIdCompletedEventHandler(object sender, GetPusherIdCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void GetUserInfoByHDIDCompletedEventHandler(object sender, GetUserInfoByHDIDCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void HelloWorldCompletedEventHandler(object sender, HelloWorldCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void IsACUsedCompletedEventHandler(object sender, IsACUsedCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void IsCellPhoneUsedCompletedEventHandler(object sender, IsCellPhoneUsedCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void IsPusherIdCompletedEventHandler(object sender, IsPusherIdCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void LogBRIRODORExceptionCompletedEventHandler(object sender, LogBRIRODORExceptionCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void LoginCompletedEventHandler(object sender, LoginCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void ReplaceLicenseAndUpdateDBCompletedEventHandler(object sender, ReplaceLicenseAndUpdateDBCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void ReplaceLicenseCompletedEventHandler(object sender, ReplaceLicenseCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void SaveIPAndHDIDCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void SaveIPAndHDIDNameCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void SaveReceiverToWebCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void SubmitRequestCompletedEventHandler(object sender, SubmitRequestCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public delegate void UpdateUseStatusCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
