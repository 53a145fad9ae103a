using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace EvvaVia.Tests
{
    public class LicenseTests
    {
        [Fact]
        public void LicenceButtonShowsProductLicenceAndEdition()
        {
            EvvaVia main = Ui.Main;
            // The old values are put back in the finally block, because every test shares Ui.Main.
            Lisense oldLicense = Ui.Get<Lisense>(main, "lc");
            Product oldProduct = Ui.Get<Product>(main, "pd");
            // Serial and expiry date left unknown: they show empty.
            Set(main, "lc", new Lisense { Plan = "Trial", email_id = "user@example.com", start_date = "2026-01-01", STATUS = "Inactive" });
            Set(main, "pd", new Product { pd_title = "EvvaVia", pd_version = "1.0" });
            try
            {
                ToolStripButton button = Ui.Get<ToolStripButton>(main, "tlsLicense");
                Ui.Post(() => button.PerformClick());
                LicenseDialog dlg = Ui.OpenForm<LicenseDialog>();
                Ui.Do(() =>
                {
                    string[] shown = new[] { "lblTitle", "lblVersion", "lblPlan", "lblEmail", "lblSerial", "lblStartDate", "lblExpireDate", "lblStatus", "lblEdition" }
                        .Select(name => Ui.Get<Label>(dlg, name).Text).ToArray();
                    // The edition label shows the mailClient field of the main window.
                    Assert.Equal(new[] { "EvvaVia", "1.0", "Trial", "user@example.com", "", "2026-01-01", "", "Inactive", Ui.Get<string>(main, "mailClient") }, shown);
                    Ui.Get<Button>(dlg, "btnClose").PerformClick();
                });
                // The dialog must be closed before the old license and product are restored.
                Ui.WaitFor(() => !dlg.Visible);
            }
            finally
            {
                Set(main, "lc", oldLicense);
                Set(main, "pd", oldProduct);
            }
        }

        [Fact]
        public void ActivationIsRefusedAndNothingIsStored()
        {
            EvvaVia main = Ui.Main;
            Lisense license = Ui.Get<Lisense>(main, "lc");
            // A snapshot of every public field, compared after the refusal.
            string before = Facts(license);
            string edition = Ui.Get<string>(main, "mailClient");
            // Null when the subkey does not exist, so "absent before and after" also compares
            // equal.
            string registry = Registered(Ui.Get<string>(main, "REGISTRY_SUBKEY"));
            ToolStripMenuItem item = Ui.Get<ToolStripMenuItem>(main, "checkForUpdatesToolStripMenuItem");
            Ui.Post(() => item.PerformClick());
            ActivateSoftware dlg = Ui.OpenForm<ActivateSoftware>();
            Assert.Same(license, dlg.lc);
            Assert.Equal(license.Plan ?? "", Ui.Call(() => Ui.Get<Label>(dlg, "lblPlan").Text));

            Button activate = Ui.Get<Button>(dlg, "btnActivate");
            TextBox email = Ui.Get<TextBox>(dlg, "txtEmail");
            TextBox serial = Ui.Get<TextBox>(dlg, "txtSerial");
            // Both fields empty, then the serial key still empty: asked for both.
            foreach (string address in new[] { "", "user@example.com" })
            {
                Ui.Do(() => email.Text = address);
                Ui.Post(() => activate.PerformClick());
                Assert.Contains("enter the e-mail address and the serial key", Ui.AnswerMessageBox());
            }
            Ui.Do(() => serial.Text = "ABCD-1234-EFGH-5678");
            Ui.Post(() => activate.PerformClick());
            Assert.Contains("refused", Ui.AnswerMessageBox());

            Ui.Do(() => Ui.Get<Button>(dlg, "btnClose").PerformClick());
            Ui.WaitFor(() => !dlg.Visible);
            // A refused activation neither replaces the license object nor changes its fields, the
            // edition or the registry.
            Assert.Same(license, Ui.Get<Lisense>(main, "lc"));
            Assert.Equal(before, Facts(license));
            Assert.Equal(edition, Ui.Get<string>(main, "mailClient"));
            Assert.Equal(registry, Registered(Ui.Get<string>(main, "REGISTRY_SUBKEY")));
        }

        [Fact]
        public void RichTextBecomesItsPlainText()
        {
            MethodInfo method = typeof(EvvaVia).GetMethod("GetStringFromBase64", BindingFlags.NonPublic | BindingFlags.Static);
            // The method strips only text that holds its hidden marker (s29824 here): put it in the skipped info group.
            string rtf = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}{\info{\title s29824}}{\*\generator Writer;}\f0\fs20 Caf\'e9 \{ok\} a\\b\par"
                + "\r\n" + @"Line\tab two \u8364?\line end}";
            Assert.Equal("Caf\u00e9 {ok} a\\b" + Environment.NewLine + "Line\ttwo \u20ac" + Environment.NewLine + "end", method.Invoke(null, new object[] { rtf }));
            // Text that is not RTF comes back unchanged.
            Assert.Equal("plain text", method.Invoke(null, new object[] { "plain text" }));
        }

        private static void Set(object owner, string name, object value)
        {
            // Throws if the form has no private instance field of that name.
            owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(owner, value);
        }

        private static string Facts(Lisense license)
        {
            return string.Join("|", typeof(Lisense).GetFields().Select(f => f.GetValue(license)));
        }

        private static string Registered(string subKey)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(subKey))
            {
                return key == null ? null : string.Join("|", key.GetValueNames().Select(n => n + "=" + key.GetValue(n)));
            }
        }
    }
}
