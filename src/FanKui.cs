/*
 * Emails the player's feedback text when the button is pressed. Blank or whitespace-only input is
 * rejected. Each outcome, whether sent, failed or rejected, shows the warn panel with a status
 * text, and CloseWarn hides it one second later.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Net;
using System.Net.Mail;
using System;
using UnityEngine.Events;

public class FanKui : MonoBehaviour
{
  public InputField i;
  public GameObject warn;
  public Text warnText;

  public Button btn;
  // Use this for initialization
  void Start()
  {
    warn.SetActive(false);
    btn.onClick.AddListener(delegate ()
    {
      if (i.text.Trim() != "")
      {
        // Send blocks the click handler until the server answers or fails. Any exception,
        // including one from building the message, takes the failure branch.
        try
        {
          using (MailMessage mail = new MailMessage())
          {
            mail.From = new MailAddress("game.mail@mail.example");
            mail.To.Add("game.mail@mail.example");
            mail.Subject = "意见反馈";
            mail.Body = i.text;
            using SmtpClient smtpClient = new SmtpClient("smtp.qq.com");
            smtpClient.Port = 25;
            smtpClient.Credentials = new NetworkCredential("game.mail@mail.example", "YOUR_SMTP_AUTH_CODE");
            smtpClient.EnableSsl = true;
            smtpClient.Send(mail);
            warn.SetActive(true);
            warnText.text = "反馈成功!";
            Invoke("CloseWarn", 1);
          }
        }
        catch (Exception)
        {
          warn.SetActive(true);
          warnText.text = "反馈失败!";
          Invoke("CloseWarn", 1);
        }
      }
      else
      {
        warn.SetActive(true);
        warnText.text = "内容不合法!";
        Invoke("CloseWarn", 1);
      }
    });
  }
  void CloseWarn()
  {
    warn.SetActive(false);
  }

}
