/*
 * Program entry point that allows one running instance through a named mutex, then either forwards
 * the arguments to the instance already running or starts this one with or without a UI. A second
 * launch blocks on the mutex until the first has stored its main window handle and process id in
 * the registry, then reads them to find it. The first instance holds the mutex through licensing
 * and main window creation, releases it after writing those values, and deletes them once its
 * message loop ends. In UI mode a timer watches for Shift+Ctrl+Alt during startup so window
 * preferences can be reset.
 */
using System;
using pelvavio.Controller;
using pelvavio.Windows.Forms;
using System.Windows.Forms;
using System.Threading;
using System.Timers;
using System.Diagnostics;
using System.Runtime.InteropServices;
using pelvavio.Base;
using System.Security.Principal;
using Languages;
using pelvavio.Win32;

namespace pelvavio
{
    public class MainProgramm
    {
        // Modifier keys reset 
        private const Keys resetKeys = Keys.Shift | Keys.Control | Keys.Alt;
        /// <summary>
        /// Value names under Stickinator.REGISTRY_KEY; the same names are read under the
        /// old-version key when both are missing under the current key.
        /// </summary>
        private const string REGISTRYVALUEHANDLE = "Handle";
        private const string REGISTRYVALUEPROCESS = "ProcessId";
        /// <summary>
        /// Owned by the first instance from creation; each early return and the normal startup path
        /// release it.
        /// </summary>
        private static Mutex s_Mutex;
        private static SplashScreenShow s_SplashScreen;
        /// <summary>
        /// Written by the timer on a thread-pool thread, read once by ResetPreferences after
        /// startup.
        /// </summary>
        private static bool s_ResetPreferences;

