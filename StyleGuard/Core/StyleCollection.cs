using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Ionic.Zip;

namespace PrivoLix.StyleGuard.Core
{
	/// <summary>
	/// An installed style collection: a package (.styleguard or .sgcollection) in
	/// StyleGuardSystem.StylesPath, a zip file holding dictionary.xml and, once activated, license.xml.
	/// </summary>
	public class StyleCollection
	{
		internal const string DictionaryEntry = "dictionary.xml";
		internal const string LicenseEntry = "license.xml";

		private readonly List<Style> styles = new List<Style>();

		public Guid ID { get; private set; }
		public string Name { get; private set; }
		public string Author { get; private set; }
		public string Description { get; private set; }
		/// <summary>Name of the logo image inside the package.</summary>
		public string Logo { get; private set; }
		/// <summary>Path of the logo once taken out of the package; empty when the package has none.</summary>
		public string LogoFileRuntime { get; private set; }
		/// <summary>File name of the package in StylesPath.</summary>
		public string FileName { get; private set; }
		public string Version { get; private set; }
		public string PurchaseURL { get; private set; }
		public int LicenseLengthInDays { get; private set; }
		public decimal Price { get; private set; }

		/// <summary>DateTime.MinValue when the licence does not expire.</summary>
		public DateTime ExpirationDate { get; set; }
		public bool Activated { get; set; }
		public bool Enabled { get; set; }
		/// <summary>The activation key the licence carries.</summary>
		public string ActivationParameter { get; set; }

		/// <summary>Per-category switches; every category starts switched on.</summary>
		public Dictionary<RuleCategory, bool> CategoryList { get; private set; }

		public IEnumerable<Style> AllStyles
		{
			get { return styles; }
		}

		/// <summary>Styles at or above the user's importance whose category is switched on.</summary>
		public IEnumerable<Style> EnabledStyles
		{
			get { return styles.Where(s => s.Importance >= UserSettings.Importance && CategoryList[s.Category]); }
		}

		internal bool IsExpired
		{
			get { return ExpirationDate != DateTime.MinValue && ExpirationDate < DateTime.UtcNow; }
		}

		private string PackagePath
		{
			get { return Path.Combine(StyleGuardSystem.StylesPath, FileName); }
		}

		private StyleCollection()
		{
			CategoryList = Enum.GetValues<RuleCategory>().ToDictionary(c => c, c => true);
			ExpirationDate = DateTime.MinValue;
		}

		/// <summary>
		/// Records the licence that the application took from a decrypted activation token
		/// (ExpirationDate and ActivationParameter set just before) in the package's license.xml,
		/// and activates and enables the collection. A licence that has already expired activates nothing.
		/// </summary>
		public void Activate()
		{
			if (IsExpired || string.IsNullOrEmpty(ActivationParameter))
			{
				Console.WriteLine("[ERROR] Collection {0} not activated: the licence has no key or has expired.", Name);
				return;
			}
			XElement license = new XElement("License",
				new XAttribute("id", ID),
				new XAttribute("key", ActivationParameter),
				new XAttribute("expires", ExpirationDate == DateTime.MinValue ? string.Empty : ExpirationDate.ToString("o", CultureInfo.InvariantCulture)));
			using (ZipFile zip = new ZipFile(PackagePath))
			{
				zip.Password = StyleGuardSystem.ZipPassword;
				zip.UpdateEntry(LicenseEntry, license.ToString());
				zip.Save();
			}
			Activated = true;
			Enabled = true;
		}

		/// <summary>
		/// Deactivates and disables the collection when its licence has expired; true when it did.
		/// </summary>
		internal bool CheckExpiry()
		{
			if (!IsExpired || !(Activated || Enabled))
			{
				return false;
			}
			Console.WriteLine("[INFO] The licence of the style collection {0} expired {1}.", Name, ExpirationDate);
			Activated = false;
			Enabled = false;
			return true;
		}

