/*
 * Serves as the abstract base for WinForms controls: it gates each instance on licensing data read
 * from a native library, counts nested initialization, exposes design-time settings, and draws a
 * themed non-client border. DetermineLicensingInfo returns license, demo and date values through
 * ref parameters, and EvaluateLicenseInfo, DesignTimePermitted and RunTimePermitted decide from
 * the abstract License and demo properties; all of them read and write the shared RunMode, and
 * once it is Forbidden the later checks throw ControlException. BorderStyle, CreateParams and the
 * WM_NCCALCSIZE and WM_NCPAINT handlers are kept in step, and ExcludeReservedAreas lets subclasses
 * trim the content area. Property setters raise PropertyChanged and call virtual invalidation
 * hooks that subclasses override.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Configuration;
using Microsoft.Win32;
using Alnonix.Controls;

namespace Alnonix.Controls
{
	/// <summary>Represents the abstract class describing a generic control</summary>
	[ToolboxItem(false), Description("The AlnonixUserControl abstract class represents a generic control. Controls published by Alnonix, Inc. inherit base functionality from this class.")]
	public abstract class AlnonixUserControl : Control, ISupportInitialize, INotifyPropertyChanged, IPersistComponentSettings
	{
		// Suppresses AutoSaveComponentSettings property
		private bool m_fAutoSaveComponentSettings = true;
		// Design-time settings
		ApplicationSettingsBase m_ComponentAppSettings = null;

		// Enables cancel mode in some controls.
		internal int m_iCancelModeCount = -1;
		
		/// <summary>
		/// Disposed and cleared in Dispose, and only when disposing is true.
		/// </summary>
		internal AlnonixLicense m_License = null;
		private string m_strDesignLicense = "";
		private string m_strDesignVersion = "";
		private int m_CustomCode = 0;
		private string m_strHelpFileName = "";
		private string m_strOrderLink = "";
		private string m_strSupportLink = "";
		private Bitmap m_ProductBitmap;
		private Bitmap m_LargeProductBitmap;
		private Icon m_ProductIcon;
		private string m_LicensingDLL = "";
		private string m_PathName = "";
		
		/// <summary>
		/// Created once in the constructor and never replaced, so the PropertyChanged subscription
		/// made there stays valid for the control's lifetime.
		/// </summary>
		private GadgetsClass m_Gadgets;

		//Cell merge settings
		private MergeStyleEnum m_MergeStyle = MergeStyleEnum.EmptyCells;

		private bool m_fUseThemes = true;
		
		private HoverStateClass m_HoverState;
		private CaptureStateClass m_CaptureState;

		private BorderStyle m_BorderStyle = BorderStyle.Fixed3D;

		/// <summary>
		/// Internal, so only types in this assembly can derive from the control.
		/// </summary>
		internal AlnonixUserControl() : base()
		{
			m_Gadgets = new GadgetsClass(this);
			// Any gadget property change invalidates the control through the no-argument
			// MarkInvalidOutsideIn, which asks for no resize.
			m_Gadgets.PropertyChanged += new PropertyChangedEventHandler(Gadgets_PropertyChanged);
			
			// Create instances of helper sub-classes
			m_HoverState = new HoverStateClass();
			m_CaptureState = new CaptureStateClass();

			// Initialize the messageclass
			MessageClass.m_strProductName = ProductName;
		}

		[Category("Product"), Description("The product's license number.")]
		public abstract string License { get; }

		internal abstract bool DemoVersion { get; }
		internal abstract bool DemoExpired { get; }
		internal abstract DateTime DemoDateTime { get; }

		/// <summary>
		/// Shared state of the licensing checks: Undetermined until one of them settles it, and
		/// Forbidden makes RunTimePermitted and DesignTimePermitted throw.
		/// </summary>
		internal abstract ControlRunModeEnum RunMode { get; set; }

		/// <summary>
		/// License Key structure used to talk to the Licensing DLL
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		internal struct LicensingInfo
		{
			/// <summary>
			/// Layout must match the native structure field for field; Key is 64-bit and is
			/// compared with the checksum in DetermineLicensingInfo.
			/// </summary>
			public long Key;
			public int fValidLicense;
			public int fDemo;
			public int fDemoExpired;
			public int DemoYear;
			public int DemoMonth;
			public int DemoDay;
			/// <summary>
			/// Marshalled as an inline buffer of 80 UTF-16 characters, so at most 79 characters
			/// plus the terminator come back.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
			public string License;
		}

		// Delegate that GetProcAddress gets
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private delegate void Func1();
		/// <summary>
		/// Cdecl delegates matching the exports Func1, Func4 and Func5 looked up by name in the
		/// licensing library.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private delegate int Func4(ref LicensingInfo licInfo);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private delegate void Func5([MarshalAs(UnmanagedType.LPTStr)] string Version);

		/// <summary>
		/// The settings for the design-time instance of the control.
		/// </summary>
		/// <value>A <see cref="ApplicationSettingsBase" /> representing the settings.</value>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("The control's design-time settings.")]
		public ApplicationSettingsBase ComponentSettings
		{
			get
			{
				return m_ComponentAppSettings;
			}
			set
			{
				m_ComponentAppSettings = value;
			}
		}

		/// <summary>
		/// Loads the setting from the file where they are persisted.
		/// </summary>
		void IPersistComponentSettings.LoadComponentSettings()
		{
			// Requires ComponentSettings to be set first; with a null settings object this and the
			// reset and save methods throw.
			this.m_ComponentAppSettings.Reload();
		}

		/// <summary>
		/// Resets the settings.
		/// </summary>
		void IPersistComponentSettings.ResetComponentSettings()
		{
			this.m_ComponentAppSettings.Reset();
		}

		/// <summary>
		/// Causes the settings to be saved to a file.
		/// </summary>
		[Description("Internal use only. Saves the component settings.")]
		public void SaveComponentSettings()
		{
			this.m_ComponentAppSettings.Save();
		}

		/// <summary>
		/// Tells the designer whether to save control settings or not.
		/// </summary>
		[Description("Indicates whether design-time control information is saved."), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
		public bool SaveSettings
		{
			get
			{
				return this.DesignMode;
			}
			set
			{
				this.m_fAutoSaveComponentSettings = value;
			}
		}

		/// <summary>
		/// Gets or sets a key that is used to identify the settings.
		/// </summary>
		/// <value>A <see cref="String" /> representing the key.</value>
		[Description("Indicates whether design-time control information is saved.")]
		string IPersistComponentSettings.SettingsKey { get { return null; } set{;} }

		internal string DesignLicense
		{
			get {return m_strDesignLicense;}
			set {m_strDesignLicense = value;}
		}

		internal string DesignVersion
		{
			get {return m_strDesignVersion;}
			set {m_strDesignVersion = value;}
		}

		/// <summary>
		/// Calls the Func1 export; does nothing if the library or export cannot be found.
		/// </summary>
		internal void Register()
		{
			CallFunc1(this.LicensingDLLPath);
		}

		/// <summary>
		/// Passes this assembly's ProductVersion to the Func5 export.
		/// </summary>
		internal void CheckUpdate()
		{
			CallFunc5(this.LicensingDLLPath, ProductVersion);
		}

		internal bool IsDesignMode
		{
			get
			{
				return this.DesignMode;
			}
		}

		/// <summary>
		/// Loads the library, calls the export if present, and frees the library again, so nothing
		/// from it stays loaded between calls.
		/// </summary>
		private void CallFunc1(string strDLLName)
		{
			IntPtr hMod = NativeMethods.LoadLibrary(strDLLName);
			if (hMod != IntPtr.Zero)
			{
				IntPtr functionPtr = NativeMethods.GetProcAddress(hMod, "Func1");

				if (functionPtr != IntPtr.Zero)
				{
					Func1 Func1Ptr = (Func1)Marshal.GetDelegateForFunctionPointer(functionPtr, typeof(Func1));
					Func1Ptr();
				}
				NativeMethods.FreeLibrary(hMod);
			}
		}

		/// <summary>
		/// Result is -1 when the library cannot be loaded, 0 when the Func4 export is missing,
		/// otherwise whatever Func4 returns; licInfo is filled by the native call through the ref
		/// marshalling.
		/// </summary>
		private int CallFunc4(string strDLLName, ref LicensingInfo licInfo)
		{
			int ret=0;
			IntPtr hMod = NativeMethods.LoadLibrary(strDLLName);
			if (hMod != IntPtr.Zero)
			{
				IntPtr functionPtr = NativeMethods.GetProcAddress(hMod, "Func4");

				if (functionPtr != IntPtr.Zero)
				{
					Func4 Func4Ptr = (Func4)Marshal.GetDelegateForFunctionPointer(functionPtr, typeof(Func4));
					ret = Func4Ptr(ref licInfo);
				}
				NativeMethods.FreeLibrary(hMod);
			}
			else{
				ret = -1;
			}
			return ret;
		}

		private void CallFunc5(string strDLLName, string strVersion)
		{
			IntPtr hMod = NativeMethods.LoadLibrary(strDLLName);
			if (hMod != IntPtr.Zero)
			{
				IntPtr functionPtr = NativeMethods.GetProcAddress(hMod, "Func5");

				if (functionPtr != IntPtr.Zero)
				{
					Func5 Func5Ptr = (Func5)Marshal.GetDelegateForFunctionPointer(functionPtr, typeof(Func5));
					Func5Ptr(strVersion);
				}
				NativeMethods.FreeLibrary(hMod);
			}
		}

		// Determine what to do with this instance of the control
		internal void DetermineLicensingInfo(ref string strLicense, ref bool fValidLicense, ref bool fDemoVersion, ref bool fDemoExpired, ref DateTime DemoDateTime)
		{
			// Runs only while RunMode is Undetermined, so a mode set by an earlier check is never
			// re-read from the library.
			if(RunMode == ControlRunModeEnum.Undetermined)
			{
				strLicense = "";
				fValidLicense = false;
				fDemoVersion = false;
				fDemoExpired = false;
				DemoDateTime = new DateTime(1900, 1, 1);
				bool fForbidden = false;

				// Ask the control licensing library for info on this control
				LicensingInfo licInfo = new LicensingInfo();
				// A missing library gives -1, which leaves every output at the defaults above and
				// does not by itself forbid use.
				int iRetVal = CallFunc4(this.LicensingDLLPath, ref licInfo);

				// A zero result, which includes a library without the Func4 export, forbids the
				// control.
				if(iRetVal == 0)
					fForbidden = true;

				if(iRetVal < 0)
				{
					strLicense = "";
					fValidLicense = false;
					fDemoVersion = false;
					fDemoExpired = false;
					DemoDateTime = new DateTime(1900, 1, 1);
				}
				else
				{
					long lChecksum;

					// For a valid license the checksum is over the license text; otherwise it is
					// over the demo date joined as year-month-day from the raw integers, with no
					// zero padding, so month 3 contributes "3".
					if(licInfo.fValidLicense != 0)
						lChecksum = HelperFunctions.CalcChecksum(licInfo.License);
					else
						lChecksum =  HelperFunctions.CalcChecksum(licInfo.DemoYear + "-" + licInfo.DemoMonth + "-" + licInfo.DemoDay);

					if(lChecksum != licInfo.Key)
						fForbidden = true;

					fValidLicense = (licInfo.fValidLicense != 0);
					// Neither a valid license nor a demo copy also forbids use, even when the
					// checksum matched.
					if (fValidLicense == false && licInfo.fDemo == 0)
						fForbidden = true; // control not registered, not a demo copy

					strLicense = licInfo.License;
					fDemoVersion = (licInfo.fDemo != 0);
					fDemoExpired = (licInfo.fDemoExpired != 0);
					// A zero demo year keeps the default date, since new DateTime(0, m, d) would
					// throw.
					if (licInfo.DemoYear != 0)
						DemoDateTime = new DateTime(licInfo.DemoYear, licInfo.DemoMonth, licInfo.DemoDay);
					else
						DemoDateTime = new DateTime(1900, 1, 1);
				}

				if(fForbidden == true)
				{
					// Recording Forbidden before throwing makes later RunTimePermitted calls fail
					// and keeps this method from querying the library again.
					RunMode = ControlRunModeEnum.Forbidden;
					throw new ControlException("The control cannot be instantiated.");
				}
			}
		}

		/// <summary>
		/// Order matters: EvaluateLicenseInfo may settle RunMode first, the design-time check runs
		/// only in DesignMode, and the run-time check always runs; each check throws
		/// ControlException instead of returning false.
		/// </summary>
		internal void UsePermitted(bool ShowMessage, bool Evaluate)
		{
			if (Evaluate)
				EvaluateLicenseInfo();
			if (DesignMode)
				DesignTimePermitted(ShowMessage);
			RunTimePermitted(ShowMessage);
		}

		// Determine how the control can be used at design-time
		internal bool DesignTimePermitted(bool ShowMessage)
		{
			// Only an Undetermined mode is resolved here: a license or an unexpired demo gives
			// AllowedAll, an expired demo gives Forbidden, and anything else stays Undetermined.
			if(RunMode == ControlRunModeEnum.Undetermined)
			{
				if (License != "")
					RunMode = ControlRunModeEnum.AllowedAll;
				else if (DemoVersion == true)
				{
					if (DemoExpired == true)
					{
						RunMode = ControlRunModeEnum.Forbidden;
						if(ShowMessage)
							MessageBox.Show("The demo version has expired.", ProductName + " " + ProductVersion);
					}
					else
						RunMode = ControlRunModeEnum.AllowedAll;
				}
			}

			// Every mode other than AllowedAll, including AllowedRuntimeOnly and a still
			// Undetermined mode, ends in the exception below, so the method never returns false.
			if (RunMode == ControlRunModeEnum.AllowedAll)
				return true;

			if(ShowMessage)
				MessageBox.Show("The design-time use of this control is not permitted without a license.", ProductName + " " + ProductVersion);
			
			throw new ControlException("The design-time use of this control is not permitted without a license.");
		}

		// Determine how the control can be used at run-time
		internal bool RunTimePermitted(bool ShowMessage)
		{
			// Any mode but Forbidden passes, including Undetermined and AllowedRuntimeOnly.
			if(RunMode != ControlRunModeEnum.Forbidden)
				return true;
			else
			{
				if(ShowMessage)
					MessageBox.Show("The run-time use of this control is not permitted.", ProductName + " " + ProductVersion);
				throw new ControlException("The run-time use of this control is not permitted.");
			}
		}

		/// <summary>
		/// Splits on whether a design-time license string was recorded; returns whether RunMode
		/// ended other than Forbidden, but throws in the two message cases.
		/// </summary>
		internal bool EvaluateLicenseInfo()
		{
			if (DesignLicense != "")
			{
				if (License != "")
				{
					// Licensed version
					RunMode = ControlRunModeEnum.AllowedAll;
				}
				else if (DemoVersion)
				{
					// Requires DesignLicense to be at least ten characters, or Substring throws;
					// when characters three to nine are not all zeros the demo refuses to open the
					// project, otherwise RunMode is left unchanged.
					if (DesignLicense.Substring(3, 7) != "0000000")
					{
						// Demo version; form is licensed version
						MessageBox.Show("The demo version cannot be used to open projects created using the licensed version of this product.", ProductName + " " + ProductVersion);
						throw new ControlException("The demo version cannot be used to open projects created using the licensed version of this product.");
					}
				}
				else if (DesignMode)
				{
					// Licensed but not registered
					RunMode = ControlRunModeEnum.Forbidden;
				}
				else if (RunMode == ControlRunModeEnum.Undetermined)
				{
					// Outside design mode with a recorded design license but no license or demo
					// here, an undetermined instance may run but not be designed; an already
					// settled mode is kept.
					RunMode = ControlRunModeEnum.AllowedRuntimeOnly;
				}
			}
			else
			{
				// Without a recorded design license: a license allows all, a demo allows all
				// unless expired, and design mode without either is Forbidden.
				if (License != "")
				{
					RunMode = ControlRunModeEnum.AllowedAll;
				}
				else if (DemoVersion)
				{
					if (DemoExpired)
					{
						RunMode = ControlRunModeEnum.Forbidden;
					}
					else
						RunMode = ControlRunModeEnum.AllowedAll;
				}
				else if (DesignMode)
				{
					RunMode = ControlRunModeEnum.Forbidden;
				}
				else
				{
					// At run time with no license, no demo and no recorded design license, the
					// control refuses to run and throws.
					MessageBox.Show("The demo version cannot be used to create distributable applications.", ProductName + " " + ProductVersion);
					throw new ControlException("The demo version cannot be used to create distributable applications.");
				}
			}
			return (RunMode != ControlRunModeEnum.Forbidden);
		}

		// Public properties
		[Category("Product"), Browsable(true), Description("The version of the assembly containing the control.")]
		public new string ProductVersion
		{
			get {return base.ProductVersion;}
		}

		[Category("Product"), Browsable(true), Description("The product name of the control.")]
		public new string ProductName
		{
			get {return base.ProductName;}
		}

		[Category("Product"), DefaultValue(0), Description("Optional product customization.")]
		public int CustomCode
		{
			get {return m_CustomCode;}
			// Has no unchanged-value check, so assigning the same value still calls
			// CustomCodeChanged and raises PropertyChanged.
			set
			{
				m_CustomCode = value;
				CustomCodeChanged();
				NotifyPropertyChanged("CustomCode");
			}
		}

		[Description("Sets the focus to this instance of the control.")]
		public new void Focus()
		{
			// Leaves focus where it is when this control or one of its children already holds it,
			// so a focused child is not robbed of focus.
			if (!ContainsFocus)
				base.Focus();
		}

		// Properties
		internal string HelpFileName
		{
			get {return m_strHelpFileName;}
			set {m_strHelpFileName = value;}
		}

		internal string OrderLink
		{
			get {return m_strOrderLink;}
			set {m_strOrderLink = value;}
		}

		internal string SupportLink
		{
			get {return m_strSupportLink;}
			set {m_strSupportLink = value;}
		}

		internal Bitmap ProductBitmap
		{
			get {return m_ProductBitmap;}
			set {m_ProductBitmap = value;}
		}

		internal Bitmap LargeProductBitmap
		{
			get {return m_LargeProductBitmap;}
			set {m_LargeProductBitmap = value;}
		}

		internal Icon ProductIcon
		{
			get {return m_ProductIcon;}
			set {m_ProductIcon = value;}
		}

		internal string LicensingDLLPath
		{
			// Built as CommonProgramFiles\Alnonix\PathName\LicensingDLL, so both PathName and
			// LicensingDLL must be set before any licensing call.
			get { return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles) + "\\Alnonix\\" + this.PathName + "\\" + LicensingDLL; }
		}

		internal string LicensingDLL
		{
			get { return m_LicensingDLL; }
			set { m_LicensingDLL = value; }
		}

		internal string PathName
		{
			get { return m_PathName; }
			set { m_PathName = value; }
		}

		[Description("The instance of the GadgetsClass object that is used to describe gadgets."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GadgetsClass Gadgets
		{
			get {return m_Gadgets;}
		}

		// Public methods
		[Description("Cancels internal modes. ")]
		public void CancelMode()
		{
			// Starts at -1, so the first call brings the count to 0.
			m_iCancelModeCount ++;
		}

		// Properties
		[Category("Appearance"), DefaultValue(true), Description("Indicates whether Windows themes are used (Windows XP and up).")]
		public bool UseThemes
		{
			get {return m_fUseThemes;}
			set
			{
				// Unchanged values return early, so PropertyChanged fires only on a real change;
				// this setter triggers no repaint itself.
				if (m_fUseThemes == value)
					return;
				m_fUseThemes = value;
				NotifyPropertyChanged("UseThemes");
			}
		}

		[Category("Layout"), DefaultValue(MergeStyleEnum.EmptyCells), Description("The cell merging style used by cells.")]
		public MergeStyleEnum MergeStyle
		{
			get {return m_MergeStyle;}
			set
			{
				if (m_MergeStyle == value)
					return;
				m_MergeStyle = value;
				// Merge style changes layout, so the control is invalidated with a resize before
				// listeners are told.
				MarkInvalidOutsideIn(true);
				NotifyPropertyChanged("MergeStyle");
			}
		}

		/// <summary>
		/// Indicates if the form's border will be drawn in 3D.
		/// </summary>
		[SaveProps, Category("Appearance"), DefaultValue(BorderStyle.Fixed3D), Description("The border style of the control.")]
		public BorderStyle BorderStyle
		{
			get {return m_BorderStyle;}
			set
			{
				if (m_BorderStyle == value)
					return;

				m_BorderStyle = value;
				// Reading Handle creates the window handle if it does not exist yet.
				int style = NativeMethods.GetWindowLong(Handle, NativeMethods.GWL_STYLE);
				// Both border bits are cleared first so that exactly one, or none for
				// BorderStyle.None, is set below.
				style &= ~NativeMethods.WS_BORDER;
				int exStyle = NativeMethods.GetWindowLong(Handle, NativeMethods.GWL_EXSTYLE);
				exStyle &= ~NativeMethods.WS_EX_CLIENTEDGE;

				switch (m_BorderStyle)
				{
					case BorderStyle.Fixed3D:
						exStyle |= NativeMethods.WS_EX_CLIENTEDGE;
						break;
					case BorderStyle.FixedSingle:
						style |= NativeMethods.WS_BORDER;
						break;
				}

				NativeMethods.SetWindowLong(Handle, NativeMethods.GWL_STYLE, (IntPtr)style);
				NativeMethods.SetWindowLong(Handle, NativeMethods.GWL_EXSTYLE, (IntPtr)exStyle);
				// SWP_FRAMECHANGED makes Windows send WM_NCCALCSIZE again so the new border width
				// takes effect without moving, sizing or activating the window.
				NativeMethods.SetWindowPos(Handle, IntPtr.Zero, 0, 0, 0, 0,
                    NativeMethods.SWP_NOSIZE | NativeMethods.SWP_NOMOVE
                    | NativeMethods.SWP_NOACTIVATE | NativeMethods.SWP_FRAMECHANGED);

				MarkInvalidOutsideIn(true);
				NotifyPropertyChanged("BorderStyle");
			}
		}

		// Events
		[Category("Property Changed"), Browsable(true), Description("Occurs when a property of an object derived from AlnonixUserControl is modified.")]
		public event PropertyChangedEventHandler PropertyChanged;

		// Protected methods
		internal void NotifyPropertyChanged(string property)
		{
			// Checks for subscribers, since raising an event with none attached would throw.
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(property));
		}

		// Event Handling
		[Description("Signals the object that initialization is starting.")]
		void ISupportInitialize.BeginInit()
		{
			// Goes through the Initializing setter so nested BeginInit and EndInit pairs are
			// counted.
			Initializing = true;
		}

		[Description("Signals the object that initialization is complete.")]
		void ISupportInitialize.EndInit()
		{
			Initializing = false;
		}

		[Browsable(false), Description("Indicates whether this control is initializing."), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(false)]
		public bool Initializing
		{
			// Backed by a counter rather than a flag: two BeginInit calls give 2, the first
			// EndInit gives 1 and still reports true, and the second gives 0 and finishes
			// initialization.
			get {return m_fInitializing > 0;}
			set
			{
				if(value == true)
				{
					// Only the outermost BeginInit calls InitializationStarting and suspends
					// layout.
					int iPrevInit = m_fInitializing;
					m_fInitializing ++;
					if (iPrevInit == 0)
					{
						InitializationStarting();
						SuspendLayout();
					}
				}
				else
				{
					m_fInitializing --;
					// Reaching zero or below ends initialization once for the outermost pair.
					if(m_fInitializing <= 0)
						InitializationDone();
				}
				NotifyPropertyChanged("Initializing");
			}
		}
		
		internal virtual void InitializationComplete()
		{
		}

		internal virtual void InitializationStarting()
		{
		}
		
		void InitializationDone()
		{
			// Resets the counter to zero, so a count driven below zero does not carry over.
			m_fInitializing = 0;
			// Layout is resumed without an immediate pass; InitializationComplete runs first and
			// the explicit OnLayout call below performs the pass after it.
			ResumeLayout(false);
			InitializationComplete();
			OnLayout(new LayoutEventArgs(this, ""));
		}

		private int m_fInitializing = 0;

		/// <summary>
		/// Handler attached in the constructor for the Gadgets object.
		/// </summary>
		private void Gadgets_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			MarkInvalidOutsideIn();
		}

		// Virtual methods
		internal virtual void MarkInvalidOutsideIn()
		{
		}

		/// <summary>
		/// Empty hook; subclasses override it to invalidate, with fResize asking for a layout pass
		/// as well.
		/// </summary>
		internal virtual void MarkInvalidOutsideIn(bool fResize)
		{
		}

		internal virtual void MarkInvalidInsideOut()
		{
		}

		internal virtual void MarkInvalidInsideOut(bool fResize)
		{
		}

		[Description("Releases unmanaged and managed resources")]
		protected override void Dispose(bool disposing)
		{
			// Runs whether or not disposing is true, so the captured object is cleared on every
			// disposal path.
			CaptureState.ClearCaptureObject();
			if (disposing)
			{
				if (m_License != null)
				{
					m_License.Dispose();
					m_License = null;
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Declared new and virtual so subclasses can override Update while callers through this
		/// type still reach base.Update.
		/// </summary>
		[Description("Causes the control to redraw the invalidated regions within its client area.")]
		public virtual new void Update()
		{
			base.Update();
		}

		// Accessor the state with the hover object
		internal HoverStateClass HoverState
		{
			get {return m_HoverState;}
		}

		// Accessor the state with the captured object
		internal CaptureStateClass CaptureState
		{
			get {return m_CaptureState;}
		}

		[Description("Gets the required creation parameters when the control handle is created.")]
		protected override CreateParams CreateParams
		{
			get {
				// Applies the same border bits as the BorderStyle setter so a newly created or
				// recreated handle gets the current border.
				CreateParams cp = base.CreateParams;
				cp.ExStyle &= ~NativeMethods.WS_EX_CLIENTEDGE;
				cp.Style &= ~NativeMethods.WS_BORDER;

				switch (BorderStyle)
				{
					case BorderStyle.Fixed3D:
						cp.ExStyle |= NativeMethods.WS_EX_CLIENTEDGE;
						break;
					case BorderStyle.FixedSingle:
						cp.Style |= NativeMethods.WS_BORDER;
						break;
				}
				return cp;
			}
		}

		[Description("Processes Windows messages.")]
		protected override void WndProc(ref Message m)
		{
			// Non-client sizing and painting go to custom handlers, which fall back to default
			// processing when visual styles are not used.
			switch (m.Msg)
			{
				case NativeMethods.WM_NCPAINT:
					WmNcpaint(ref m);
					break;
				case NativeMethods.WM_NCCALCSIZE:
					WmNccalcsize(ref m);
					break;
                case NativeMethods.WM_THEMECHANGED:
                    // Reapplies CreateParams after a theme change; this message is not passed to
                    // base.WndProc.
                    UpdateStyles();
                    break;
				default:
					base.WndProc(ref m);
					break;
			}

		}

		/// <summary>
		/// Themed borders are drawn only for Fixed3D and only when the application renders with
		/// visual styles; every other case uses the default frame.
		/// </summary>
		internal bool RenderWithVisualStyles()
		{
            return BorderStyle == BorderStyle.Fixed3D && Application.RenderWithVisualStyles;
		}

		/// <summary>
		/// Hook called by both non-client handlers so a subclass can shrink the content rectangle
		/// further, reserving space that is then treated as border.
		/// </summary>
		internal virtual void ExcludeReservedAreas(ref Rectangle clientRect)
		{
		}

		internal virtual void ClipReservedAreas(IntPtr hDC)
		{
		}

		internal void WmNccalcsize(ref Message m)
		{
			// Without a themed border the default sizing runs, giving the standard border width.
			if (!RenderWithVisualStyles())
			{
				base.WndProc(ref m);
				return;
			}

			NativeMethods.NCCALCSIZE_PARAMS nccsp = new NativeMethods.NCCALCSIZE_PARAMS();
			NativeMethods.RECT calcrc;

			// A zero WParam means LParam points to a single RECT; otherwise it points to
			// NCCALCSIZE_PARAMS whose first rectangle is the proposed window rectangle.
			if (m.WParam == IntPtr.Zero)
			{
				calcrc = (NativeMethods.RECT)Marshal.PtrToStructure(m.LParam, typeof(NativeMethods.RECT));
			}
			else
			{
				nccsp = (NativeMethods.NCCALCSIZE_PARAMS)Marshal.PtrToStructure(m.LParam, typeof(NativeMethods.NCCALCSIZE_PARAMS));
				calcrc = nccsp.rgrc0;
			}

			// Theme class TREEVIEW, part 0, state 0, supplies the border thickness: its content
			// rectangle inside the proposed window rectangle becomes the client area.
			VisualStyleRenderer visualStyleRenderer = new VisualStyleRenderer("TREEVIEW", 0, 0);

			IntPtr hdc = NativeMethods.GetWindowDC(Handle);
			Graphics gs = Graphics.FromHdc(hdc);
			Rectangle contentRect = visualStyleRenderer.GetBackgroundContentRectangle(gs, (Rectangle)calcrc);
			// The window DC is released before the Graphics built on it is disposed.
			NativeMethods.ReleaseDC(Handle, hdc);
			gs.Dispose();

			ExcludeReservedAreas(ref contentRect);

			NativeMethods.RECT rectNoPadding = NativeMethods.RECT.FromRectangle(contentRect);

			// Writes the result back into the same structure layout that was read, so Windows sees
			// the new client rectangle.
			if (m.WParam == IntPtr.Zero)
			{
				Marshal.StructureToPtr(rectNoPadding, m.LParam, false);
			}
			else
			{
				nccsp.rgrc0 = (NativeMethods.RECT)contentRect;
				Marshal.StructureToPtr(nccsp, m.LParam, false);
			}
			// Zero tells Windows the client area is the rectangle written back, with no extra
			// valid-rectangle handling.
			m.Result = IntPtr.Zero;
		}
		
		internal void WmNcpaint(ref Message m)
		{
			// Unthemed borders are painted by default processing.
			if (!RenderWithVisualStyles())
			{
				base.WndProc(ref m);
				return;
			}

			VisualStyleRenderer visualStyleRenderer = new VisualStyleRenderer("TREEVIEW", 0, 0);

			NativeMethods.RECT rect;
			NativeMethods.GetWindowRect(Handle, out rect);

			// Converts screen coordinates into window-relative ones; width and height are taken
			// before Left and Top are zeroed, so a window at 100,50 to 300,250 becomes 0,0 to
			// 200,200.
			rect.Right = rect.Right - rect.Left;
			rect.Bottom = rect.Bottom - rect.Top;
			rect.Top = rect.Left = 0;

			// The window DC, not the client DC, is needed to paint the non-client border.
			IntPtr hdc = NativeMethods.GetWindowDC(Handle);
			Graphics gs = Graphics.FromHdc(hdc);
			Rectangle contentRect = visualStyleRenderer.GetBackgroundContentRectangle(gs, (Rectangle)rect);

			ExcludeReservedAreas(ref contentRect);

			NativeMethods.RECT noPadding = (NativeMethods.RECT)contentRect;
			// Clipping out the content rectangle limits drawing to the border ring, so the client
			// area is not overdrawn.
			NativeMethods.ExcludeClipRect(hdc, noPadding.Left, noPadding.Top, noPadding.Right, noPadding.Bottom);
			// A partly transparent theme part would show through to stale pixels, so the parent's
			// background is drawn first.
			if (visualStyleRenderer.IsBackgroundPartiallyTransparent())
			{
				visualStyleRenderer.DrawParentBackground(gs, (Rectangle)rect, this);
			}
			visualStyleRenderer.DrawBackground(gs, (Rectangle)rect);

			NativeMethods.ReleaseDC(Handle, hdc);
			gs.Dispose();

			// Default processing is skipped, so the standard frame is not drawn over the themed
			// one.
			m.Result = IntPtr.Zero;
		}

		/// <summary>
		/// Exposes the protected GetService to code in this assembly; it returns null when the
		/// control has no site.
		/// </summary>
		internal object MyGetService(Type service)
		{
			return this.GetService(service);
		}

		internal virtual void CustomCodeChanged()
		{
		}

	}



	/// <summary>
	/// Bundles the paint arguments with the rectangle to paint into for tooltip drawing.
	/// </summary>
	internal class ToolTipPaintEventArgs : EventArgs
	{
		public PaintEventArgs e;
		public Rectangle clientRect = Rectangle.Empty;

		public ToolTipPaintEventArgs(PaintEventArgs e, Rectangle clientRect)
		{
			this.e = e;
			this.clientRect = clientRect;
		}
	}


	/// <summary>
	/// Lets a property grid expand the tooltip object while showing a fixed summary string for it.
	/// </summary>
	internal class ToolTipClassConverter : ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Any string conversion returns the same fixed text regardless of value or culture; other
		/// target types go to the base converter.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				return "(ToolTipClass)";
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

	}

}
