using Ixdalin.Ace.Dialog.Framework.Common;
using Ixdalin.Ace.Dialog.Framework.Controls;
using Ixdalin.Ace.Dialog.Framework.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Ixdalin.Ace.Dialog.Framework.Example
{
    /// <summary>
    /// Stands in for the dialog manager, the program that loads dialogs and hands each one its host.
    /// Clients come from the command-line arguments of the form id=name.
    /// </summary>
    public class ExampleHost : IDmlHostDialog
    {
        private readonly string[] arguments;

        public ExampleHost(string[] arguments)
        {
            this.arguments = arguments;
        }

        public void EnableButton(int button, bool enable)
        {
            Console.WriteLine("EnableButton {0} {1}", button, enable);
        }

        public Dictionary<string, string> GetClients()
        {
            return arguments
                .Select(argument => argument.Split(new[] { '=' }, 2))
                .Where(pair => 2 == pair.Length)
                .ToDictionary(pair => pair[0], pair => pair[1]);
        }

        /// <summary>
        /// There is no identity server here.
        /// </summary>
        public string GetIdentityServerToken()
        {
            return string.Empty;
        }

        /// <summary>
        /// There is no dialog manager BFF here.
        /// </summary>
        public string GetDlgMgrBFFUrl()
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// A dialog as a module writes it: navigation and Save, clients from the host.
    /// </summary>
    public class SampleDialog : DialogModule
    {
        public override DialogButtons GetSupportedButtons()
        {
            return Buttons.Navigate | DialogButtons.Save;
        }

        public override bool Initialize()
        {
            foreach (KeyValuePair<string, string> client in HostDialog.GetClients())
            {
                Console.WriteLine("client {0} {1}", client.Key, client.Value);
            }
            HostDialog.EnableButton((int)DialogButtons.Save, false);
            return true;
        }
    }

    public static class Program
    {
        /// <summary>
        /// Does the dialog manager's part: creates the dialog, hands it its host, shows it in a
        /// form and makes each lifecycle call once.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            var dialog = new SampleDialog { Dock = DockStyle.Fill };
            Console.WriteLine("culture {0} {1}", Thread.CurrentThread.CurrentCulture.Name, Thread.CurrentThread.CurrentUICulture.Name);
            dialog.SetHostDialog(new ExampleHost(args));
            IDialogModule module = dialog;
            Console.WriteLine("buttons {0}", module.GetSupportedButtons());

            using (var form = new Form())
            {
                form.Controls.Add(dialog);
                form.Shown += (sender, e) =>
                {
                    Console.WriteLine("Initialize {0}", module.Initialize());
                    module.Activate();
                    Console.WriteLine("HasChanges {0}", module.HasChanges());
                    Console.WriteLine("ValidateChanges {0}", module.ValidateChanges());
                    Console.WriteLine("Save {0}", module.Save());
                    module.RefreshData();
                    module.EmptyCur();
                    module.Print();
                    module.Deactivate();
                    module.Terminate();
                    form.Close();
                };
                Application.Run(form);
            }
        }
    }
}
