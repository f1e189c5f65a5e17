/*
 * Maps style collection metadata to a flat record used for display and XML exchange. One path
 * builds a Collection from a core StyleCollection, checking expiry and deriving a status. The
 * other deserializes a StyleCollectionList XML document whose AvailableCollections element holds
 * Collection entries, and returns them as a list. Util.DownloadStyleCollectionList wraps
 * downloaded data in a StyleCollectionList root before calling ParseXML, then marks each result
 * DOWNLOAD.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;
using PrivoLix.StyleGuard.Core;

namespace StyleGuard
{
	[Serializable]
	public class Collection
	{
		public Collection ()
		{
		}
		/// <summary>
		/// Copies the core collection's fields, turning ID, license length and price into strings
		/// with ToString; expiry is handled before status is chosen because the expiry branch
		/// clears Activated and Enabled on sc and shows a modal warning alert.
		/// </summary>
		public Collection(StyleCollection sc)
		{
			collectionId = sc.ID.ToString();
			name = sc.Name;
			author = sc.Author;
			license = sc.LicenseLengthInDays.ToString();
			price = sc.Price.ToString();
			desc = sc.Description;
			logo = sc.Logo;
			filename = sc.FileName;
			version = sc.Version;
			expires = sc.ExpirationDate;
			bool expired = false;
			// DateTime.MinValue is treated as having no expiration date, and the date is compared
			// against the current UTC time.
			if (expires!=DateTime.MinValue && expires < DateTime.UtcNow)
			{
				Console.WriteLine("[INFO] sc.ExpirationDate = {0}; Today = {1}", expires, DateTime.UtcNow);
				sc.Activated = false;
				sc.Enabled = false;
				expired = true;
				Util.ShowMessageBox( string.Format("Your subscription for the style collection \"{0}\" expired {1}.\n\nPlease renew at the publisher's website ({2}).",
								sc.Name, sc.ExpirationDate.ToLocalTime().ToShortDateString(), sc.PurchaseURL), Selnebex.AppKit.NSAlertStyle.NSWarningAlertStyle );
			}
			// An activated collection becomes ENABLED or DISABLED according to Enabled; otherwise
			// it is EXPIRED if the branch above ran, else INACTIVE. For example, a past expiry
			// date clears Activated and sets expired, so the result is EXPIRED.
			status = (sc.Activated
				? (sc.Enabled ? CollectionStatus.ENABLED : CollectionStatus.DISABLED)
				: (!expired ? CollectionStatus.INACTIVE : CollectionStatus.EXPIRED ));
		}
		[XmlAttribute("name")]
		public string name { get; set; }

		[XmlAttribute("author")]
		public string author { get; set; }
		
		[XmlAttribute("license")]
		public string license { get; set; }
		
		[XmlAttribute("price")]
		public string price { get; set; }
		
		[XmlAttribute("desc")]
		public string desc { get; set; }
		
		[XmlAttribute("logo")]
		public string logo { get; set; }
		
		[XmlAttribute("filename")]
		public string filename { get; set; }
		
		[XmlAttribute("version")]
		public string version { get; set; }
		
		/// <summary>
		/// Having no XmlAttribute, expires, status and updateurl are written and read by
		/// XmlSerializer as child elements, not attributes.
		/// </summary>
		public DateTime expires { get; set; }
		
		public CollectionStatus status { get; set;}
		
		public string updateurl {get;set;}

		[XmlAttribute("id")]
		public string collectionId {get;set;}

		[XmlAttribute("uploaddate")]
		public string UploadDate {get;set;}
		
		public static List<Collection> ParseXML(string xml)
		{
			StyleCollectionList styles = null;
			// Null or empty xml skips deserialization, so the method returns null rather than an
			// empty list.
			if(!String.IsNullOrEmpty(xml))
			{
				StringReader sr = new StringReader(xml);
				XmlSerializer serializer = new XmlSerializer(typeof(StyleCollectionList));
				styles = (StyleCollectionList)serializer.Deserialize(sr);
			}
			return styles != null ? styles.colList : null;
		}

		public override string ToString ()
		{
			return string.Format ("[Collection: name={0}, author={1}, license={2}, price={3}, desc={4}, logo={5}, filename={6}, version={7}, expires={8}, status={9}, updateurl={10}, collectionId={11}]", name, author, license, price, desc, logo, filename, version, expires, status, updateurl, collectionId);
		}
	}

	[Serializable]
	[XmlRoot("StyleCollectionList")]
	public class StyleCollectionList
	{
		public StyleCollectionList() {}
		[XmlArray("AvailableCollections")]
		[XmlArrayItem("Collection", typeof(Collection))]
		public Collection[] col { get; set; }
		
		[XmlIgnore]
		public List<Collection> colList {
			// Each read returns a new List copy, so adding to it leaves col unchanged; it is null
			// when no AvailableCollections array was read.
			get { return col != null ? new List<Collection>(col) : null ; }
		}
	}
	
	public enum CollectionStatus
	{
		ENABLED = 0,
		DISABLED = 1,
		INACTIVE = 2,
		DOWNLOAD = 3,
		UPDATE = 4,
		INACTIVE_UPDATE = 5,
		EXPIRED = 6
	}

}
