namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSVisualEffectView

    /// <summary>
    /// class NSVisualEffectView. The NSVisualEffectView class is a view that provides translucency effects.
    /// </summary>
    /// <remarks>
    /// <para>See the NSVisualEffectView class reference docs.</para>
    /// </remarks>
    [ObjectiveCClass(IsNative = true)]
    public class NSVisualEffectView : NSView
    {
        #region Constructors

        public NSVisualEffectView()
            : base()
        {
        }

        public NSVisualEffectView(IntPtr nativePointer)
            : base(nativePointer)
        {
        }

        /// <summary>
        /// Restores the view from an archive through the base decoder constructor.
        /// </summary>
        public NSVisualEffectView(NSCoder decoder)
            : base(decoder)
        {
        }

        /// <summary>
        /// The frame is given in the parent view's coordinates.
        /// </summary>
        public NSVisualEffectView(NSRect frame)
            : base(frame)
        {
        }

        #endregion

        #region Class methods

        #endregion

        #region Instance methods


        #endregion

        #region Instance properties

        /// <summary>
        /// Accessor to the material property.
        /// </summary>
        public NSVisualEffectMaterial Material
        {
            get
            {
                // Material decides the translucent look, and the native side may adjust it to the
                // current appearance.
                return this.SendMessage<NSVisualEffectMaterial>("material");
            }
            set
            {
                this.SendMessage("setMaterial:", value);
            }
        }

        /// <summary>
        /// Accessor to the interiorBackgroundStyle property.
        /// </summary>
        public NSBackgroundStyle InteriorBackgroundStyle
        {
            get
            {
                // Read-only, because it is derived from the material and the appearance.
                return this.SendMessage<NSBackgroundStyle>("interiorBackgroundStyle");
            }
        }

        /// <summary>
        /// Accessor to the blendingMode property.
        /// </summary>
        public NSVisualEffectBlendingMode BlendingMode
        {
            get
            {
                // The blending mode picks whether the view blends with content behind its window
                // or within the window.
                return this.SendMessage<NSVisualEffectBlendingMode>("blendingMode");
            }
            set
            {
                this.SendMessage("setBlendingMode:", value);
            }
        }

        /// <summary>
        /// Accessor to the state property.
        /// </summary>
        public NSVisualEffectState State
        {
            get
            {
                return this.SendMessage<NSVisualEffectState>("state");
            }
            set
            {
                // State controls whether the effect follows the window's active state or stays
                // fixed.
                this.SendMessage("setState:", value);
            }
        }

        /// <summary>
        /// Accessor to the maskImage property.
        /// </summary>
        public NSImage MaskImage
        {
            get
            {
                return this.SendMessage<NSImage>("maskImage");
            }
            set
            {
                // Only the alpha of the mask image matters; it limits where the effect is drawn.
                this.SendMessage("setMaskImage:", value);
            }
        }

        /// <summary>
        /// Accessor to the emphasized property.
        /// </summary>
        public bool Emphasized
        {
            get
            {
                return this.SendMessage<bool>("isEmphasized");
            }
            set
            {
                this.SendMessage("setEmphasized:", value);
            }
        }

        #endregion

        #region Class fields

        /// <summary>
        /// Native class handle resolved once.
        /// </summary>
        public static readonly Class NSVisualEffectViewClass = Class.Get(typeof(NSVisualEffectView));

        #endregion
    }

    #endregion
}
