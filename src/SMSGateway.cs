using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;

namespace ExcelSMS2015
{
    /// <summary>
    /// The SMS gateway's four calls, posted as forms to GatewayUrl + the call's name. The answers are
    /// plain text; a refusal comes as an HTTP error whose body is the reason shown to the user.
    /// </summary>
    public static class SMSGateway
    {
        /// <summary>Logs in and gives the profile id that the other calls take.</summary>
        public static string Login(string user, string password)
        {
            return Call("login", new NameValueCollection { { "user", user }, { "password", password } });
        }

        /// <summary>Credits left on the logged-in profile.</summary>
        public static string Balance()
        {
            return Call("balance", Profile());
        }

        public static void ChangePassword(string oldPassword, string newPassword)
        {
            NameValueCollection values = Profile();
            values.Add("old", oldPassword);
            values.Add("new", newPassword);
            Call("password", values);
        }

        /// <summary>Sends one message to the comma separated numbers; gives messages sent and credits left.</summary>
        public static string[] Send(string numbers, string message)
        {
            NameValueCollection values = Profile();
            values.Add("numbers", numbers);
            values.Add("message", message);
            return Call("send", values).Split(' ');
        }

        private static NameValueCollection Profile()
        {
            return new NameValueCollection { { "profile", Properties.Settings.Default.SMSProfileID } };
        }

        private static string Call(string name, NameValueCollection values)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    return Encoding.UTF8.GetString(client.UploadValues(Properties.Settings.Default.GatewayUrl + name, values));
                }
            }
            catch (WebException ex) when (ex.Response != null)
            {
                // The gateway's reason is the body of its error answer.
                using (StreamReader reader = new StreamReader(ex.Response.GetResponseStream()))
                {
                    throw new Exception(reader.ReadToEnd());
                }
            }
        }
    }
}
