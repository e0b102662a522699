/*
 * Shows a borderless form over a background image that serves as a startup splash screen, as an
 * about box and, for a trial license, as a prompt with Continue, Purchase, Enter Key and Exit
 * buttons. The constructor or UpdateDialog stores the license data and builds the trial text, and
 * CDVersion then reads a machine registry flag and lays the buttons out in a centred row, giving
 * each a slice of the background image. Setting _IsSplashScreen afterwards picks the mode and,
 * from the user name, whether the trial buttons show. OnPaint draws the version line plus either
 * the trial text or the registration details. The Purchase button opens a web page whose region
 * and language come from packed registry values.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using Languages;
using pelvavio.Win32;

#pragma warning disable 0169
namespace pelvavio
{
    /// <summary>
    /// The dialog result tells the caller how the form closed: Continue gives Cancel, Enter Key
    /// gives OK and Exit gives Abort, and Enter and Escape act as Enter Key and Exit.
    /// </summary>
    class AboutWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Becomes true once the reset combination is seen in ProcessCmdKey or OnKeyDown and is
        /// never set back, so it reports whether the combination was pressed at any time while the
        /// form had input.
        /// </summary>
        private bool _resetPreferences = false;
        public bool ResetPreferences
        {
            get
            {
                return _resetPreferences;
            }
        }

        // buttons !!
        private AboutWindowButton _btnContinue;
        private AboutWindowButton _btnPurchase;
        private AboutWindowButton _btnEnterKey;
        private AboutWindowButton _btnExit;

        // labels
        private string _lblTrialDaysText;
        /// <summary>
        /// Both label strings are drawn by OnPaint rather than held by controls, so a new value
        /// shows only after a repaint.
        /// </summary>
        private string _lblVersionText;

        // registration data
        private string _key;
        private string _name;
        private string _company;

        private int _daysLeft = 0;
        /// <summary>
        /// Written only through Trial, which the _IsSplashScreen setter calls; until then it is
        /// false and OnPaint draws the registration rows instead of the trial text.
        /// </summary>
        private bool _isTrialVersion;

        private bool _isAboutWnd = false;
        /// <summary>
        /// Setting this applies the license mode: a user name that is empty or exactly DEMO marks a
        /// trial, which shows the trial buttons.
        /// </summary>
        public bool _IsSplashScreen
        {
            get
            {
                return ! _isAboutWnd;
            }
            set
            {
                _isAboutWnd = !value;
                // Trial has to run before the ControlBox line, because that line reads the
                // _isTrialVersion value Trial has just stored; the control box is turned on only
                // in about mode with a full license.
                this.Trial = (_name.Equals("") || _name.Equals("DEMO"));
                this.ControlBox = _isAboutWnd && ! _isTrialVersion;
                // Exit is enabled only in splash mode, where its Abort result ends the modal
                // dialog; in about mode a click on the form disposes it instead.
                _btnExit.Enabled = value;
            }

        }

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Shows Exit, Purchase, Enter Key and Continue for a trial and hides them otherwise; for a
        /// full license Continue is also collapsed to zero size.
        /// </summary>
        private bool Trial
        {
            set
            {
                _isTrialVersion = value;
                _btnExit.Visible = _isTrialVersion;
                // continue button is hidden when license is full version
                if (! _isTrialVersion)
                {
                    _btnContinue.Size = new Size(0, 0);
                }
                _btnPurchase.Visible = _isTrialVersion;
                _btnEnterKey.Visible = _isTrialVersion;
                _btnContinue.Visible = _isTrialVersion;
            }
        }

        /// <summary>
        /// Key, UserName and Company only store the value and do not invalidate the form, so the
        /// new text appears at the next paint.
        /// </summary>
        public string Key
        {
            set
            {
                _key = value;
            }
        }

        /// <summary>
        /// Rebuilds the trial text from the singular or plural resource string, so 1 gives the
        /// singular form and any other count the plural one.
        /// </summary>
        public int DaysLeft
        {
            set
            {
                _daysLeft = value;

                string dt = Languages.Language.Instance.getStringForId("@Application.SplashScreen.TrialVersion");
                dt += " ";
                if(_daysLeft == 1)
                    dt+= Languages.Language.Instance.getStringForId("@Application.SplashScreen.WithNdayRemaining");
                else
                    dt+= Languages.Language.Instance.getStringForId("@Application.SplashScreen.WithNdaysRemaining");

                int index = 0;
                // The first % and the character after it are replaced by the count: with a
                // two-character token such as %n and 12 days, "%n days" becomes "12 days". Without
                // a %, the previous text is kept.
                if((index = dt.IndexOf("%")) > -1)
                {
                    _lblTrialDaysText = dt.Remove(index, 2);
                    _lblTrialDaysText = _lblTrialDaysText.Insert(index, _daysLeft.ToString());
                }
            }
        }

        public string UserName
        {
            set
            {
                _name = value;
            }
        }

        public string Company
        {
            set
            {
                _company = value;
            }
        }

        // key combination that resets the preferences
        System.Windows.Forms.Keys resetKeys = System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt;

        // region and language codes for the purchase page
        private string _region = "jpn";
        /// <summary>
        /// Defaults used in the purchase address when the registry values cannot be read.
        /// </summary>
        private string _language = "jp";

        /// <summary>
        /// Scale factor for the painted fonts; it stays 1 until the constructor computes it.
        /// </summary>
        private float dpiCorrection = 1f;

        /// <summary>
        /// The fields are filled before InitializeComponent because that method builds the buttons
        /// with dpiCorrection and enables Continue from _daysLeft.
        /// </summary>
        public AboutWindow(string key, string name, string company, int daysLeft)
        {
			this.Text = "Capture NX 2";
			this.SetStyle(ControlStyles.Selectable | ControlStyles.OptimizedDoubleBuffer, true);

			dpiCorrection = CalcFontSizeCorrection();

            _key = key;
            _name = name;
            _company = company;
            _daysLeft = daysLeft;

            string dt = Languages.Language.Instance.getStringForId("@Application.SplashScreen.TrialVersion");
            dt += " ";
            if(_daysLeft == 1)
                dt+= Languages.Language.Instance.getStringForId("@Application.SplashScreen.WithNdayRemaining");
            else
                dt+= Languages.Language.Instance.getStringForId("@Application.SplashScreen.WithNdaysRemaining");

            int index = 0;
            if((index = dt.IndexOf("%")) > -1)
            {
                _lblTrialDaysText = dt.Remove(index, 2);
                _lblTrialDaysText = _lblTrialDaysText.Insert(index, _daysLeft.ToString());
            }

            // A count of -2 marks the nag dialog: it shows no day count, and InitializeComponent
            // keeps Continue enabled even though the count is below 1.
            if(_daysLeft == -2) // nag dialog
            {
                _lblTrialDaysText = "";
            }

            // The version line is built once here and is not rebuilt by UpdateDialog.
            _lblVersionText = String.Format("{0} {1}", Language.Instance.getStringForId("@Application.SplashScreen.Version"), pelvavio.Version.ToString("BELLERIO", "Capture NX 2"));

            InitializeComponent();
        }

        //Calculate the font size according to the DPI
        private static float CalcFontSizeCorrection()
        {
            // Reads device capability 88 from the desktop window's device context and releases the
            // context right after.
            IntPtr hWndDesktop = User32.FindWindow("ProgMan",null);

            // Get info about the resolution of the monitor
            IntPtr hdcMon = User32.GetWindowDC(hWndDesktop);
            float iHorzRes = GDI.GetDeviceCaps(hdcMon, 88);
            User32.ReleaseDC(hWndDesktop,hdcMon);

            // The font sizes in OnPaint are multiplied by this value: if the capability is 96, the
            // factor is 72/96 = 0.75, so the 10-point text is drawn at 7.5.
            float retval = 72f / iHorzRes;
            return retval;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null) 
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AboutWindow));
            _btnContinue = new AboutWindowButton(dpiCorrection);
			_btnPurchase = new AboutWindowButton(dpiCorrection);
			_btnEnterKey = new AboutWindowButton(dpiCorrection);
			_btnExit = new AboutWindowButton(dpiCorrection);
			this.SuspendLayout();
			// 
			// SplashScreen
			// 
			this.ClientSize = new System.Drawing.Size(600, 331);
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Location = pelvavio.Windows.Forms.Form.CenterToPrimaryScreen(this.Size);
			System.Reflection.Assembly a = System.Reflection.Assembly.GetExecutingAssembly();
			System.IO.Stream s = a.GetManifestResourceStream("pelvavio.HelpProvider.splashWindow.png");

			Image img = Image.FromStream(s);
			this.BackgroundImage = img;

			// 
			// _btnContinue
			// 
			this._btnContinue.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnContinue.Location = new System.Drawing.Point(59, 295);
			this._btnContinue.Name = "_btnContinue";
			this._btnContinue.Size = new System.Drawing.Size(75, 21);
			this._btnContinue.TabIndex = 0;
			this._btnContinue.Text = Language.Instance.getStringForId("@Application.SplashScreen.ContinueTrial");
            if (_daysLeft < 1)
            {
                _btnContinue.Enabled = false;
            }
            if (_daysLeft == -2) //nag dialog
            {
                _btnContinue.Enabled = true;
            }
			// 
			// _btnPurchase
			// 
			this._btnPurchase.Location = new System.Drawing.Point(138, 295);
			this._btnPurchase.Name = "_btnPurchase";
			this._btnPurchase.Size = new System.Drawing.Size(75, 21);
			this._btnPurchase.TabIndex = 1;
			this._btnPurchase.Text = Language.Instance.getStringForId("@Application.SplashScreen.PurchaseProductKey");
			this._btnPurchase.Click += new System.EventHandler(this._btnPurchase_Click);
			// 
			// _btnEnterKey
			// 
			this._btnEnterKey.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnEnterKey.Location = new System.Drawing.Point(217, 295);
			this._btnEnterKey.Name = "_btnEnterKey";
			this._btnEnterKey.Size = new System.Drawing.Size(75, 21);
			this._btnEnterKey.TabIndex = 2;
			this._btnEnterKey.Text = Language.Instance.getStringForId("@Application.SplashScreen.EnterProductKey");
			// 
			// _btnExit
			// 
			this._btnExit.Location = new System.Drawing.Point(296, 295);
			this._btnExit.Name = "_btnExit";
			this._btnExit.Size = new System.Drawing.Size(75, 21);
			this._btnExit.TabIndex = 3;
			this._btnExit.Text = Language.Instance.getStringForId("@Application.SplashScreen.Exit");
			this._btnExit.Click += new System.EventHandler(this._btnExit_Click);
			this._btnExit.DialogResult = System.Windows.Forms.DialogResult.Abort;
			// 
			// AboutWindow
			// 
			this.Controls.Add(this._btnExit);
			this.Controls.Add(this._btnEnterKey);
			this.Controls.Add(this._btnContinue);
            CDVersion();
            this.BackColor = System.Drawing.Color.Black;
			this.Click += new System.EventHandler(this.AboutWindow_Click);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.AcceptButton = this._btnEnterKey;
			this.CancelButton = this._btnExit;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ShowInTaskbar = false;
			this.ControlBox = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SplashScreen";
			this.ResumeLayout(false);

		}
		#endregion

        protected override bool ProcessCmdKey(ref Message msg, System.Windows.Forms.Keys keyData)
        {
            // Only the three modifier bits are compared, so the combination counts even when
            // another key is pressed with it.
            if((keyData & resetKeys) == resetKeys)
            {
                _resetPreferences = true;
            }
            return base.ProcessCmdKey (ref msg, keyData);
        }

        /// <summary>
        /// Checked here as well as in ProcessCmdKey, so a keystroke routed as a plain key down also
        /// sets the flag.
        /// </summary>
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            if((e.KeyData & resetKeys) == resetKeys)
            {
                _resetPreferences = true;
            }
            base.OnKeyDown (e);
        }

        /// <summary>
        /// Decides from a machine-wide registry value whether the Purchase button is shown, then
        /// lays out the row with or without it.
        /// </summary>
        private void CDVersion()
        {
            bool showPurchase = true;
            Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Bellerio\\Capture NX 2", false);

            if(localMachine != null)
            {
                try
                {
                    string registrationKeyData = (string) localMachine.GetValue("ShowPurchaseBtn", false);
                    // An empty value or "true" in any case shows the button. If the value is
                    // missing or not a string, the cast throws and the empty catch leaves
                    // showPurchase true.
                    showPurchase = (String.Compare(registrationKeyData, "true", true) == 0 || registrationKeyData == "");
                }
                catch {}
            }

            if(showPurchase)
            {
                positionButtons();
                // Purchase is added to the form only here, so it stays off the form when the
                // registry turns it off.
                this.Controls.Add(this._btnPurchase);
            } 
            else
            {
                // _btnPurchase is not visible
                positionButtonsWOPurchase();
            }

        }

        /// <summary>
        /// Sizes each button to its text and places the four in one row at y = 295, separated by
        /// 8-pixel gaps, in the order Continue, Purchase, Enter Key, Exit.
        /// </summary>
        private void positionButtons()
        {
            int exitWidth = _btnExit.getButtonWidthForString(_btnExit.Text);
            int enterWidth = _btnEnterKey.getButtonWidthForString(_btnEnterKey.Text);
            int purchaseWidth = _btnPurchase.getButtonWidthForString(_btnPurchase.Text);
            int contWidth = _btnContinue.getButtonWidthForString(_btnContinue.Text);
            // The 24 is the three 8-pixel gaps between four buttons.
            int totalWidth = exitWidth + enterWidth + purchaseWidth + contWidth + 24;
            int pxLoc = 8;
            if((totalWidth + 16) <= 600) // 8 pixel border
            {
                // The row is centred when it fits inside 8-pixel margins; otherwise it starts at x
                // = 8. For example, four 100-pixel buttons give 424, and (600 - 424) / 2 = 88.
                pxLoc = (600 - totalWidth)/2;
            }

            Rectangle background = new Rectangle(new Point(0,0), this.BackgroundImage.Size);

            _btnContinue.Location = new Point(pxLoc, 295);
            Rectangle cont = new Rectangle(pxLoc,295, contWidth, 21);
            // The slice is clipped to the image so Clone gets a rectangle inside the bitmap; a row
            // wider than the image is cropped at its edge.
            cont.Intersect(background);

            // Returning here leaves this button and the ones after it at the designer's sizes; the
            // Location above has already been moved.
            if(cont.Size.IsEmpty)
                return;

            Image bkImg = this.BackgroundImage as Bitmap;

            if(bkImg == null)
                return;

            // Each button's background is the piece of the form image under it, so the button
            // blends into the picture.
            Bitmap contBK = ((Bitmap)bkImg).Clone(cont, System.Drawing.Imaging.PixelFormat.Undefined);

            _btnContinue.Size = new Size(contWidth, 21);
            _btnContinue.BackgroundImage = contBK;

            _btnPurchase.Location = new Point(pxLoc+(contWidth+8), 295);
            Rectangle purch = new Rectangle(pxLoc+(contWidth+8),295, purchaseWidth, 21);
            purch.Intersect(background);

            if(purch.Size.IsEmpty)
                return;

            Bitmap purchBK = ((Bitmap)bkImg).Clone(purch, System.Drawing.Imaging.PixelFormat.Undefined);

            _btnPurchase.Size = new Size(purchaseWidth, 21);
            _btnPurchase.BackgroundImage = purchBK;

            _btnEnterKey.Location = new Point(pxLoc+(contWidth+8+purchaseWidth+8), 295);
            Rectangle entWidth = new Rectangle(pxLoc+(contWidth+8+purchaseWidth+8), 295, enterWidth, 21);
            entWidth.Intersect(background);

            if(entWidth.Size.IsEmpty)
                return;

            Bitmap enterBK = ((Bitmap)bkImg).Clone(entWidth, System.Drawing.Imaging.PixelFormat.Undefined);

            _btnEnterKey.Size = new Size(enterWidth, 21);
            _btnEnterKey.BackgroundImage = enterBK;

            _btnExit.Location = new Point(pxLoc+(contWidth+8+purchaseWidth+8+enterWidth+8), 295);
            Rectangle exit = new Rectangle(pxLoc+(contWidth+8+purchaseWidth+8+enterWidth+8), 295, exitWidth, 21);
            exit.Intersect(background);
            if(exit.Size.IsEmpty)
                return;

            Bitmap exitBK = ((Bitmap)bkImg).Clone(exit, System.Drawing.Imaging.PixelFormat.Undefined);

            _btnExit.Size = new Size(exitWidth, 21);
            _btnExit.BackgroundImage = exitBK;

        }

        private void positionButtonsWOPurchase()
        {
            int exitWidth = _btnExit.getButtonWidthForString(_btnExit.Text);
            int enterWidth = _btnEnterKey.getButtonWidthForString(_btnEnterKey.Text);
            int contWidth = _btnContinue.getButtonWidthForString(_btnContinue.Text);
            // The 16 is the two 8-pixel gaps between three buttons.
            int totalWidth = exitWidth + enterWidth + contWidth + 16;
            int pxLoc = 8;
            if((totalWidth + 16) <= 600) // 8 pixel border
            {
                pxLoc = (600 - totalWidth)/2;

            }
            Bitmap bkGrnd = this.BackgroundImage as Bitmap;
            if(bkGrnd == null)
                return;
            Rectangle background = new Rectangle(new Point(0,0), bkGrnd.Size);

            _btnContinue.Location = new Point(pxLoc, 295); // default button

            Rectangle cont = Rectangle.Intersect(background, new Rectangle(pxLoc,295, contWidth, 21));

            _btnEnterKey.Location = new Point(pxLoc+(contWidth+8), 295);
            Rectangle enter = Rectangle.Intersect(background, new Rectangle(pxLoc+(contWidth+8),295, enterWidth, 21));


            _btnExit.Location = new Point(pxLoc+(contWidth+8+enterWidth+8), 295);
            Rectangle exit = Rectangle.Intersect(background, new Rectangle(pxLoc+(contWidth+8+enterWidth+8), 295, exitWidth, 21));

            // A row wider than the image is cropped at its edge, as in positionButtons. A button
            // wholly outside it has nothing to crop, so layout stops there.
            if(cont.Size.IsEmpty || enter.Size.IsEmpty || exit.Size.IsEmpty)
                return;
            Bitmap contBK = bkGrnd.Clone(cont, System.Drawing.Imaging.PixelFormat.Undefined);
            Bitmap enterBK = bkGrnd.Clone(enter, System.Drawing.Imaging.PixelFormat.Undefined);
            Bitmap exitBK = bkGrnd.Clone(exit, System.Drawing.Imaging.PixelFormat.Undefined);
                                                                                            
            _btnContinue.Size = new Size(contWidth, 21);
            _btnEnterKey.Size = new Size(enterWidth, 21);
            _btnExit.Size = new Size(exitWidth, 21);

            _btnContinue.BackgroundImage = contBK;
            _btnEnterKey.BackgroundImage = enterBK;
            _btnExit.BackgroundImage = exitBK;
        }

        /// <summary>
        /// IntPtr matches the size of a long only in a 64-bit process, and only then is the
        /// Wow6432Node segment put into the key path.
        /// </summary>
        public static string Wow6432Node
        {
            get
            {
                long val = 0;
                if(IntPtr.Size == System.Runtime.InteropServices.Marshal.SizeOf(val))
                    return "Wow6432Node\\";
                return "";
            }
        }

        /// <summary>
        /// Reads a DWORD from the product's machine key and unpacks its four bytes from the highest
        /// to the lowest, one character each. It returns an empty string when the key is missing.
        /// </summary>
        public static string StickyRegistyUnVirtualized(string registryValue)
        {
            string regKeyToRead = String.Format("Software\\{0}Bellerio\\MCA\\Capture NX 2\\Product001", Wow6432Node);
            RegistryPermission regReadPerm = new RegistryPermission(RegistryPermissionAccess.Read, regKeyToRead);
            // Throws a SecurityException if read permission is lacking; the Purchase handler
            // catches it and logs it.
            regReadPerm.Demand();

            Microsoft.Win32.RegistryKey bellerioMCASubKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regKeyToRead, 
                Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree,
                System.Security.AccessControl.RegistryRights.ReadKey 
                );
            if(bellerioMCASubKey != null)
            {
                int reg = (int) bellerioMCASubKey.GetValue(registryValue);
                string ctry = "";
                // Shifts 24, 16, 8 and 0 bits in turn, so a value of 0x41424320 gives "ABC " and
                // the result always has four characters.
                for(int i=1;i < 5; i++)
                    ctry += (char) ((reg >> 8*(4-i)) & 255);
                return ctry;
            }
            return "";
        }

        private void _btnPurchase_Click(object sender, System.EventArgs e)
        {
            // Drops TopMost so the browser opened below can come above this form.
            this.TopMost = false;

            // NB: The region and language codes are read from the sticky registry key,
            // where each is stored as four characters packed into a DWORD value.
            string tmpStr;
            try
            {
                tmpStr = StickyRegistyUnVirtualized("Region");
                if(tmpStr.Length != 0) // if reading the "Region" fails, use a default value
                { 
                    // Spaces used as padding in the four packed characters are removed, so "ABC "
                    // yields "ABC".
                    _region = tmpStr.Substring(0,4).Replace(" ","");
                }
                tmpStr = StickyRegistyUnVirtualized("Language");
                if(tmpStr.Length != 0) // if reading the "Language" fails, use the default value
                { 
                    _language = tmpStr.Substring(0,4).Replace(" ","");
                }
            }
            catch(Exception exp)
            {
                // After a failure, the default or the value read before the exception is used.
                pelvavio.Base.Logger.LogAction(exp.ToString());
            }

            string httpStr = String.Format("http://purchase.example"+
                "/crosspoint/jump.cgi?R={0}&L={1}&O=w&P=CAPTURENX", _region, _language);
            pelvavio.Base.Logger.LogAction(httpStr);
            // Process.Start hands the address to the shell, which opens it with the default
            // browser.
            System.Diagnostics.Process.Start(httpStr);
        }

        /// <summary>
        /// In splash mode this does nothing, because the button's Abort result closes the dialog.
        /// </summary>
        private void _btnExit_Click(object sender, System.EventArgs e)
        {
            if(_isAboutWnd)
                this.Dispose();                    
        }

        /// <summary>
        /// A click anywhere on the form closes it only in about mode; on the splash screen the
        /// buttons have to be used.
        /// </summary>
        private void AboutWindow_Click(object sender, System.EventArgs e)
        {
            if(_isAboutWnd)
                this.Dispose();
        }

        /// <summary>
        /// Refreshes an existing form with new license data: it rebuilds the trial text and
        /// Continue's state, lays out the buttons again and repaints.
        /// </summary>
        public void UpdateDialog(string key, string name, string company, int daysLeft)
        {
            dpiCorrection = CalcFontSizeCorrection();
            _key = key;
            _name = name;
            _company = company;
            _daysLeft = daysLeft;

            string dt = Languages.Language.Instance.getStringForId("@Application.SplashScreen.TrialVersion");
            dt += " ";
            if(_daysLeft == 1)
                dt+= Languages.Language.Instance.getStringForId("@Application.SplashScreen.WithNdayRemaining");
            else
                dt+= Languages.Language.Instance.getStringForId("@Application.SplashScreen.WithNdaysRemaining");

            int index = 0;
            if((index = dt.IndexOf("%")) > -1)
            {
                _lblTrialDaysText = dt.Remove(index, 2);
                _lblTrialDaysText = _lblTrialDaysText.Insert(index, _daysLeft.ToString());
            }

            if(_daysLeft == -2)
            {
                _lblTrialDaysText = "";
            }

            _btnContinue.Text = Language.Instance.getStringForId("@Application.SplashScreen.ContinueTrial");
            if(_daysLeft == -2) //nag dialog
            {
                _btnContinue.Enabled = true;
            }
            else
            {
                // Apart from the nag case, Continue works only while at least one trial day is
                // left.
                _btnContinue.Enabled = (_daysLeft > 0);                
            }

            // Lays out the buttons again for the current texts, and Refresh repaints the strings
            // drawn in OnPaint.
            this.CDVersion();
            this.Refresh();
        }

        /// <summary>
        /// Draws the text over the background image, with font sizes scaled by dpiCorrection.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using(Font FontText = new Font("Arial", 10f*dpiCorrection))
            {
                if(this._isTrialVersion)
                {
                    using(Font FontTrialDt = new Font("Arial", 11f*dpiCorrection))
                    {
                        e.Graphics.DrawString(_lblTrialDaysText,
                            FontTrialDt, Brushes.White,new Rectangle(116, 114, 480, 16));
                    }
                } 
                else
                {
                    using(StringFormat stringFormatRight = new StringFormat())
                    {
                        stringFormatRight.Alignment = StringAlignment.Far;
                        // Name, company and key are right-aligned in a 300-pixel column, one
                        // 13-pixel row each, at y = 286, 299 and 312.
                        e.Graphics.DrawString(_name, FontText, Brushes.White, new Rectangle(280, 286, 300, 13), stringFormatRight);
                        e.Graphics.DrawString(_company, FontText, Brushes.White, new Rectangle(280, 299, 300, 13), stringFormatRight);
                        e.Graphics.DrawString(_key, FontText, Brushes.White, new Rectangle(280, 312, 300, 13), stringFormatRight);
                    }
                }
                // version
                e.Graphics.DrawString(_lblVersionText,
                    FontText, Brushes.White,new Rectangle(116, 100, 392, 13));
            }
        }
    }
}
#pragma warning restore 0169
