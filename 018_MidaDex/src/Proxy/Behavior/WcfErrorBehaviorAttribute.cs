namespace MidaDex.Proxy.Behavior
{
    using System;

    /// <summary>
    /// Attribute used to decorate a class or interface. When applied, the
    /// target will use an instance of <see cref="WcfErrorBehavior"/> to
    /// provide custom exception handling.
    /// </summary>
    public sealed class WcfErrorBehaviorAttribute : WcfBehaviorAttributeBase
    {
        /// <summary>
        /// Constructor. Passes the <see cref="Type"/> of
        /// <see cref="WcfErrorBehavior"/> to the base class.
        /// </summary>
        public WcfErrorBehaviorAttribute() : base(typeof(WcfErrorBehavior))
        {
        }
    }
}
