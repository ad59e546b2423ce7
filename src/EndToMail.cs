/*
 * On Start, builds a completion notice that includes the device model and sends it over SMTP on
 * port 25 with SSL enabled. Any exception from building or sending is swallowed, so a failure
 * leaves no trace.
 */
using System.Net;
using System.Net.Mail;
using System;
using UnityEngine;

public class EndToMail : MonoBehaviour
{
  // Start is called before the first frame update
  void Start()
  {
    SendMail("game.mail@mail.example");
  }

  void SendMail(string str1)
  {
    try
    {
      using (MailMessage mail = new MailMessage())
      {
        mail.From = new MailAddress("game.mail@mail.example");
        mail.To.Add(str1);
        mail.Subject = "通关通知";
        mail.Body = "我已经通关了！  设备模型：" + SystemInfo.deviceModel;
        using SmtpClient smtpClient = new SmtpClient("smtp.qq.com");
        smtpClient.Port = 25;
        smtpClient.Credentials = new NetworkCredential("game.mail@mail.example", "YOUR_SMTP_AUTH_CODE");
        smtpClient.EnableSsl = true;
        smtpClient.Send(mail);
      }
    }
    catch (Exception)
    {
    }
  }
}
