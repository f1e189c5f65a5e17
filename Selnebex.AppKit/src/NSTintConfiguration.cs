namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSTintConfiguration

    /// <summary>
    /// This contains details on how a View should respond to changes to its effective appearance.
    /// </summary>
    /// <remarks>
    /// <para>See the NSTintConfiguration class reference docs.</para>
    /// </remarks>
    [ObjectiveCClass("NSTintConfiguration", IsNative = false)]
    public class NSTintConfiguration : NSObject
    {
        #region Constructors

        /// <summary>
        /// Wraps an existing native pointer directly; the ObjectiveCClass attribute here has
        /// IsNative set to false.
        /// </summary>
        public NSTintConfiguration(IntPtr nativePointer)
            : base(nativePointer)
        {
        }

        public NSTintConfiguration()
            : base()
        {
        }

        #endregion

        #region Class methods

        /// <summary>
        /// Creates a tint configuration that will fix the view's accent color and prevent it from adapting to accent color changes in the system.
        /// </summary>
        /// <remarks>
        /// Creates a tint configuration that will fix the view's accent color and prevent it from adapting to accent color changes in the system.
        /// </remarks>
        public static NSTintConfiguration TintConfigurationWithFixedColor(NSColor color)
        {
            // Class factory sent to the class handle; the color passed becomes fixed and does not
            // follow system accent color changes.
            return NSTintConfigurationClass.SendMessage<NSTintConfiguration>("tintConfigurationWithFixedColor:", color);
        }

        /// <summary>
        /// Creates a tint configuration with a color that it prefers, but will also adapt to accent color changes in the system.
        /// </summary>
        /// <remarks>
        /// Creates a tint configuration with a color that it prefers, but will also adapt to accent color changes in the system.
        /// </remarks>
        public static NSTintConfiguration TintConfigurationWithPreferredColor(NSColor color)
        {
            // Unlike the fixed variant, a configuration made this way adapts when the user changes
            // the accent color.
            return NSTintConfigurationClass.SendMessage<NSTintConfiguration>("tintConfigurationWithPreferredColor:", color);
        }

        /// <summary>
        /// Returns the default value for a tint configuration. This is a color that is preferred, but will update if the user changes their system preferences.  This is similar to tintConfigurationWithPreferredColor
        /// </summary>
        /// <remarks>
        /// Returns the default value for a tint configuration. This is a color that is preferred, but will update if the user changes their system preferences.  This is similar to tintConfigurationWithPreferredColor
        /// </remarks>
        public static NSTintConfiguration DefaultTintConfiguration
        {
            get
            {
                // A new native call on every read; no instance is cached on the managed side.
                return NSTintConfigurationClass.SendMessage<NSTintConfiguration>("defaultTintConfiguration");
            }
        }

        /// <summary>
        /// Returns a new tint configuration to use screenFields that do not need a color, such as the window shadow.
        /// </summary>
        /// <remarks>
        /// Returns a new tint configuration to use screenFields that do not need a color, such as the window shadow.
        /// </remarks>
        public static NSTintConfiguration MonochromeTintConfiguration
        {
            get
            {
                return NSTintConfigurationClass.SendMessage<NSTintConfiguration>("monochromeTintConfiguration");
            }
        }

        #endregion

        #region Instance methods

        #endregion

        #region Instance properties

        /// <summary>
        /// Accessor to the adaptsToUserAccentColor property.
        /// </summary>
        public bool AdaptsToUserAccentColor
        {
            get
            {
                // Read-only: this is set by whichever factory created the configuration and cannot
                // be changed later.
                return this.SendMessage<bool>("adaptsToUserAccentColor");
            }
        }

        /// <summary>
        /// Accessor to the baseTintColor property.
        /// </summary>
        public NSColor BaseTintColor
        {
            get
            {
                return this.SendMessage<NSColor>("baseTintColor");
            }
        }

        /// <summary>
        /// Accessor to the equivalentContentTintColor property.
        /// </summary>
        public NSColor EquivalentContentTintColor
        {
            get
            {
                // Read-only and computed on the native side from the configuration.
                return this.SendMessage<NSColor>("equivalentContentTintColor");
            }
        }

        #endregion

        #region Class fields

        /// <summary>
        /// Native class handle that all the factory methods above go through.
        /// </summary>
        public static readonly Class NSTintConfigurationClass = Class.Get(typeof(NSTintConfiguration));

        #endregion
    }

	#endregion
}
