// Stand-in for the SMS gateway: one account kept in memory, served on localhost.
// Usage: SmsGateway.exe PORT USER PASSWORD CREDITS
// Each call is a form post to /login, /balance, /password or /send; answers are plain text, a refusal is
// an HTTP error whose body is the reason. Each accepted message is "delivered" as number<TAB>message on stdout.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

class SmsGateway
{
    static string user, password, profile;
    static int credits;

    static void Main(string[] args)
    {
        user = args[1];
        // The same account keeps its profile id across restarts, as the real gateway's does.
        profile = Convert.ToBase64String(Encoding.UTF8.GetBytes(user));
        password = args[2];
        credits = int.Parse(args[3]);
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://localhost:" + args[0] + "/");
        listener.Start();
        Console.Error.WriteLine("SMS gateway stand-in on http://localhost:" + args[0] + "/");
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            int status = 200;
            string answer;
            try
            {
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                answer = Answer(context.Request.Url.Segments.Last(), HttpUtility.ParseQueryString(body));
            }
            catch (Exception ex)
            {
                status = 403;
                answer = ex.Message;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    static string Answer(string call, NameValueCollection form)
    {
        if (call == "login")
        {
            if (form["user"] != user || form["password"] != password)
                throw new Exception("Wrong user name or password.");
            return profile;
        }
        if (form["profile"] != profile)
            throw new Exception("Unknown profile. Please log in again.");
        if (call == "balance")
            return credits.ToString();
        if (call == "password")
        {
            if (form["old"] != password)
                throw new Exception("The old password is wrong.");
            password = form["new"];
            return "OK";
        }
        if (call == "send")
        {
            string[] numbers = form["numbers"].Split(',').Select(n => n.Trim()).Where(n => n != "").ToArray();
            if (numbers.Length > credits)
                throw new Exception("Not enough credits: " + numbers.Length + " needed, " + credits + " left.");
            credits -= numbers.Length;
            foreach (string number in numbers)
                Console.WriteLine(number + "\t" + form["message"]);
            return numbers.Length + " " + credits;
        }
        throw new Exception("Unknown call " + call + ".");
    }
}
