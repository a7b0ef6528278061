/*
 * Plain holder for the outcome of a signature check: its state, a description and a timestamp, all
 * settable.
 */
using System;

namespace Dravodor.JalmeZo.DigitalSignature
{
    public class VerificationInfo
    {
        public VerificationInfo()
        {
        }

        public SignatureState State
        { get; set; }


        public string Description
        { get; set; }

        public DateTime TimeStamp
        { get; set; }
    }
}
