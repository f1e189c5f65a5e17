using System;
using Selnebex;
using Selnebex.AppKit;
using Selnebex.Foundation;

namespace StyleGuard
{
	/// <summary>
	/// Style selection view.
	/// </summary>
	[ObjectiveCClass]
	public class StyleSelectionView : NSView
	{
		/// <summary>
		/// The style selection view class.
		/// </summary>
		public static readonly Class StyleSelectionViewClass = Class.Get (typeof(StyleSelectionView));

		/// <summary>
		/// Initializes a new instance of the <see cref="StyleSelectionView"/> class.
		/// </summary>
		public StyleSelectionView ()
		{	
		}

		/// <summary>
		/// Creates a shared instance of the <see cref="StyleSelectionView"/> class.
		/// </summary>
		/// <param name='nativePointer'>
		/// Native pointer.
		/// </param>
		public StyleSelectionView(IntPtr nativePointer) : base (nativePointer)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="StyleSelectionView"/> class.
		/// </summary>
		/// <param name="frameRect">Frame rect.</param>
		public StyleSelectionView(NSRect frameRect) : base (frameRect)
		{
		}
		
		/// <summary>
		/// Initializes instance with frame.
		/// </summary>
		/// <param name="frameRect">Frame rect.</param>
		[ObjectiveCMessage("initWithFrame:")]
		public override Id InitWithFrame (NSRect frameRect)
		{
			// The superclass initializer runs against the class object registered for this type,
			// so subclasses reuse the same Objective-C initialization chain; its return value is
			// discarded and this wrapper is returned.
			this.SendMessageSuper<IntPtr> (StyleSelectionViewClass, "initWithFrame:", frameRect);
			return this;
		}
		
		/// <summary>
		/// Dealloc this instance.
		/// </summary>
		[ObjectiveCMessage("dealloc")]
		public override void Dealloc()
		{
			// Forwarding dealloc to the superclass is required so the native view releases its
			// resources; omitting it would leak the AppKit object.
			this.SendMessageSuper (StyleSelectionViewClass, "dealloc");
		}

		/// <summary>
		/// Draw the specified rectangle.
		/// </summary>
		/// <param name="aRect">A rect.</param>
		[ObjectiveCMessage("drawRect:")]
		public override void DrawRect(NSRect aRect)
		{
			
		}
	}
}
