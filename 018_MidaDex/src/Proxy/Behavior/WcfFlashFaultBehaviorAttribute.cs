namespace MidaDex.Proxy.Behavior
{
    /// <summary>
    /// Attribute used to decorate a class or interface. When applied, the
    /// target will use an instance of <see cref="WcfFlashFaultBehavior"/> to
    /// answer faults in a form a Flash client can read.
    /// </summary>
    public sealed class WcfFlashFaultBehaviorAttribute : WcfBehaviorAttributeBase
    {
        public WcfFlashFaultBehaviorAttribute() : base(typeof(WcfFlashFaultBehavior))
        {
        }
    }
}
