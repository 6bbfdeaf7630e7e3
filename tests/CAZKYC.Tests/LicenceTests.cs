/*
 * These tests run Program.Main and lic on the test thread, while a WinForms timer plays scripted
 * answers to the windows they open. The licence stub refuses every request, so no licence becomes
 * valid. The answered steps and the captured message texts live in instance fields, so each test
 * starts from zero.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace OBREREX.Tests
{
    public class LicenceTests
    {
        private List<string> messages = new List<string>();
        private int steps;

        // Runs the program's code while a timer answers its windows: a message box is read and closed; the Update
        // Licence dialog, when it stands alone, gets the next step outside the tick (the last step again once all are done)
        private void Answer(Action run, params Action<Form>[] script)
        {
            bool busy = false;
            // A WinForms timer ticks only while this thread pumps messages, so the script runs
            // inside the modal dialogs and message boxes that run() opens.
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                List<Form> forms = Application.OpenForms.Cast<Form>().ToList();
                // Any open form that is not frmUpdateLic counts as a message box. Its text is read
                // by reflection, which relies on the box being a Form with a private msgbox_text
                // field.
                Form box = forms.FirstOrDefault(f => !(f is frmUpdateLic));
                if (box != null)
                {
                    messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
                else if (forms.Count > 0 && !busy)
                {
                    busy = true;
                    // steps counts every dialog answered, even past the script's end. With a
                    // one-step script and two dialogs, both get that step and steps ends at 2.
                    Action<Form> step = script[Math.Min(steps++, script.Length - 1)];
                    // BeginInvoke runs the step after Tick returns, so a message box that the
                    // click opens does not hold up the timer. busy keeps later ticks from starting
                    // another step until this one returns.
                    forms[0].BeginInvoke((Action)(() => { step(forms[0]); busy = false; }));
                }
            };
            timer.Start();
            run();
            timer.Dispose();
        }

        private static Action<Form> Update(string ip, string licno)
        {
            return form =>
            {
                // Controls[name] finds a direct child by its Name and gives null when there is
                // none, which makes the assignment throw.
                form.Controls["txtip"].Text = ip;
                form.Controls["txtlicno"].Text = licno;
                ((Button)form.Controls["button1"]).PerformClick();
            };
        }

        [Fact]
        public void StartWithoutLicenceOpensTheDialogAndServesNothing()
        {
            // Main opens the dialog once from lic and once from getlic, and both are closed. The
            // licence stays invalid, so Main returns before Serve and nothing listens on the port.
            Answer(Program.Main, form => form.Close());

            Assert.Equal(2, steps);
            Assert.Throws<WebException>(() => Backend.Get("?PAN=ABCPK1234F"));
        }

        [Fact]
        public void UpdateLicenceChecksTheInputAndSavesNothingThatTheServerRefuses()
        {
            string settings = File.ReadAllText(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath);
            string requests = Path.Combine(Backend.Stubs, "LicenceServer.log");
            long before = new FileInfo(requests).Length;
            lic licence = null;

            // The bad IP and the five-character licence number each give a message box. The third
            // attempt reaches the stub, which refuses it without any further box being read, and
            // the fourth step closes the dialog.
            Answer(() => licence = new lic(), Update("not an ip", "OLK123456"), Update("127.0.0.1", "OLK12"), Update("127.0.0.1", "OLK123456"), form => form.Close());

            Assert.Equal(new[] { "Ip Address is not valid", "Invalid Licence no " }, messages);
            Assert.Equal(4, steps);
            Assert.False(licence.IsValid);
            Assert.Equal(settings, File.ReadAllText(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath));
            // The stub logs each request, so this checks that exactly one request was sent,
            // carrying 123456, the licence number's digits.
            Assert.EndsWith("refused 4.05$$$GetPasswordAndValidDate$CAZCLOUDKYC$123456\n", File.ReadAllText(requests).Substring((int)before));
        }
    }
}
