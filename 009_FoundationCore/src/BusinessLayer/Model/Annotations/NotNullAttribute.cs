using System;

namespace Foundation.Core.BusinessLayer.Model.Annotations
{
    /// <summary>
    /// Marks a parameter, field or return value that is never null (a code annotation, nothing checks it).
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property |
                    AttributeTargets.Method | AttributeTargets.ReturnValue)]
    public sealed class NotNullAttribute : Attribute
    {
    }
}
