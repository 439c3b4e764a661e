/*
 * Makes sure a licence key exists and is valid before the application runs. A missing key is asked
 * for once and saved both to the configuration and to user settings. An activation notice is sent,
 * and then LicenceReader checks the key. An invalid key is cleared from settings and the process
 * exits, so callers receive only a tested licence.
 */
using VALRELIO.Licence;
using VALRELIO.Properties;
using System;
using System.Linq;
using System.Windows;
using System.Net;
using System.Net.Mail;

namespace VALRELIO.Gui
{
	public static class LicenceTester
	{
		public static LicenceInformation TestLicence(MainWindow mainWindow)
		{
			if(string.IsNullOrEmpty(MainWindow.Configuration.LicenceKey))
			{
				string[] result = new InputDialog(null, "Bitte geben Sie einen gültigen Lizenzschlüssel ein", null).ShowDialogAndReturnValue();
				if(result == null)
                {
					// Cancelling the prompt ends the application, since there is no key to go on
					// with.
					Environment.Exit(0);
                }
				string cachedAndAppliedLicenceKey = result.First();
				MainWindow.Configuration.LicenceKey = cachedAndAppliedLicenceKey;
				Settings.Default["LicenceKey"] = MainWindow.Configuration.LicenceKey;
				Settings.Default.Save();
				// This runs before the check below; if the key is invalid, the test inside the
				// mail method throws and that is swallowed, so no notice is sent.
				SendActivationMail(cachedAndAppliedLicenceKey);
				new MessageWindow(mainWindow, "Vielen Dank. Die Anwendung wird nun erstmalig initialisiert und gestartet, sobald Sie diese Nachricht bestätigen.", MessageBoxButton.OK).ShowDialog();
			}
			LicenceInformation result2 = null;
			try
			{
				result2 = LicenceReader.TestLicence(MainWindow.Configuration.LicenceKey);
			}
			catch (InvalidLicenceException)
			{
				new MessageWindow(mainWindow, "Der eingegebene Lizenzschlüssel ist nicht gültig", MessageBoxButton.OK).ShowDialog();
				// Clearing the stored key makes the next start prompt for a key again.
				Settings.Default["LicenceKey"] = "";
				Settings.Default.Save();
				Environment.Exit(0);
			}
			return result2;
		}

		private static void SendActivationMail(string licenceKey)
		{
			try
			{
				// Builds text such as NAME:addr1/addr2/, where each local address is followed by a
				// slash.
				string ipAdress = Environment.GetEnvironmentVariable("COMPUTERNAME") + ":";
				IPAddress[] localIPs = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
				for (int i = 0; i < localIPs.Length; i++)
				{
					ipAdress += localIPs[i].ToString() + "/";
				}
				LicenceInformation licenceInformation = LicenceReader.TestLicence(licenceKey);
				string subject = "Lizenz aktiviert für " + licenceInformation.LicenceOwner + "(" + licenceInformation.Version + ")";
				string content = "Der Lizenzschlüssel " + licenceKey + " wurde eingegeben (" + ipAdress + ").";
				using (MailMessage mailMessage = new MailMessage("activation@vendor.example", "activation@vendor.example"))
				{
					SmtpClient smtpClient = new SmtpClient();
					smtpClient.Port = 25;
					smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
					smtpClient.UseDefaultCredentials = false;
					smtpClient.Host = "mail.vendor.example";
					mailMessage.Subject = subject;
					mailMessage.Body = content;
					smtpClient.Send(mailMessage);
				}
			}
			catch (Exception) { }
		}
	}
}
