namespace Selnebex.AppKit
{
    #region Using directives

    using Selnebex;

    #endregion

    /// <summary>
    /// interface INSNibAwaking. An object loaded from a nib is sent awakeFromNib once all the objects of
    /// the nib exist and their outlets are connected.
    /// </summary>
    public interface INSNibAwaking
    {
        [ObjectiveCMessage("awakeFromNib")]
        void AwakeFromNib();
    }
}
