using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSByteCountFormatter
	/// </summary>
	[ObjectiveCClass("NSByteCountFormatter", IsNative=true)]
	public class NSByteCountFormatter : NSFormatter
	{
		public static readonly Class NSByteCountFormatterClass = Class.Get(typeof(NSByteCountFormatter));

		#region Constructors

		public NSByteCountFormatter() : base()
		{
		}

		public NSByteCountFormatter(global::System.IntPtr value) : base(value)
		{
		}

		protected NSByteCountFormatter(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion


		#region Class methods

		public static Selnebex.Foundation.NSString StringFromByteCountCountStyle(long byteCount, Selnebex.Foundation.NSByteCountFormatterCountStyle countStyle)
		{
			return ObjectiveCRuntime.SendMessage<Selnebex.Foundation.NSString>(NSByteCountFormatterClass, "stringFromByteCount:countStyle:", byteCount, countStyle);
		}

		#endregion


		#region Instance properties

		public Selnebex.Foundation.NSByteCountFormatterCountStyle CountStyle
		{
			get
			{
				return this.SendMessage<Selnebex.Foundation.NSByteCountFormatterCountStyle>("countStyle");
			}
			set
			{
				this.SendMessage("setCountStyle:", value);
			}
		}

		public bool AllowsNonnumericFormatting
		{
			get
			{
				return this.SendMessage<bool>("allowsNonnumericFormatting");
			}
			set
			{
				this.SendMessage("setAllowsNonnumericFormatting:", value);
			}
		}

		public bool IncludesActualByteCount
		{
			get
			{
				return this.SendMessage<bool>("includesActualByteCount");
			}
			set
			{
				this.SendMessage("setIncludesActualByteCount:", value);
			}
		}

		public bool Adaptive
		{
			get
			{
				return this.SendMessage<bool>("isAdaptive");
			}
			set
			{
				this.SendMessage("setAdaptive:", value);
			}
		}

		public Selnebex.Foundation.NSByteCountFormatterUnits AllowedUnits
		{
			get
			{
				return this.SendMessage<Selnebex.Foundation.NSByteCountFormatterUnits>("allowedUnits");
			}
			set
			{
				this.SendMessage("setAllowedUnits:", value);
			}
		}

		public bool IncludesCount
		{
			get
			{
				return this.SendMessage<bool>("includesCount");
			}
			set
			{
				this.SendMessage("setIncludesCount:", value);
			}
		}

		public bool IncludesUnit
		{
			get
			{
				return this.SendMessage<bool>("includesUnit");
			}
			set
			{
				this.SendMessage("setIncludesUnit:", value);
			}
		}

		public bool ZeroPadsFractionDigits
		{
			get
			{
				return this.SendMessage<bool>("zeroPadsFractionDigits");
			}
			set
			{
				this.SendMessage("setZeroPadsFractionDigits:", value);
			}
		}
		#endregion
	}
}
