using System.Diagnostics.CodeAnalysis;

#if NETFRAMEWORK
namespace System.Diagnostics.CodeAnalysis
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Parameter, AllowMultiple = false, Inherited = false)]
    internal sealed class UnscopedRefAttribute : System.Attribute
    {
        public UnscopedRefAttribute()
        {
        }
    }
}
#endif
