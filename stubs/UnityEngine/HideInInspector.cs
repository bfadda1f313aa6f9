/* Stand-in for UnityEngine.HideInInspector: an editor attribute on a field. */
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
