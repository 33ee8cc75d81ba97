// Stand-in for alvafen.php, the Alvafen proxy script that the user puts on a PHP hosting: the
// script itself can't be had. It listens on the address given to it (loopback), takes the page's
// address from the query (?url=...), fetches that page with the request's method, body, User-Agent
// and Cookie, and answers with the page's status, Content-Type, Set-Cookie headers and body.
//   mono alvafen.exe http://127.0.0.1:8090/alvafen.php
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace Alvafen
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			string Prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8090/alvafen.php";
			Start(Prefix);
			Console.WriteLine("Alvafen proxy stand-in at " + Prefix);
			Thread.Sleep(Timeout.Infinite);
		}

		// Serves the proxy at Prefix (an address ending in the script's name) until the listener is
		// stopped.
		public static HttpListener Start(string Prefix)
		{
			HttpListener Listener = new HttpListener();
			Listener.Prefixes.Add(Prefix.TrimEnd('/') + "/");
			Listener.Start();
			new Thread(() =>
			{
				while(Listener.IsListening)
				{
					try
					{
						HttpListenerContext Context = Listener.GetContext();
						ThreadPool.QueueUserWorkItem(c => Answer((HttpListenerContext)c), Context);
					}
					catch(Exception)
					{
					}
				}
			}) { IsBackground = true }.Start();
			return Listener;
		}

		private static void Answer(HttpListenerContext Context)
		{
			HttpListenerResponse Answer = Context.Response;
			try
			{
				HttpListenerRequest Asked = Context.Request;
				HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(Asked.QueryString["url"]);
				Request.Method = Asked.HttpMethod;
				Request.UserAgent = Asked.UserAgent;
				if(Asked.Headers["Cookie"] != null)
				{
					Request.Headers.Add("Cookie", Asked.Headers["Cookie"]);
				}
				if(Asked.HasEntityBody)
				{
					Request.ContentType = Asked.ContentType;
					using(Stream Body = Request.GetRequestStream())
					{
						Asked.InputStream.CopyTo(Body);
					}
				}
				HttpWebResponse Response;
				try
				{
					Response = (HttpWebResponse)Request.GetResponse();
				}
				catch(WebException ex)
				{
					if(ex.Response == null)
					{
						throw;
					}
					Response = (HttpWebResponse)ex.Response;
				}
				using(Response)
				{
					Answer.StatusCode = (int)Response.StatusCode;
					Answer.ContentType = Response.ContentType;
					string[] SetCookies = Response.Headers.GetValues("Set-Cookie");
					if(SetCookies != null)
					{
						foreach(string SetCookie in SetCookies)
						{
							Answer.Headers.Add("Set-Cookie", SetCookie);
						}
					}
					Response.GetResponseStream().CopyTo(Answer.OutputStream);
				}
			}
			catch(Exception ex)
			{
				Answer.StatusCode = 502;
				byte[] Message = System.Text.Encoding.UTF8.GetBytes(ex.Message);
				Answer.OutputStream.Write(Message, 0, Message.Length);
			}
			Answer.Close();
		}
	}
}