        [STAThread]
        private static void Main(string[] args)
        {
            Logger.logAllThreads();
        	bool OnlyInstance;
           	// OnlyInstance comes back true when the mutex was newly created, in which case this
           	// thread already owns it.
           	s_Mutex = new Mutex(true, "CaptureNX_is_already_running_mutex", out OnlyInstance);
        	System.Threading.Thread.CurrentThread.Name = "GUI";
        	
        	// Only an exact first argument "-cl" selects command-line mode; the whole array still
        	// goes to the parser later.
        	if (args.Length > 0 && args[0] == "-cl")
        		ApplicationManager.s_withUI = false;

            if (!OnlyInstance)
            {
				// Blocks until the first instance has written its handle and process id, or has
				// given up starting, so the values read below are complete.
				s_Mutex.WaitOne();
				
            	string handle = Stickinator.LoadRegisty(Stickinator.REGISTRY_KEY, REGISTRYVALUEHANDLE);
            	string process = Stickinator.LoadRegisty(Stickinator.REGISTRY_KEY, REGISTRYVALUEPROCESS);
            	bool oldVersion = false;
            	
            	// The fallback runs only when both values are missing; if only one exists, the
            	// check below skips forwarding entirely.
            	if (handle == null && process == null)
		        {
		        	handle = Stickinator.LoadRegisty(Stickinator.REGISTRY_KEY_OLDVERSION, REGISTRYVALUEHANDLE);
		        	process = Stickinator.LoadRegisty(Stickinator.REGISTRY_KEY_OLDVERSION, REGISTRYVALUEPROCESS);
		        	
		        	oldVersion = true;
		        }	

		        if (!string.IsNullOrEmpty(handle) && !string.IsNullOrEmpty(process))
			    {
					try
					{
				    	// int.Parse throws on non-numeric text; the catch shows the full exception
				    	// text and this launch still ends normally.
				    	ProcessFinder.HandleRunningInstance(int.Parse(process), int.Parse(handle), args, oldVersion);
					}catch (Exception ex)
					{
						MessageBox.Show(ex.ToString());
					}
			    }
            	s_Mutex.ReleaseMutex();
        	}
        	else	
        	{
				if (ApplicationManager.s_withUI)
				{
		        	// Fires every 150 ms on thread-pool threads until stopped after
		        	// ResetPreferences, so the keys count if held at any tick during startup.
		        	System.Timers.Timer resetKeysTimer = new System.Timers.Timer(150);
					resetKeysTimer.BeginInit();
					resetKeysTimer.AutoReset = true;
					resetKeysTimer.Elapsed += new ElapsedEventHandler(ResetKeysTimerElapsed);
					resetKeysTimer.EndInit();
					resetKeysTimer.Start();
					// Must be set before the splash screen or any helper-library control asks for
					// strings.
					pelvavio.GUIBase.Helper.Language.Instance = new LanguageAdapter();
				
			        try
			        {	
						// The splash constructor runs the licensing dialogs and throws to stop
						// startup on exit, debugger or server error; the catch ends the launch and
						// frees the mutex.
						s_SplashScreen = new SplashScreenShow();
						s_SplashScreen.ShowSplashScreen();
				    }
					catch (Exception ex)
					{
						Console.WriteLine(ex);
						s_Mutex.ReleaseMutex();
						return;
					}
					
					// Handler only clears the splash window's TopMost.
					ApplicationManager.HideSplashScreen += ApplicationManagerHideSplashScreen;
					ApplicationManager am = ApplicationManager.getInstance();
					if (am == null)
					{
						resetKeysTimer.Stop();
						s_Mutex.ReleaseMutex();
					
						return;
					}
					
					// Passes the splash screen's RemoveMenuItem flag, set by the licensing flow.
					am.RemoveRegisterMenuItem(s_SplashScreen.RemoveMenuItem);
					
					pelvavio.Windows.Forms.Form mainWnd = am.ShowMainWindow();
					s_SplashScreen.Hide();
					
        			Thread.CurrentThread.Priority = ThreadPriority.Normal;
        			IntPtr cThread = Kernel32.GetCurrentThread();
        			// Minus binds before the shift, so the mask is 1u << (ProcessorCount - 1):
        			// with 4 processors it is 8, the highest-numbered processor.
        			Kernel32.SetThreadAffinityMask(cThread, new UIntPtr(1u << Environment.ProcessorCount - 1));
        			Kernel32.SetThreadName(-1, "Main Thread");

					//Update with new key
			        ApplicationManager.StartBellerioUpdater(false);
					
					// No arguments shows the welcome screen; otherwise the arguments are parsed.
					if (args.Length == 0)
					    am.ShowWelcomeScreen();
					else
					    am.ParseArgs(args);

					am.ResetPreferences(s_ResetPreferences);
				
					resetKeysTimer.Stop();
				
					// Written only after the main window exists and before the mutex release, so a
					// waiting second instance reads a real handle.
					pelvavio.Controller.Stickinator.StickyRegisty(pelvavio.Controller.Stickinator.REGISTRY_KEY, REGISTRYVALUEHANDLE, mainWnd.Handle.ToString());
			        pelvavio.Controller.Stickinator.StickyRegisty(pelvavio.Controller.Stickinator.REGISTRY_KEY, REGISTRYVALUEPROCESS, Process.GetCurrentProcess().Id.ToString());
					s_Mutex.ReleaseMutex();
					
			        // Runs after the mutex release, so a forwarded launch may arrive before these
			        // message filters are in place.
			        VistaWorkArounds(mainWnd.Handle);
			      	am.EnableMainWindow = true;
					System.Windows.Forms.Application.ThreadException += new ThreadExceptionEventHandler(ThreadExceptionHandler.ApplicationThreadException);
					
					Logger.LogAction("BEGIN Application.RUN");
			        Logger.logAllThreads();

					System.Windows.Forms.Application.Run(mainWnd);
					
					Logger.logAllThreads();
					Logger.LogAction("END Application.RUN");
					
			        // Removed after the loop ends so a later second instance does not forward to
			        // this closed window.
			        pelvavio.Controller.Stickinator.DeleteRegisty(pelvavio.Controller.Stickinator.REGISTRY_KEY, REGISTRYVALUEHANDLE);
			        pelvavio.Controller.Stickinator.DeleteRegisty(pelvavio.Controller.Stickinator.REGISTRY_KEY, REGISTRYVALUEPROCESS);
			        pelvavio.Controller.Stickinator.getInstance().SaveDirectory();
					ApplicationManager.DisposeInstance();
	        	}
	        	else
	        	{
	        		// Command-line mode: no splash, no reset timer and no registry values.
	        		ApplicationManager am = ApplicationManager.getInstance();
					if(am == null)
					{
						s_Mutex.ReleaseMutex();
						return;
					}
					
					CommandLineParser.ParseCommandLineArgs(args);
					ApplicationManager.DisposeInstance();
					s_Mutex.ReleaseMutex();
	        	}
        	}
        }

