/*
 * Base WinForms user control for dialog modules, supplying defaults for every IDialogModule
 * callback so subclasses override only what they need. Its static constructor sets the thread
 * culture from an LCID read from the 32-bit registry view of the local machine hive, falling back
 * to en-US. The host dialog is attached once through SetHostDialog and then exposed to subclasses.
 * The dialog manager reads button flags through the explicit interface method, which converts the
 * enum to a long.
 */
using Ixdalin.Ace.Dialog.Framework.Common;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace Ixdalin.Ace.Dialog.Framework.Controls
{
    public class DialogModule : UserControl, IDialogModule
    {
        #region locale
        /// <summary>
        /// Runs once, before the first use of the type, so the culture is set only on the thread
        /// that triggers it.
        /// </summary>
        static DialogModule()
        {
            Initlocale();
        }

        private static void Initlocale()
        {
            CultureInfo culture;
            // Any failure, such as a missing key or value, unparsable text or an exception, falls
            // back to en-US.
            if (false == TryGetCulture(@"SOFTWARE\Ixdalin Sicherheitssysteme\Access Management System\Access Management System - Client", "LCID", out culture))
            {
                culture = CultureInfo.GetCultureInfo(@"en-US");
            }
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }

        private static bool TryGetCulture(string regPath, string keyName, out CultureInfo culture)
        {
            culture = null;

            // Any exception, including an LCID that GetCultureInfo does not recognize, is reported
            // as false rather than thrown.
            try
            {
                //open path readonly
                using (RegistryKey confkey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(regPath))
                {
                    //retrieve value
                    object value = confkey?.GetValue(keyName);
                    if (null == value)
                        return false;

                    //support int and correctly formatted string
                    int lcid;
                    // A DWORD value arrives as int, while a string such as "1031" is parsed; text
                    // like "abc" returns false.
                    if (value is int)
                        lcid = (int)value;
                    else if (false == int.TryParse(value.ToString(), out lcid))
                        return false;

                    //map special AMS LCID 1034 (es-ES) --> OS LCID 11274 (es-AR)
                    culture = lcid == 1034
                        ? CultureInfo.GetCultureInfo("es-AR")
                        : CultureInfo.GetCultureInfo(lcid);

                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion locale

        #region Properties

        /// <summary>
        /// AMS interface for this dialog.
        /// </summary>
        protected Interfaces.IDmlHostDialog HostDialog { get; private set; }

        #endregion Properties

        #region Constructors

        public DialogModule()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Derive a list of supported buttons from <see cref="DialogButtons"/> that will be disabled by default.
        /// </summary>
        public virtual DialogButtons GetSupportedButtons()
        {
            // Reports only Save (64) by default; subclasses may combine flags, for example with
            // Buttons.Navigate.
            return DialogButtons.Save;
        }

        public void SetHostDialog(Interfaces.IDmlHostDialog hostDialog)
        {
            if (null == hostDialog)
                throw new ArgumentNullException(nameof(hostDialog));
            // The host can be set only once; a second call throws even when it passes the same
            // instance.
            if (null != HostDialog)
                throw new InvalidOperationException("HostDialog may not be changed");

            HostDialog = hostDialog;
        }

        long IDialogModule.GetSupportedButtons()
        {
            // The flags are cast to int and then widened to long, so Save yields 64 and
            // Buttons.Navigate yields 2+4+8+16+32 = 62.
            return (int)GetSupportedButtons();
        }

        /// <summary>
        /// The defaults report success with no changes and do nothing otherwise.
        /// </summary>
        public virtual bool Initialize()
        {
            return true;
        }
        public virtual void Terminate()
        {
        }
        public virtual void Activate()
        {
        }
        public virtual void Deactivate()
        {
        }
        public virtual bool HasChanges()
        {
            return false;
        }
        public virtual bool ValidateChanges()
        {
            return true;
        }
        public virtual bool Save()
        {
            return true;
        }
        public virtual void RefreshData()
        {
        }
        public virtual void EmptyCur()
        {
        }
        public virtual void Print()
        {
        }
        #endregion Methods

        #region designer
        //overrides
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, not when called from a
            // finalizer.
            if (disposing && (null != components))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion Component Designer generated code
        #endregion designer
    }
}
