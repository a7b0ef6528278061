/*
 * Loads the lock policy from the Policy object through the session's object data manager, asking
 * for the enabled flag and the timeout in minutes. The results are read by position, and each
 * value is taken only after its tag matches the requested one. A timeout that is missing or not
 * positive leaves Timeout at zero and turns the policy off.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.LockUI
{
    using System;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.LockUI.Schema;

    /// <summary>
    /// The setup settings for the lock mechanism.
    /// </summary>
    internal class LockUISettings : ILockUISettings
    {
        /// <summary>
        /// Constructor. Initializes the values from the settings object
        /// </summary>
        public LockUISettings( IJalmeZoSession session )
        {
            // Get properties
            DS.ObjectProperty[] policyProps = session.ObjectDataManager.GetProperties(Policy.ObjectID, new DS.TPropertyTag[]{
                Policy.Attributes.Enabled.Tag,
                Policy.Attributes.TimeoutInMinutes.Tag});

            // When no properties come back, both values keep their defaults: Enabled is false and
            // Timeout is zero.
            if (policyProps != null)
            {
                if (DS.TPropertyTagExtensions.IsEquals(policyProps[0].PropertyTag, Policy.Attributes.Enabled.Tag))
                    this.Enabled = (Boolean)policyProps[0].Value.GetbVal();

                if (DS.TPropertyTagExtensions.IsEquals(policyProps[1].PropertyTag, Policy.Attributes.TimeoutInMinutes.Tag))
                {
                    Int32 timeoutInMinutes = (Int32)policyProps[1].Value.GetlVal();

                    // A value of 15 becomes a 15 minute TimeSpan, while 0 or -5 leaves Timeout at
                    // zero.
                    if (timeoutInMinutes > 0)
                        this.Timeout = new TimeSpan(0, timeoutInMinutes, 0);
                }

                // This overrides a true Enabled flag, so a policy with a zero timeout is never
                // enabled.
                if (this.Timeout.TotalMinutes <= 0)
                    this.Enabled = false;
            }
        }

        public Boolean Enabled { get; private set; }

        public TimeSpan Timeout { get; private set; }


    }
}