        #region Delegates
        
        private static void ApplicationManagerHideSplashScreen(object sender, EventArgs e)
        {
			s_SplashScreen.SendToBack();
		}

		#endregion

	    #region Vista Workarounds
        /// <summary>
        ///  Workarounds current problems with ChangeWindowMessageFilter (s. M$ Knwoledgebase #924566)
        ///  List of messages might not be complete
        /// </summary>
		private static void VistaWorkArounds(IntPtr hWnd)
		{
			System.Version osVersion = System.Environment.OSVersion.Version;
			// Only major version 6 is handled; other versions get no changes.
			if (osVersion.Major == 6)
			{
				// 6.0 uses the process-wide filter call; 6.1 and later use the per-window Ex call
				// with hWnd.
				if (osVersion.Minor == 0) //Vista without service pack (SP-1)
				{
					Shell32.DragAcceptFiles(hWnd, true);
					// Allows WM_DROPFILES through User Interface Privilege Isolation so drops from
					// a lower-integrity process such as Explorer reach an elevated window.
					bool noErr = User32.ChangeWindowMessageFilter(0x233 /* WM_DROPFILES */, User32.MSGFLT_ADD);
					if (!noErr)
						Console.WriteLine("Error with code " + Kernel32.GetLastError());

					//Delegation is needed to receive Windows Explorer's Drag & Drop
					noErr = User32.ChangeWindowMessageFilter(User32.WM_COPYDATA, User32.MSGFLT_ADD);
					if (!noErr)
						Console.WriteLine("Error with code " + Kernel32.GetLastError());

					noErr = User32.ChangeWindowMessageFilter(0x0319 /* WM_APPCOMMAND */, User32.MSGFLT_ADD);
					if (!noErr)
						Console.WriteLine("Error with code " + Kernel32.GetLastError());   
				}
				else if (osVersion.Minor >= 1) //Win7 and later
				{
					Shell32.DragAcceptFiles(hWnd, true);
					User32.PCHANGEFILTERSTRUCT pcfs = new User32.PCHANGEFILTERSTRUCT();
					pcfs.ExtStatus = User32.MSGFLTINFO.MSGFLTINFO_STATUS_ALLOWED | User32.MSGFLTINFO.MSGFLTINFO_ALREADYALLOWED_FORWND;
					// cbSize must hold the structure's size before the Ex call.
					pcfs.cbSize = Marshal.SizeOf(pcfs);
					bool noErr = User32.ChangeWindowMessageFilterEx(hWnd, 0x233 /* WM_DROPFILES */, User32.MSGFLTEx.MSGFLTEX_ADD, ref pcfs);
					if (!noErr)
						Console.WriteLine("Error with code " + Kernel32.GetLastError());

					//Delegation is needed to receive Windows Explorer's Drag & Drop
					noErr = User32.ChangeWindowMessageFilterEx(hWnd, User32.WM_COPYDATA, User32.MSGFLTEx.MSGFLTEX_ADD, ref pcfs);
					if (!noErr)
						Console.WriteLine("Error with code " + Kernel32.GetLastError());

					noErr = User32.ChangeWindowMessageFilterEx(hWnd, 0x0319 /* WM_APPCOMMAND */, User32.MSGFLTEx.MSGFLTEX_ADD, ref pcfs);
					if (!noErr)
						Console.WriteLine("Error with code " + Kernel32.GetLastError());   
				}
			}
		}
		#endregion
		
		
		/// <summary>
		/// Control.ModifierKeys reads the live keyboard state; the flag is only ever set, never
		/// cleared, so one tick with all three keys down is enough.
		/// </summary>
		private static void ResetKeysTimerElapsed(object sender, ElapsedEventArgs e)
		{
			Keys modifierKeys = Control.ModifierKeys;
			
			// Check if user pressed OCL modifier key to reset the window preferences after NCX has started
		    if ((modifierKeys & resetKeys) == resetKeys)
				s_ResetPreferences = true;
		}
    }
}
