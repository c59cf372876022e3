/*
 * Exercises DialogModule the way the dialog manager would, through IDialogModule and the host
 * interface. FakeHost is an inert host, and RecordingDialog logs each lifecycle call and returns
 * the opposite of the base answers, so the tests can tell overrides from defaults. The culture
 * test creates the first dialog in a new AppDomain. The LCID is handed over with SetData, written
 * to the 32-bit LocalMachine view before construction, and the resulting culture names are read
 * back with GetData. The remaining tests check the button flag values, the one-time host
 * assignment, lifecycle dispatch and defaults, and disposal together with a form.
 */
using Ixdalin.Ace.Dialog.Framework.Common;
using Ixdalin.Ace.Dialog.Framework.Controls;
using Ixdalin.Ace.Dialog.Framework.Interfaces;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Ixdalin.Ace.Dialog.Framework.Tests
{
    /// <summary>
    /// Calls <see cref="DialogModule"/> as the dialog manager does. Needs an X display under Mono.
    /// </summary>
    public class DialogModuleTests
    {
        #region Fakes

        /// <summary>
        /// Ignores button requests and returns an empty client map and empty strings, so only host
        /// identity matters in the tests that use it.
        /// </summary>
        private class FakeHost : IDmlHostDialog
        {
            public void EnableButton(int button, bool enable)
            {
            }
            public Dictionary<string, string> GetClients()
            {
                return new Dictionary<string, string>();
            }
            public string GetIdentityServerToken()
            {
                return "";
            }
            public string GetDlgMgrBFFUrl()
            {
                return "";
            }
        }

        /// <summary>
        /// Records each lifecycle call and answers the opposite of the defaults.
        /// </summary>
        private class RecordingDialog : DialogModule
        {
            /// <summary>
            /// Holds the call names in order; the lifecycle test compares it with the exact
            /// expected sequence.
            /// </summary>
            public readonly List<string> Calls = new List<string>();

            /// <summary>
            /// Exposes the protected HostDialog so a test can check which instance SetHostDialog
            /// stored.
            /// </summary>
            public IDmlHostDialog Host
            {
                get { return HostDialog; }
            }

            public override DialogButtons GetSupportedButtons()
            {
                return Buttons.Navigate | DialogButtons.Save;
            }
            public override bool Initialize()
            {
                Calls.Add("Initialize");
                return false;
            }
            public override void Terminate()
            {
                Calls.Add("Terminate");
            }
            public override void Activate()
            {
                Calls.Add("Activate");
            }
            public override void Deactivate()
            {
                Calls.Add("Deactivate");
            }
            public override bool HasChanges()
            {
                Calls.Add("HasChanges");
                return true;
            }
            public override bool ValidateChanges()
            {
                Calls.Add("ValidateChanges");
                return false;
            }
            public override bool Save()
            {
                Calls.Add("Save");
                return false;
            }
            public override void RefreshData()
            {
                Calls.Add("RefreshData");
            }
            public override void EmptyCur()
            {
                Calls.Add("EmptyCur");
            }
            public override void Print()
            {
                Calls.Add("Print");
            }
        }

        #endregion Fakes

        #region Culture

        /// <summary>
        /// Path under which the LCID value is written, in the 32-bit LocalMachine view opened by
        /// CreateDialogInThisDomain.
        /// </summary>
        private const string ClientKey = @"SOFTWARE\Ixdalin Sicherheitssysteme\Access Management System\Access Management System - Client";

        /// <summary>
        /// Each case runs in a fresh AppDomain, so that the static constructor runs again, with
        /// Mono's registry in a folder of its own.
        /// </summary>
        [Theory]
        [InlineData(1031, "de-DE")]
        [InlineData("1036", "fr-FR")]
        [InlineData(1034, "es-AR")]
        [InlineData("de-DE", "en-US")]
        [InlineData(null, "en-US")]
        [InlineData(9999, "en-US")]
        public void First_dialog_takes_culture_from_client_LCID(object lcid, string expected)
        {
            // The random name serves both as the registry folder and as the AppDomain's friendly
            // name. The variable is set before the domain is created, so the domain sees it.
            string registry = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            AppDomain domain = AppDomain.CreateDomain(registry, null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // The LCID arrives as an int, a string or null. With null nothing is written, and
                // like the culture name "de-DE" and 9999 it is expected to end in en-US.
                domain.SetData("LCID", lcid);
                domain.DoCallBack(CreateDialogInThisDomain);
                // Both the culture and the UI culture must be set; for 1031 the stored string is
                // "de-DE de-DE".
                Assert.Equal(expected + " " + expected, domain.GetData("cultures"));
            }
            finally
            {
                // The domain is unloaded before its folder is deleted. The existence check covers
                // runs in which no folder was created, such as on Windows, where the registry is
                // not kept in files.
                AppDomain.Unload(domain);
                if (Directory.Exists(registry))
                    Directory.Delete(registry, true);
            }
        }

        /// <summary>
        /// Static, so DoCallBack can run the delegate in the other domain without marshalling an
        /// instance.
        /// </summary>
        private static void CreateDialogInThisDomain()
        {
            object lcid = AppDomain.CurrentDomain.GetData("LCID");
            if (null != lcid)
            {
                RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).CreateSubKey(ClientKey).SetValue("LCID", lcid);
            }
            // Starting from the invariant culture means any named culture found afterwards was set
            // while the dialog was created.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
            // Only the side effect of creating the first dialog is wanted, so the control is
            // disposed at once.
            new DialogModule().Dispose();
            AppDomain.CurrentDomain.SetData("cultures", Thread.CurrentThread.CurrentCulture.Name + " " + Thread.CurrentThread.CurrentUICulture.Name);
        }

        #endregion Culture

        #region Buttons

        [Fact]
        public void Buttons_are_distinct_bits_and_Navigate_combines_five()
        {
            int[] values = Enum.GetValues(typeof(DialogButtons)).Cast<int>().ToArray();
            // value & -value isolates the lowest set bit and equals value only for a single bit: 6
            // & -6 is 2, so 6 would fail.
            Assert.All(values, value => Assert.Equal(value & -value, value));
            Assert.Equal(values.Length, values.Distinct().Count());
            // Navigate is 62, bits 2 through 32.
            Assert.Equal(2 | 4 | 8 | 16 | 32, (int)Buttons.Navigate);
        }

        [Fact]
        public void Dialog_manager_reads_supported_buttons_as_long()
        {
            // The base reports 64. Navigate plus Save gives 62 + 64 = 126, which makes Save the 64
            // bit.
            Assert.Equal(64L, ((IDialogModule)new DialogModule()).GetSupportedButtons());
            Assert.Equal(126L, ((IDialogModule)new RecordingDialog()).GetSupportedButtons());
        }

        #endregion Buttons

        #region Host

        [Fact]
        public void Host_is_set_once_and_reaches_derived_dialog()
        {
            var dialog = new RecordingDialog();
            var host = new FakeHost();
            // Null is rejected while no host is set. After the first assignment, any further call
            // throws, even with the same host, and the first host stays in place.
            Assert.Throws<ArgumentNullException>(() => dialog.SetHostDialog(null));

            dialog.SetHostDialog(host);
            Assert.Same(host, dialog.Host);
            Assert.Throws<InvalidOperationException>(() => dialog.SetHostDialog(host));
            Assert.Throws<InvalidOperationException>(() => dialog.SetHostDialog(new FakeHost()));
            Assert.Same(host, dialog.Host);
        }

        #endregion Host

        #region Lifecycle

        [Fact]
        public void Lifecycle_calls_reach_overrides_and_defaults_answer()
        {
            var dialog = new RecordingDialog();
            IDialogModule module = dialog;
            // Each call's return value is checked against RecordingDialog's reversed answers, and
            // the order of calls must match Calls exactly.
            Assert.False(module.Initialize());
            module.Activate();
            Assert.True(module.HasChanges());
            Assert.False(module.ValidateChanges());
            Assert.False(module.Save());
            module.RefreshData();
            module.EmptyCur();
            module.Print();
            module.Deactivate();
            module.Terminate();
            Assert.Equal(new[] { "Initialize", "Activate", "HasChanges", "ValidateChanges", "Save", "RefreshData", "EmptyCur", "Print", "Deactivate", "Terminate" }, dialog.Calls);

            // The base class answers true, false, true, true for Initialize, HasChanges,
            // ValidateChanges and Save.
            IDialogModule plain = new DialogModule();
            Assert.True(plain.Initialize());
            Assert.False(plain.HasChanges());
            Assert.True(plain.ValidateChanges());
            Assert.True(plain.Save());
        }

        #endregion Lifecycle

        #region Control

        [Fact]
        public void Dialog_sits_in_shown_form_and_is_disposed_with_it()
        {
            // Leaving the using block disposes the form, and with it its child controls, which the
            // final assertion relies on.
            var dialog = new DialogModule { Dock = DockStyle.Fill };
            using (var form = new Form())
            {
                form.Controls.Add(dialog);
                form.Show();
                Assert.True(dialog.Visible);
                Assert.Same(form, dialog.FindForm());
            }
            Assert.True(dialog.IsDisposed);
        }

        #endregion Control
    }
}
