namespace CalreRen.BRIRODORCommon
{
	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class AddACToHistoryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal AddACToHistoryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class AddRegisterUserInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal AddRegisterUserInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class ChangeCellPhoneCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal ChangeCellPhoneCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class DoesAccountExistCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal DoesAccountExistCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public bool Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((bool)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class ForgetAndChangePasswordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal ForgetAndChangePasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class Generate1WeeksFreeAC32CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal Generate1WeeksFreeAC32CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class Generate1WeeksFreeACCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal Generate1WeeksFreeACCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class GenerateACForWebCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal GenerateACForWebCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class GenerateACForWebHardDogCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal GenerateACForWebHardDogCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class GenerateACFreeAC6CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal GenerateACFreeAC6CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class GenerateACFreeAC7CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal GenerateACFreeAC7CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class GenerateACFreeACv63CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal GenerateACFreeACv63CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class GenerateACRemoteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal GenerateACRemoteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class GetACSourceStringCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal GetACSourceStringCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class GetCurrentTimeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal GetCurrentTimeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class GetPasswordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal GetPasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class GetPurchaseDetailsFromACCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal GetPurchaseDetailsFromACCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class GetPusherIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal GetPusherIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class GetUserInfoByHDIDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal GetUserInfoByHDIDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class HelloWorldCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal HelloWorldCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class IsACUsedCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal IsACUsedCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public bool Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((bool)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class IsCellPhoneUsedCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal IsCellPhoneUsedCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public bool Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((bool)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class IsPusherIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal IsPusherIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public bool Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((bool)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class LogBRIRODORExceptionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal LogBRIRODORExceptionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class LoginCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal LoginCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class ReplaceLicenseAndUpdateDBCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal ReplaceLicenseAndUpdateDBCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class ReplaceLicenseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal ReplaceLicenseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.3761.0")]
	public partial class SubmitRequestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal SubmitRequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

}
