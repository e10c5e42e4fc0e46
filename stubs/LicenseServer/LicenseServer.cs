// A stand-in for the licence server, which can't be had here. It serves the registration web
// service of src/DuplicateRemover/RegistrationService/Reference.cs on this machine, at the URL
// that src/DuplicateRemover/app.config sets: it reads each SOAP 1.1 RegisterUser request
// (namespace http://tempuri.org/) and, being a licence server's stand-in, always refuses, answering
// every call with RegisterUserResult 3 (Result.Error). No registration code is ever sent.
using System;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace LicenseServer
{
	public static class RegistrationServiceStub
	{
		public const string DefaultPrefix = "http://127.0.0.1:8731/registrationwebservice/";
		private const string ServiceNamespace = "http://tempuri.org/";
		private const int Refused = 3;

		public static void Main(string[] args)
		{
			string prefix = args.Length > 0 ? args[0] : DefaultPrefix;
			Start(prefix);
			Console.WriteLine("Licence-server stand-in listening on " + prefix + " (it refuses every registration)");
			Thread.Sleep(Timeout.Infinite);
		}

		public static HttpListener Start(string prefix)
		{
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			Thread thread = new Thread(delegate() { Serve(listener); });
			thread.IsBackground = true;
			thread.Start();
			return listener;
		}

		private static void Serve(HttpListener listener)
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return; // the listener was stopped
				}
				Answer(context);
			}
		}

		private static void Answer(HttpListenerContext context)
		{
			XmlDocument request = new XmlDocument();
			XmlNodeList registerUser;
			try
			{
				request.Load(context.Request.InputStream);
				registerUser = request.GetElementsByTagName("RegisterUser", ServiceNamespace);
			}
			catch (XmlException)
			{
				registerUser = null;
			}

			string body;
			if (registerUser != null && registerUser.Count == 1)
			{
				XmlElement email = ((XmlElement)registerUser[0])["email", ServiceNamespace];
				Console.WriteLine("RegisterUser for " + (email == null ? "" : email.InnerText) + ": refused");
				body = "<RegisterUserResponse xmlns=\"" + ServiceNamespace + "\"><RegisterUserResult>" + Refused + "</RegisterUserResult></RegisterUserResponse>";
			}
			else
			{
				context.Response.StatusCode = 500;
				body = "<soap:Fault><faultcode>soap:Client</faultcode><faultstring>Not a RegisterUser request</faultstring></soap:Fault>";
			}

			byte[] response = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" + body + "</soap:Body></soap:Envelope>");
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.ContentLength64 = response.Length;
			context.Response.OutputStream.Write(response, 0, response.Length);
			context.Response.Close();
		}
	}
}
