/*
 * Runs the licensing flow before the main window. The constructor asks the engine for the product
 * status and shows the plain splash, a modal about/trial dialog, or an activation attempt. The
 * modal dialog branches to exit, a trial request or registration, and registration can fall
 * through to an older-key dialog and back. These methods call one another recursively until
 * activation succeeds, the user cancels, or an exception is thrown, which propagates to Main and
 * ends startup. Hide later closes the plain splash window half a second after being called, on a
 * timer thread.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Languages;
using pelvavio.Controller;
using pelvavio.Controller.HelpProvider;
using pelvavio.Windows.Forms;
using pelvavio.Interface;
using System.Timers;
using pelvavio.Win32;


namespace pelvavio
{
	public class SplashScreenShow
	{
		[DllImport("Kernel32.dll")]
		private static extern bool IsDebuggerPresent();
	
		/// <summary>
		/// Engine message codes that pick which error text is shown after registration or
		/// activation.
		/// </summary>
		private const int MSG_RETRY = 82;
		private const int F3_MSG_UNUSABLE_KEY = 50;
		private const int F5_MSG_UNUSABLE_KEY = 81;
		private const int F6_MSG_UNUSABLE_KEY = 98;
		private const int MSG_REINSTALL = 34;
		
		/// <summary>
		/// STATE_EXPIRED and STATE_EXIT share 3, and STATE_TRIAL and STATE_NETWORK share 1; what a
		/// value means depends on which engine call returned it.
		/// </summary>
		private const int STATE_EXPIRED = 3;
		private const int STATE_TRIAL = 1;
		private const int STATE_ACTIVATE = 0;
		private const int STATE_EXIT = 3;
		private const int STATE_ERROR = 2;
		private const int STATE_NETWORK = 1;
		
		private const int F3_STATE_RETRY_KEY1 = 2;
		private const int F3_STATE_RETRY_KEY2 = 3;
		
		private const int F4_STATE_RETRY_KEY1 = 1;
		private const int F4_STATE_RETRY_KEY2 = 2;

		private const int DEBUGGING_STATUS = 1104;
		/// <summary>
		/// Passed as the days argument when the trial key is empty.
		/// </summary>
		private const int NO_MORE_MSG = -2;
	
		private bool _removeMenuItem = false;
		/// <summary>
		/// Filled on first read, so IsDebuggerPresent is called at most once per process.
		/// </summary>
		private static bool? s_isDebugging;
		private AboutWindow _aw;
		private static bool IsDebugging
		{
			get
			{
				if (!s_isDebugging.HasValue)
					s_isDebugging = IsDebuggerPresent();

				return s_isDebugging.Value;
			}
		}
		public bool RemoveMenuItem
		{
			get {  return this._removeMenuItem; }
		}
		/// <summary>
		/// Set when a register dialog is cancelled; after the about dialog closes,
		/// ShowAdvancedSplashScreen re-reads the product status and starts over.
		/// </summary>
		private bool _doCancelInPurchaseDialog = false;
		private RegisterInfos _registerInfo;
		private RegisterInfos _oldRegisterInfo;
		private RegisterDialog _rw;
		private RegisterDialog _oldrw;
		
		/// <summary>
		/// State 2 or any value not listed returns with no dialog, leaving _removeMenuItem false,
		/// so Main's later ShowSplashScreen call shows the plain splash.
		/// </summary>
		public SplashScreenShow()
		{
			int state = 0, msgId = 0;
			string name = null, company = null, key = null;
	    
			_rw = new RegisterDialog(false);
			_oldrw = new RegisterDialog(true);
			  
			Interface.EngineStatic.getProductStatus(ref state);               

			switch (state)
            {
				case(DEBUGGING_STATUS):
					throw new Exception("Quit application - Debugger present");
					
				case(STATE_EXPIRED):
					
					ShowAdvancedSplashScreen(null, "DEMO", null, 0);
					return;
					
				case (STATE_TRIAL):
					Interface.EngineStatic.getRegistrationInfos(ref key, ref name, ref company, ref msgId);
					
					// An empty key replaces the message id with NO_MORE_MSG before the dialog
					// opens.
					if (key.CompareTo("") == 0)
						msgId = NO_MORE_MSG;
					
					ShowAdvancedSplashScreen(key, "DEMO", company, msgId);
					return;
					
				case(STATE_ACTIVATE):
					// The plain splash is shown here and the flag is then set, so Main's own
					// ShowSplashScreen call returns at once; a failed activation falls back to the
					// demo dialog.
					ShowSplashScreen();
					_removeMenuItem = true;
					if (!Activate())
						ShowAdvancedSplashScreen(null, "DEMO", null, 0);
					return;
					
				case(STATE_ERROR):
					return;
            }
		}

		/// <summary>
		/// Does nothing once _removeMenuItem is set, which keeps the splash from appearing twice.
		/// </summary>
		public void ShowSplashScreen()
		{
			if (_removeMenuItem)
				return;

			int daysLeft = 0;
			string key = null, name = null, company = null;
			_aw = new AboutWindow("", "", "", 0);
			_aw.ShowInTaskbar = true;
			_aw.TopMost = !IsDebugging;
			_aw.BringToFront();
			_aw.UserName = "1";
			_aw._IsSplashScreen = true;
			_aw.UserName = "";
			_aw.Show();
			Interface.EngineStatic.getRegistrationInfos(ref key, ref name, ref company, ref daysLeft);
			try
			{
				// An empty name or the fixed key shows "DEMO"; otherwise the last 6 characters are
				// dropped, so a 29-character key shows 23. A null value or a key under 6
				// characters throws and is caught as "DEMO".
				if (name.Equals("") || key.Equals("41155-25330-14163-55200-37370"))
					key = "DEMO";
				else
					key = key.Substring(0, key.Length - 6);
			}
			catch (Exception)
			{
				key = "DEMO";
			}
			_aw.UpdateDialog(key, name, company, daysLeft);
		}

		#region Windows API
		private delegate void SimpleDelegate();
		#endregion
		
		private void ShowAdvancedSplashScreen(string key, string name, string company, int daysLeft)
		{       
	        // Reset on every entry so only a cancel from this round triggers the re-check at the
	        // end.
	        _doCancelInPurchaseDialog = false;
	        
			AboutWindow aw = new AboutWindow(key, name, company, daysLeft);
			aw._IsSplashScreen = true;
			aw.TopMost = !IsDebugging;
			int state = 0, cd = 0;
			
			DialogResult res = aw.ShowDialog();
			
			switch(res)
            {
				case DialogResult.Abort: //exit selected
					throw new Exception("Exit selected - End Application");
					
				// Cancel requests a trial. State 1 shows the network error and reopens the dialog,
				// state 2 reopens it with 0 days, state 3 shows an error and throws, and any other
				// state continues.
				case DialogResult.Cancel: //trial      
					WaitWindowController wc = new WaitWindowController();
	    	    	wc.ShowWindow();
					
	    	    	// Lets pending window messages run once so the wait window paints before the
	    	    	// blocking engine call.
	    	    	Application.DoEvents(); // make sure that Windows message loop can run when waiting on network request
	    	        
	    	    	Interface.Engine.TrialVersion(ref state, ref cd);
	    	        wc.CloseWindow();
	    	    	
	    	    	switch(state)
	    	        {
						case (STATE_NETWORK): //network unavailble
							ErrorShow(aw, Language.Instance.getStringForId("@Application.Errors.NetworkUnavailable"));
							ShowAdvancedSplashScreen(key, name, company, daysLeft);
							
							break;
							
						case (2): //expired
							ErrorShow(aw, Language.Instance.getStringForId("@Application.Errors.TrialExpired"));
							ShowAdvancedSplashScreen(key, name, company, 0);

							break;
							
						case (STATE_EXIT): //error
							if (cd == MSG_REINSTALL)
								ErrorShow(aw, Language.Instance.getStringForId("@Application.Errors.ReinstallApplication"));
							else
								ErrorShow(aw, Language.Instance.getStringForId("@Application.Errors.ServerError"));
						
							throw new Exception("Exit selected - End Application");
					}
					break;
	    	    	
				// The register result becomes _removeMenuItem, true only when activation
				// succeeded.
				case DialogResult.OK: //activate    
					_removeMenuItem = this.ShowRegister();
					break;
			}
			// Any recursive dialog has already finished and been disposed before this outer one
			// is.
			aw.Dispose();
			
			// Repeats the constructor's status switch after a cancelled registration, reopening
			// the matching dialog.
			if(_doCancelInPurchaseDialog)
			{
				
			    Interface.EngineStatic.getProductStatus(ref state);               

				switch (state)
			    {
					case (STATE_ERROR):
						break;
						
					
					case(DEBUGGING_STATUS):
						throw new Exception("Quit application - Debugger present");
						
					case(STATE_EXPIRED):
						
						ShowAdvancedSplashScreen(null, "DEMO", null, 0);
						return;
						
					case (STATE_TRIAL):
						Interface.EngineStatic.getRegistrationInfos(ref key, ref name, ref company, ref daysLeft);
						
						if (key.CompareTo("") == 0)
							daysLeft = NO_MORE_MSG;
						
						ShowAdvancedSplashScreen(key, "DEMO", company, daysLeft);
						return;
		
						
					case(STATE_ACTIVATE):
						ShowSplashScreen();
						this._removeMenuItem = true;
						if (!Activate())
							ShowAdvancedSplashScreen(null, "DEMO", null, 0);
						break;
 		        }
			}
		}
		
		/// <summary>
		/// Only clears TopMost on the plain splash window; modal dialogs are not affected.
		/// </summary>
		public void SendToBack()
		{
		    if (_aw != null && !_aw.IsDisposed)
		    {
				_aw.TopMost = false;
			}
		}
		
		public void Hide()
		{
			if (_aw != null && !_aw.IsDisposed)
			{
				_aw.Select();
				// Closes the window after 500 ms on a thread-pool thread, so the close must
				// marshal back to the window's thread.
				System.Timers.Timer tt = new System.Timers.Timer(500);
				tt.Elapsed += new ElapsedEventHandler(tt_Elapsed);
				tt.Start();
			}
		}
		
		void tt_Elapsed(object sender, ElapsedEventArgs e)
		{
			// System.Timers.Timer repeats by default, so it is stopped on the first tick to close
			// only once.
			System.Timers.Timer tt = sender as System.Timers.Timer;
			if(tt != null)
				tt.Stop();
			
			CloseAboutWindow();
		}
		
		/// <summary>
		/// Off the UI thread the first call queues itself with BeginInvoke and returns; the queued
		/// call then disposes on the owning thread.
		/// </summary>
		private void CloseAboutWindow()
		{
		    if (!_aw.IsDisposed)
		    {
                if (_aw.InvokeRequired)
                {
		            _aw.BeginInvoke((SimpleDelegate)CloseAboutWindow);
		            return;
				}
		        
		        _aw.Dispose();
			}
		}
		
		/// <summary>
		/// Cancel sets the re-check flag and returns false. After FirstRegistration, state 0
		/// activates, state 2 shows an error and reopens this dialog, and any other state moves to
		/// the old-version dialog.
		/// </summary>
		private bool ShowRegister()
		{
			_rw.ShowInTaskbar = false;
			_rw.TopMost = !IsDebugging;
			_rw.TopLevel = true;
			_rw.BringToFront();
			_rw.Activate();
			if (DialogResult.Cancel == _rw.ShowDialog())
			{
				this._doCancelInPurchaseDialog = true;
				return false;
			}

            _registerInfo = _rw.RegisterInfos;
             
            int state = 0;
            int msg = 0;
             
			Interface.Engine.FirstRegistration(this._registerInfo.Key, this._registerInfo.Name, this._registerInfo.Company,
                ref state, ref msg);

            switch (state)
            {
                case (STATE_ACTIVATE):
                    return Activate();
                    
					
                case (STATE_ERROR):
					// Messages 81 or 50 format the disabled-key text with the key as argument; any
					// other message appends the key to the wrong-key text.
					if (F5_MSG_UNUSABLE_KEY == msg || F3_MSG_UNUSABLE_KEY == msg)
						ErrorShow(_rw, Language.Instance.getStringForId("@Application.Errors.DisabledProductKey", _registerInfo.Key));
					else
						ErrorShow(_rw, Language.Instance.getStringForId("@Application.Errors.WrongProductKey") + _registerInfo.Key);
					return ShowRegister();
					
                default:
                    return ShowOldRegister();
            }
		}

		/// <summary>
		/// Pre-fills name and company when the old-version dialog has no name, from the first
		/// dialog's entries or from the engine. The new key is sent along with the old one, and
		/// cancel returns false with the re-check flag set.
		/// </summary>
		private bool ShowOldRegister()
		{
			string key = "";
			if (this._registerInfo != null)
			    key = _registerInfo.Key;

			_oldrw.ShowInTaskbar = false;      
			_oldrw.TopMost = !IsDebugging;
			_oldrw.TopLevel = true;      
			_oldrw.BringToFront();      
			_oldrw.Activate();     

			if(_oldrw.RegisterInfos.Name == "")
			{
					RegisterInfos registerInfo = new RegisterInfos();
					
					if(this._registerInfo != null)
					{
						registerInfo.Name = this._registerInfo.Name;
						registerInfo.Company = this._registerInfo.Company;
					}
					else
					{
						string _key = null, name = null, company = null; int code = 0;
				        Interface.EngineStatic.getRegistrationInfos(ref _key, ref name, ref company, ref code);
						registerInfo.Name = name;
						registerInfo.Company = company;
					}				
					
					this._oldrw.RegisterInfos = registerInfo;
			}

			int state = 0;
			int msg = 0;
			
            if (DialogResult.Cancel == this._oldrw.ShowDialog())
            {
                this._doCancelInPurchaseDialog = true;
            }
            else
			{
			    this._oldRegisterInfo = _oldrw.RegisterInfos;
	
			    Interface.Engine.OldVersionKeyRegistration(this._oldRegisterInfo.Key, key,
				    this._oldRegisterInfo.Name, this._oldRegisterInfo.Company, ref state, ref msg);
			    
			    // State 0 activates, state 2 shows an error and returns to the new-key dialog, and
			    // any other state shows an error and reopens this dialog.
			    switch (state)
			    {
				    case (STATE_ACTIVATE):
					    return this.Activate();
					    
				    case (STATE_ERROR):
						if (F5_MSG_UNUSABLE_KEY == msg || F3_MSG_UNUSABLE_KEY == msg)
							ErrorShow(_oldrw, Language.Instance.getStringForId("@Application.Errors.DisabledProductKey", key));
						else
							ErrorShow(_oldrw, Language.Instance.getStringForId("@Application.Errors.WrongProductKey") + key);
						return ShowRegister();
					
				    default:
						if (F5_MSG_UNUSABLE_KEY == msg || F3_MSG_UNUSABLE_KEY == msg)
						 	ErrorShow(_oldrw, Language.Instance.getStringForId("@Application.Errors.DisabledProductKey", this._oldRegisterInfo.Key));
						else
							ErrorShow(_oldrw, Language.Instance.getStringForId("@Application.Errors.WrongProductKey") + this._oldRegisterInfo.Key);
						return this.ShowOldRegister();
						
				}
			}
			return false;
		}
		
		/// <summary>
		/// Activates the key from the register dialog, or the engine's stored key when no dialog
		/// was filled. State 1 goes back to the new-key dialog, 2 to the old-key dialog, 3 shows a
		/// reinstall message and throws, and any other state means success.
		/// </summary>
		private bool Activate()
		{
            int state = 0;
            int msg = 0;
            
			WaitWindowController wc = new WaitWindowController();
	        wc.ShowWindow();
	        
			Application.DoEvents(); // make sure that Windows message loop can run when waiting on network request
	        
            string key = null;
            string activatedKey = null;
            string oldKey;
            
        	try
        	{
				if (this._registerInfo == null)
				{
					string name = null, company = null; int daysLeft = 0;
					Interface.EngineStatic.getRegistrationInfos(ref key, ref name, ref company, ref daysLeft);
				}
				else
				    key = this._registerInfo.Key;
				
				
                Interface.Engine.KeyActivation(key, ref state, ref msg, ref activatedKey);
        		
		    	// Without an old-version entry the engine's activated key is reported in the
		    	// old-key error text.
		    	if (this._oldRegisterInfo == null)
		            oldKey = activatedKey;
		    	else
		    		oldKey = this._oldRegisterInfo.Key;
			}
			catch (Exception ex)
			{
				throw ex;
			}

            wc.CloseWindow();
		    
		    switch (state)
		    {
		        case (1): //error
		        	if (F6_MSG_UNUSABLE_KEY == msg)
						ErrorShow(_rw, Language.Instance.getStringForId("@Application.Errors.DisabledProductKey", activatedKey));
                    return this.ShowRegister();
                    
		        case (2):
		        	if (F6_MSG_UNUSABLE_KEY == msg)
						ErrorShow(_rw, Language.Instance.getStringForId("@Application.Errors.DisabledProductKey", oldKey));
                    return this.ShowOldRegister();
                    
		        case (3):
					ErrorShow(_rw, Language.Instance.getStringForId("@Application.Errors.ReinstallApplication"));
					throw new Exception("Exit selected - End Application");
          
                default:
                    return true;
            }         
		}

		

		/// <summary>
		/// Hides the plain splash window, if one was created, before showing a modal warning owned
		/// by the given dialog.
		/// </summary>
		private void ErrorShow(System.Windows.Forms.Form awDialog, string text)
		{
			if (this._aw != null)
				this._aw.Hide();
			
			PelvavioMessageBox msgErrorNetwork = new PelvavioMessageBox(text, Language.Instance.getStringForId("@Application.Errors.BellerioSoftwareLicenseWarning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			msgErrorNetwork.ShowDialog(awDialog);
		}
 	}
}
