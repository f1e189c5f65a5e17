// Small working replacement for the StyleGuard server, which can't be had, on this machine only (loopback):
// GET <url>/styles.xml lists the collection packages (.styleguard, .sgcollection) of one folder as read at each request,
// GET <url>/<file name> sends one of them. <url>/activate stands in for the licence server's activation page: it always
// refuses, and answers with the results page the app waits for, holding no activation token, whatever it is asked.
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace StyleGuardServer
{
	public sealed class CollectionServer : IDisposable
	{
		private const string RefusalPage = "<html><head><title>StyleGuard Activation Results</title></head><body>"
			+ "<p>Activation refused: this server issues no activation tokens.</p>"
			+ "<input type='hidden' id='ResultActivationToken' value='' /></body></html>";

		private readonly HttpListener listener = new HttpListener();
		private readonly string folder;
		private readonly string basePath;
		private volatile bool closed;

		public CollectionServer(string folder, string url)
		{
			Uri uri = new Uri(url.TrimEnd('/') + "/");
			if (!uri.IsLoopback)
			{
				throw new ArgumentException("The server listens on this machine only, not at " + url);
			}
			this.folder = Path.GetFullPath(folder);
			basePath = uri.AbsolutePath;
			listener.Prefixes.Add(uri.AbsoluteUri);
		}

		/// <summary>Starts listening and answers the requests one by one on a background thread.</summary>
		public void Start()
		{
			listener.Start();
			new Thread(() =>
			{
				while (listener.IsListening)
				{
					HttpListenerContext context;
					try
					{
						context = listener.GetContext();
					}
					catch (Exception) when (closed || !listener.IsListening)
					{
						return;
					}
					try
					{
						Answer(context);
					}
					catch (Exception ex)
					{
						// A request the listener has already answered itself, such as a POST without a length.
						Console.WriteLine("{0} {1}: {2}", context.Request.HttpMethod, context.Request.RawUrl, ex.Message);
						context.Response.Abort();
					}
				}
			}) { IsBackground = true }.Start();
		}

		public void Dispose()
		{
			// Set first: the listener may still say it is listening when its waiting call fails on closing.
			closed = true;
			listener.Close();
		}

		private void Answer(HttpListenerContext context)
		{
			HttpListenerResponse response = context.Response;
			string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
			string name = path.StartsWith(basePath, StringComparison.Ordinal) ? path.Substring(basePath.Length) : null;
			try
			{
				if (context.Request.HttpMethod != "GET")
				{
					response.StatusCode = 405;
				}
				else if (name == "styles.xml")
				{
					Send(response, "text/xml", Encoding.UTF8.GetBytes(CollectionList().ToString()));
				}
				else if (name == "activate")
				{
					Send(response, "text/html", Encoding.UTF8.GetBytes(RefusalPage));
				}
				else
				{
					string package = Packages().FirstOrDefault(p => Path.GetFileName(p) == name);
					if (package == null)
					{
						response.StatusCode = 404;
					}
					else
					{
						Send(response, "application/octet-stream", File.ReadAllBytes(package));
					}
				}
			}
			catch (Exception ex)
			{
				response.StatusCode = 500;
				Console.WriteLine("{0} {1}: {2}", context.Request.HttpMethod, context.Request.RawUrl, ex.Message);
			}
			Console.WriteLine("{0} {1} {2}", context.Request.HttpMethod, context.Request.RawUrl, response.StatusCode);
			response.Close();
		}

		private static void Send(HttpListenerResponse response, string contentType, byte[] body)
		{
			response.ContentType = contentType;
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
		}

		private string[] Packages()
		{
			return Directory.GetFiles(folder).Where(p => p.EndsWith(".styleguard", StringComparison.OrdinalIgnoreCase)
				|| p.EndsWith(".sgcollection", StringComparison.OrdinalIgnoreCase)).OrderBy(p => p, StringComparer.Ordinal).ToArray();
		}

		/// <summary>One Collection element for each package, from its dictionary.xml; the file's date is the upload date.</summary>
		private XElement CollectionList()
		{
			return new XElement("AvailableCollections", Packages().Select(package =>
			{
				XElement styles;
				using (ZipArchive zip = ZipFile.OpenRead(package))
				using (Stream dictionary = zip.GetEntry("dictionary.xml")?.Open() ?? throw new InvalidDataException(Path.GetFileName(package) + " has no dictionary.xml."))
				{
					styles = XDocument.Load(dictionary).Root;
				}
				return new XElement("Collection",
					new XAttribute("name", (string)styles.Attribute("name") ?? string.Empty),
					new XAttribute("author", (string)styles.Attribute("author") ?? string.Empty),
					new XAttribute("license", (string)styles.Attribute("license") ?? string.Empty),
					new XAttribute("price", (string)styles.Attribute("price") ?? string.Empty),
					new XAttribute("desc", (string)styles.Element("Description") ?? string.Empty),
					new XAttribute("logo", (string)styles.Attribute("logo") ?? string.Empty),
					new XAttribute("filename", Path.GetFileName(package)),
					new XAttribute("version", (string)styles.Attribute("version") ?? string.Empty),
					new XAttribute("id", (string)styles.Attribute("id") ?? string.Empty),
					new XAttribute("uploaddate", File.GetLastWriteTimeUtc(package).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)));
			}));
		}
	}
}
