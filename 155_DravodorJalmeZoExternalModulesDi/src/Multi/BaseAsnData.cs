/*
 * Holds the raw encoded bytes that a signer or digest block was parsed from.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi
{
    public abstract class BaseAsnData
    {
        public ReadOnlyMemory<byte> SourceData { get; set; }
    }
}
