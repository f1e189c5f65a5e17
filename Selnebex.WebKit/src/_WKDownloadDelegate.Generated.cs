/*
 * An abstract delegate whose methods are mapped by ObjectiveCMessage attributes to native download
 * callbacks, covering start, redirects, response, data, destination choice, finish, failure,
 * cancel and crash. Subclasses implement every method.
 */
using System;
using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
	public abstract class _WKDownloadDelegate
	{
		[ObjectiveCMessage("_downloadDidStart:")]
		public abstract void _DownloadDidStart(_WKDownload download);

		[ObjectiveCMessage("_download:didReceiveServerRedirectToURL:")]
		public abstract void _DownloadDidReceiveServerRedirectToURL(_WKDownload download, NSURL url);

		[ObjectiveCMessage("_download:didReceiveResponse:")]
		public abstract void _DownloadDidReceiveResponse(_WKDownload download, NSURLResponse response);

		/// <summary>
		/// Only the byte count of the received chunk is delivered, not the data itself.
		/// </summary>
		[ObjectiveCMessage("_download:didReceiveData:")]
		public abstract void _DownloadDidReceiveData(_WKDownload download, ulong length);

		/// <summary>
		/// Managed signature matching the native destination completion block, with an overwrite
		/// flag and a raw destination pointer.
		/// </summary>
		public delegate void _DownloadDecideDestinationWithSuggestedFilenameCompletionHandlerNativeDelegate(bool allowOverwrite, IntPtr destination);

		/// <summary>
		/// The completion handler arrives as a raw block pointer; an implementation must invoke it
		/// itself, for example through the delegate type above.
		/// </summary>
		[ObjectiveCMessage("_download:decideDestinationWithSuggestedFilename:completionHandler:")]
		public abstract void _DownloadDecideDestinationWithSuggestedFilenameCompletionHandler(_WKDownload wkDownload, NSString filename, IntPtr completionHandler);

		[ObjectiveCMessage("_downloadDidFinish:")]
		public abstract void _DownloadDidFinish(_WKDownload download);

		[ObjectiveCMessage("_download:didFailWithError:")]
		public abstract void _DownloadDidFailWithError(_WKDownload download, NSError error);

		[ObjectiveCMessage("_downloadDidCancel:")]
		public abstract void _DownloadDidCancel(_WKDownload download);

		[ObjectiveCMessage("_download:didCreateDestination:")]
		public abstract void _DownloadDidCreateDestination(_WKDownload download, NSString destination);

		[ObjectiveCMessage("_downloadProcessDidCrash:")]
		public abstract void _DownloadProcessDidCrash(_WKDownload download);

		/// <summary>
		/// The returned bool answers the native question of whether data of this MIME type should
		/// be decoded.
		/// </summary>
		[ObjectiveCMessage("_download:shouldDecodeSourceDataOfMIMEType:")]
		public abstract bool _DownloadShouldDecodeSourceDataOfMIMEType(_WKDownload download, NSString mimeType);

		/// <summary>
		/// allowOverwrite is a raw pointer that the native side passes for the implementation to
		/// fill in, and the chosen path is returned as an NSString.
		/// </summary>
		[System.Obsolete("Deprecated in macOS 10.13.4")]
		[ObjectiveCMessage("_download:decideDestinationWithSuggestedFilename:allowOverwrite:")]
		public abstract NSString _DownloadDecideDestinationWithSuggestedFilenameAllowOverwrite(_WKDownload download, NSString filename, IntPtr allowOverwrite);

	}
}
