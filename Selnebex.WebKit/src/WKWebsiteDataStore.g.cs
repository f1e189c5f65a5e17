using System;

using Selnebex;
using Selnebex.Utils;
using Selnebex.Foundation;


namespace Selnebex.WebKit {
	[ObjectiveCClass(IsNative=false)]
	public class WKWebsiteDataStore : NSObject {
		
		public static readonly new Class WKWebsiteDataStoreClass = Class.Get(typeof(WKWebsiteDataStore));
		
		public WKWebsiteDataStore() : 
		        base() {
		}
		
		public WKWebsiteDataStore(IntPtr nativePointer) : 
		        base(nativePointer) {
		}
		
		public static NSString WKWebsiteDataTypeDiskCache {
			get {
				return ObjectiveCRuntime.GetExtern<NSString>("WebKit", "WKWebsiteDataTypeDiskCache");
			}
		}
		
		public static NSString WKWebsiteDataTypeMemoryCache {
			get {
				return ObjectiveCRuntime.GetExtern<NSString>("WebKit", "WKWebsiteDataTypeMemoryCache");
			}
		}
		
		public static NSString WKWebsiteDataTypeOfflineWebApplicationCache {
			get {
				return ObjectiveCRuntime.GetExtern<NSString>("WebKit", "WKWebsiteDataTypeOfflineWebApplicationCache");
			}
		}
		
		public static NSString WKWebsiteDataTypeCookies {
			get {
				return ObjectiveCRuntime.GetExtern<NSString>("WebKit", "WKWebsiteDataTypeCookies");
			}
		}
		
		public static NSString WKWebsiteDataTypeSessionStorage {
			get {
				return ObjectiveCRuntime.GetExtern<NSString>("WebKit", "WKWebsiteDataTypeSessionStorage");
			}
		}
		
		public static NSString WKWebsiteDataTypeLocalStorage {
			get {
				return ObjectiveCRuntime.GetExtern<NSString>("WebKit", "WKWebsiteDataTypeLocalStorage");
			}
		}
		
		public static NSString WKWebsiteDataTypeWebSQLDatabases {
			get {
				return ObjectiveCRuntime.GetExtern<NSString>("WebKit", "WKWebsiteDataTypeWebSQLDatabases");
			}
		}
		
		public static NSString WKWebsiteDataTypeIndexedDBDatabases {
			get {
				return ObjectiveCRuntime.GetExtern<NSString>("WebKit", "WKWebsiteDataTypeIndexedDBDatabases");
			}
		}
		
		public static NSSet AllWebsiteDataTypes {
			get {
				return ObjectiveCRuntime.SendMessage<NSSet>(WKWebsiteDataStoreClass, "allWebsiteDataTypes");
			}
		}
		
		public static WKWebsiteDataStore DefaultDataStore {
			get {
				return ObjectiveCRuntime.SendMessage<WKWebsiteDataStore>(WKWebsiteDataStoreClass, "defaultDataStore");
			}
		}
		
		public static WKWebsiteDataStore NonPersistentDataStore {
			get {
				return ObjectiveCRuntime.SendMessage<WKWebsiteDataStore>(WKWebsiteDataStoreClass, "nonPersistentDataStore");
			}
		}
		
		public bool Persistent {
			get {
				return this.SendMessage<bool>("isPersistent");
			}
		}
		
		public WKHTTPCookieStore HTTPCookieStore {
			get {
				return this.SendMessage<WKHTTPCookieStore>("httpCookieStore");
			}
		}
		
		public void FetchDataRecordsOfTypesCompletionHandler(NSSet dataTypes, System.Action<NSArray> completionHandler) {
			var completionHandler_block = ObjectiveCRuntime.CreateBlock(completionHandler);
			this.SendMessage("fetchDataRecordsOfTypes:completionHandler:", dataTypes, completionHandler_block);
			completionHandler_block.Dispose();
		}
		
		public void RemoveDataOfTypesForDataRecordsCompletionHandler(NSSet dataTypes, NSArray dataRecords, System.Action completionHandler) {
			var completionHandler_block = ObjectiveCRuntime.CreateBlock(completionHandler);
			this.SendMessage("removeDataOfTypes:forDataRecords:completionHandler:", dataTypes, dataRecords, completionHandler_block);
			completionHandler_block.Dispose();
		}
		
		public void RemoveDataOfTypesModifiedSinceCompletionHandler(NSSet websiteDataTypes, NSDate date, System.Action completionHandler) {
			var completionHandler_block = ObjectiveCRuntime.CreateBlock(completionHandler);
			this.SendMessage("removeDataOfTypes:modifiedSince:completionHandler:", websiteDataTypes, date, completionHandler_block);
			completionHandler_block.Dispose();
		}
	}
}
