/*
 * Marks delegates; the type declares no members of its own.
 */
using System;

namespace ValreRia.Core.Device
{
    [Serializable]
    [AttributeUsage(System.AttributeTargets.Delegate)]
    public sealed class CallConvCdeclAttribute : Attribute
    {
    }
}
