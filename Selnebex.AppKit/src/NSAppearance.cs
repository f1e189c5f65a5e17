/*
 * Wraps the Objective-C NSAppearance class: every member forwards a selector to the native runtime
 * and converts the reply to a managed wrapper. Class-level calls (appearanceNamed:,
 * currentAppearance) go to the class object held in NSAppearanceClass, while instance calls go to
 * this object. The two name constants are read from AppKit's exported symbols once, when the type
 * initializes, and are meant as arguments to AppearanceNamed or to the name-and-bundle
 * constructor. The constructors either run a native init selector with arguments or wrap an
 * existing native pointer.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSAppearance

    /// <summary>
    /// Class NSAppearance. NSAppearance objects contain the visual settings that are in effect for a view.
    /// </summary>
    /// <remarks>
    /// <para>See the NSAppearance class reference docs.</para>
    /// </remarks>
    [ObjectiveCClass("NSAppearance", IsNative = true)]
    public class NSAppearance : NSObject, INSCoding
    {
        #region Class methods

        /// <summary>
        /// Constant NSAppearanceNameAqua.
        /// </summary>
        public static readonly NSString NSAppearanceNameAqua = ObjectiveCRuntime.GetExtern<NSString>("AppKit", "NSAppearanceNameAqua");
		
		/// <summary>
        /// Constant NSAppearanceNameLightContent.
        /// </summary>
        public static readonly NSString NSAppearanceNameLightContent = ObjectiveCRuntime.GetExtern<NSString>("AppKit", "NSAppearanceNameLightContent");
		
		/// <summary>
		/// Sends appearanceNamed: to the class object rather than to an instance, so nothing is
		/// allocated here and the reply comes back as an NSAppearance wrapper; the usual argument
		/// is one of the name constants above.
		/// </summary>
		public static NSAppearance AppearanceNamed(NSString name)
		{
			return NSAppearanceClass.SendMessage<NSAppearance>("appearanceNamed:", name);
		}
		/// <summary>
		/// Runs the init selector on this existing instance and returns the raw Id reply, not a new
		/// wrapper; the (name, bundle) constructor below passes the same selector through the base
		/// during construction instead.
		/// </summary>
		public virtual Id InitWithAppearanceNamedBundle(NSString name, NSBundle bundle)
		{
			return this.SendMessage<Id>("initWithAppearanceNamed:bundle:", name, bundle);
		}
		/// <summary>
        /// Accessor to the currentAppearance property.
        /// </summary>
        public static NSAppearance CurrentAppearance
        {
            // Class-level state: the value is read from the class object, not from any instance,
            // so every caller sees the same answer.
            get
            {
                return NSAppearanceClass.SendMessage<NSAppearance>("currentAppearance");
                
            }
            // Also sent to the class object, so the change is not tied to any one NSAppearance
            // instance.
            set
            {
                NSAppearanceClass.SendMessage("setCurrentAppearance:", value);
            }
        }



        #endregion

        #region Constructors

        public NSAppearance(NSString name, NSBundle bundle)
            : base("initWithAppearanceNamed:bundle:", name, bundle)
        {
        }
        /// <summary>
        /// Decodes through initWithCoder:, the counterpart of EncodeWithCoder, for restoring an
        /// archived appearance.
        /// </summary>
        public NSAppearance(NSCoder decoder)
            : base("initWithCoder:", decoder)
        {
        }
        public NSAppearance()
            : base()
        {
        }

        /// <summary>
        /// Wraps a native object that already exists; no init selector is sent.
        /// </summary>
        public NSAppearance(IntPtr value)
            : base(value)
        {
        }

        /// <summary>
        /// Lets subclasses choose another init selector and pass its arguments straight to the
        /// base.
        /// </summary>
        protected NSAppearance(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion
        
        #region Instance methods
		

		/// <summary>
        /// Method EncodeWithCoder:.
        /// </summary>
        public virtual void EncodeWithCoder(NSCoder encoder)
        {
            this.SendMessage("encodeWithCoder:", encoder);
        }
		
		/// <summary>
        /// Method InitWithCoder:.
        /// </summary>
        public virtual Id InitWithCoder(NSCoder decoder)
        {
            return this.SendMessage<Id>("initWithCoder:", decoder);
        }
        #endregion



        #region Class fields

        /// <summary>
        /// Resolves the native class object for this managed type; AppearanceNamed and
        /// CurrentAppearance send their messages through it.
        /// </summary>
        public static readonly Class NSAppearanceClass = Class.Get(typeof(NSAppearance));

        #endregion
    }

    #endregion
}