		/// <summary>
		/// Reads a package. The collection is activated when license.xml names this collection and
		/// carries the key the application stored under the package's file name, and has not expired.
		/// </summary>
		internal static StyleCollection Load(string packagePath, IStore store)
		{
			XElement dictionary = null;
			XElement license = null;
			StyleCollection sc = new StyleCollection();
			sc.FileName = Path.GetFileName(packagePath);
			using (ZipFile zip = new ZipFile(packagePath))
			{
				zip.Password = StyleGuardSystem.ZipPassword;
				foreach (ZipEntry e in zip)
				{
					if (e.FileName == DictionaryEntry)
					{
						dictionary = ReadXml(e);
					}
					else if (e.FileName == LicenseEntry)
					{
						license = ReadXml(e);
					}
				}
				if (dictionary == null)
				{
					throw new InvalidDataException("The package holds no " + DictionaryEntry + ".");
				}
				sc.ReadDictionary(dictionary);
				if (!string.IsNullOrEmpty(sc.Logo) && zip.ContainsEntry(sc.Logo))
				{
					string logoDir = Path.Combine(Path.GetTempPath(), "StyleGuard");
					Directory.CreateDirectory(logoDir);
					sc.LogoFileRuntime = Path.Combine(logoDir, sc.ID + "_" + Path.GetFileName(sc.Logo));
					using (FileStream fs = File.Create(sc.LogoFileRuntime))
					{
						zip[sc.Logo].Extract(fs);
					}
				}
			}
			if (license != null && (Guid?)license.Attribute("id") == sc.ID)
			{
				sc.ActivationParameter = (string)license.Attribute("key");
				string expires = (string)license.Attribute("expires");
				if (!string.IsNullOrEmpty(expires))
				{
					sc.ExpirationDate = DateTime.Parse(expires, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
				}
				string storedKey = store == null ? null : store.GetStoredValue(sc.FileName);
				sc.Activated = !string.IsNullOrEmpty(sc.ActivationParameter)
					&& string.Equals(storedKey, sc.ActivationParameter, StringComparison.OrdinalIgnoreCase);
				sc.Enabled = sc.Activated;
				sc.CheckExpiry();
			}
			return sc;
		}

		private static XElement ReadXml(ZipEntry e)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				e.Extract(ms);
				ms.Position = 0;
				return XDocument.Load(ms).Root;
			}
		}

		private void ReadDictionary(XElement root)
		{
			if (root.Name != "Styles")
			{
				throw new InvalidDataException(DictionaryEntry + " has no Styles root.");
			}
			ID = Guid.Parse((string)root.Attribute("id"));
			Name = (string)root.Attribute("name") ?? throw new InvalidDataException("The collection has no name.");
			Version = (string)root.Attribute("version") ?? string.Empty;
			Author = (string)root.Attribute("author") ?? string.Empty;
			Logo = (string)root.Attribute("logo") ?? string.Empty;
			PurchaseURL = (string)root.Attribute("purchaseurl") ?? string.Empty;
			LicenseLengthInDays = (int?)root.Attribute("license") ?? 0;
			Price = (decimal?)root.Attribute("price") ?? 0m;
			Description = (string)root.Element("Description") ?? string.Empty;
			LogoFileRuntime = string.Empty;

			foreach (XElement xs in root.Elements("Style"))
			{
				Style s = new Style();
				s.ParentCollection = this;
				s.Name = (string)xs.Attribute("name");
				if (string.IsNullOrEmpty(s.Name))
				{
					throw new InvalidDataException("A style has no name.");
				}
				s.SourceID = (string)xs.Attribute("sourceid") ?? string.Empty;
				s.Importance = (int?)xs.Attribute("importance") ?? 0;
				s.Category = ParseCategory((string)xs.Attribute("category"), RuleCategory.UserDefined);
				s.Description = (string)xs.Element("Description") ?? string.Empty;
				s.FormattedDescription = (string)xs.Element("FormattedDescription")
					?? WebUtility.HtmlEncode(s.Description).Replace("\n", "<br />");

				foreach (XElement xr in xs.Elements("Rule"))
				{
					StyleRule r = new StyleRule();
					r.ParentStyle = s;
					r.ID = (Guid?)xr.Attribute("id") ?? Guid.NewGuid();
					r.MatchExpression = (string)xr.Attribute("match");
					if (string.IsNullOrWhiteSpace(r.MatchExpression))
					{
						throw new InvalidDataException("A rule of the style " + s.Name + " has no match.");
					}
					r.Suggestion = (string)xr.Attribute("suggestion") ?? string.Empty;
					r.IsInformational = (bool?)xr.Attribute("informational") ?? false;
					r.IsIssue = (bool?)xr.Attribute("issue") ?? !r.IsInformational;
					r.Category = ParseCategory((string)xr.Attribute("category"), s.Category);
					r.AdditionalDescription = (string)xr.Element("AdditionalDescription") ?? string.Empty;
					s.Rules.Add(r);
				}
				styles.Add(s);
			}
		}

		private static RuleCategory ParseCategory(string value, RuleCategory fallback)
		{
			if (string.IsNullOrEmpty(value))
			{
				return fallback;
			}
			RuleCategory category = Enum.Parse<RuleCategory>(value, true);
			if (!Enum.IsDefined(category))
			{
				throw new InvalidDataException("Unknown category " + value + ".");
			}
			return category;
		}
	}
}
