using System;

/// <summary>
/// Use it to decorate types or methods that shouldn't be considered during references graph analysis.
/// It shouldn't have any effect on runtime.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Constructor | AttributeTargets.Method)]
public sealed class ExcludeFromMemberRefsProxyAttribute : Attribute
{
    public ExcludeFromMemberRefsProxyAttribute()
    {
    }
}
