/*
 * Sends HTML email to one or more semicolon-separated recipients and wraps the message text in a
 * fixed page template. SenderMail validates each address, builds one MailMessage per recipient and
 * sets up SMTP from the FileConfiguration it is given, while MessageEmail turns the
 * semicolon-separated text into paragraphs. Failures are written to the event log and come back as
 * false or an empty body, not as exceptions.
 */
using System;
using System.Diagnostics;
using System.Net.Mail;
using System.Web;
using System.Linq;
using System.Net.Configuration;
using System.Net;
using System.Web.Configuration;

namespace FenteDex.BackupManager.ViewModel
{
	public sealed class TreatmentsEmail
	{
		public TreatmentsEmail()
		{
		}

		/// <summary>
		/// Returns true once every non-empty recipient has been handled. The first address that
		/// fails IsEmail returns false, but messages to earlier recipients have already been sent.
		/// </summary>
		public bool SenderMail(string recipient, string sender, string subject, string sendMessage, int priority, FileConfiguration fileConfiguration)
		{
			try
			{
				var mailDestiny = recipient.Split(';');

				foreach (var mail in mailDestiny)
				{
					if (string.IsNullOrEmpty(mail)) continue;
					if (!mail.IsEmail()) return false;

					var message = new MailMessage(sender, mail)
					{
						Subject = subject,
					};

					// 1 maps to Normal, 2 to Low and 3 to High; any other value keeps the
					// MailMessage default priority.
					switch (priority)
					{
						case 1: message.Priority = MailPriority.Normal; break;
						case 2: message.Priority = MailPriority.Low; break;
						case 3: message.Priority = MailPriority.High; break;
					}

					// MessageEmail returns an empty string if building the body fails, and the
					// mail is then sent with an empty body.
					message.Body = MessageEmail(sendMessage, sender);
					message.IsBodyHtml = true;

					// The mail settings are changed only in memory, to carry the host, user and
					// port into the SmtpClient. If the section group is not a
					// MailSettingsSectionGroup, nothing is sent and the method still returns true.
					if (WebConfigurationManager.OpenWebConfiguration(null).GetSectionGroup("system.net/mailSettings") is MailSettingsSectionGroup mailSettings)
					{
						mailSettings.Smtp.Network.Host = fileConfiguration.HostEmailTs;
						mailSettings.Smtp.Network.UserName = fileConfiguration.EmailTs;
						mailSettings.Smtp.Network.Password = "<SMTP_PASSWORD>";
						mailSettings.Smtp.Network.Port = fileConfiguration.PortEmailTs;

						var smtp = new SmtpClient(mailSettings.Smtp.Network.Host, mailSettings.Smtp.Network.Port)
						{
							EnableSsl = fileConfiguration.SslEmailTs,
							UseDefaultCredentials = fileConfiguration.AutenticEmailTs
						};

						var credencial = new NetworkCredential(mailSettings.Smtp.Network.UserName, mailSettings.Smtp.Network.Password);
						smtp.Credentials = credencial;
						smtp.Send(message);

					}
				}

				return true;
			}
			catch (Exception e)
			{
				Events.EvtLog.WriteEntry("SendMail:" + e, EventLogEntryType.Error);
				return false;
			}
		}

		private string MessageEmail(string sendMessage, string sender)
		{
			try
			{
				// Each non-empty piece between semicolons becomes a <p> paragraph appended after
				// the header markup, e.g. "Backup done;;Size 2 GB" yields two paragraphs.
				var strBoby = sendMessage.Split(';').Where(text => !string.IsNullOrEmpty(text)).Aggregate(" <body>" +
				"  <hr/>" +
				"  <div class='container-fluid'>" +
				"    <div class='page-header'>" +
				"        <div class='row'>" +
				"            <div class='col-md-8'> " +
				"                 <a href='http://www.company.example'><img src='http://www.company.example/images/logo.png' target='_blank' alt=''></a>       " +
				"\t\t\t </div>       " +
				"\t\t    \t<div class='col-md-4 text-right'>       " +
				"\t\t\t\t    <a href='http://www.company.example'>www.company.example</a>       " +
				"\t\t\t\t    <h3>00 0000 0000</h3>       " +
				"\t\t\t    </div>       " +
				"\t\t     </div>       " +
				"\t    </div> " +
				"\t    <div class='content'> ",
				(current, text) => current + ("<p>" + text + "</p> "));

				// The sender address goes into an address block that closes the content division
				// before the footer is appended.
				strBoby = strBoby +
						  "\t\t<address>  " +
						  "  <br/><br/> " +
						  "\t\t\t  <a href='mailto:#'>" + sender + "</a> " +
						  "\t\t</address> " +
						  "\t</div> ";

				return "<!DOCTYPE html> " +
						"<html lang='en'> " +
						"  <head> " +
						"    <meta charset='utf-8'> " +
						"    <meta http-equiv='X-UA-Compatible' content='IE=edge'> " +
						"    <meta name='viewport' content='width=device-width, initial-scale=1'> " +
						"   <title>FenteDex - Software House</title> " +
						"    <!-- Bootstrap --> " +
						"    <link href='http://www.company.example/mail/assets/css/bootstrap.min.css' rel='stylesheet'> " +
						"\t<link href='http://www.company.example/mail/assets/css/style.css' rel='stylesheet'> " +
						"   <!-- HTML5 Shim and Respond.js IE8 support of HTML5 elements and media queries --> " +
						"    <!-- WARNING: Respond.js doesn't work if you view the page via file:// --> " +
						"    <!--[if lt IE 9]> " +
						"      <script src='https://oss.maxcdn.com/libs/html5shiv/3.7.0/html5shiv.js'></script> " +
						"      <script src='https://oss.maxcdn.com/libs/respond.js/1.4.2/respond.min.js'></script> " +
						"    <![endif]--> " +
						"  </head> " +
						strBoby +
						"\t\t\t<div class='footer'>" +
						"           <hr/> " +
						" \t\t\t\t<div class='footer-inner  text-right'> " +
						" \t\t\t\t\t<address> " +
						" \t\t\t\t\t\t<strong>FenteDex - Software House</strong><br/> " +
						" \t\t\t\t\t\tRua Exemplo, 100, Sala 01<br/> " +
						" \t\t\t\t\t\tCentro - Cx.Postal 000 - Cidade Exemplo - UF<br/> " +
						" \t\t\t\t\t\t00.000-000<br/> " +
						" \t\t\t\t\t\t00 0000 0000 " +
						" \t\t\t\t\t</address> " +
						" \t\t\t\t</div> " +
						" \t\t\t</div> " +
						" \t\t</div>" +
						"   </body> " +
						"  </html>";
			}
			catch (Exception e)
			{
				Events.EvtLog.WriteEntry("TreatmentsEmail:MessageEmail:" + e.ToString(), EventLogEntryType.Error);
				return string.Empty;
			}
		}
	}
}
