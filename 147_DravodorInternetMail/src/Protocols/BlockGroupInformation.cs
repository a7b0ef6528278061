namespace Dravodor.InternetMail.Protocols
{
    /// <summary>
    /// Shared restrictions for more host group. 
    /// </summary>
    /// <remarks>These simple parameters are used because of simple calculation for switching hosts groups when some host is blocked.</remarks>
    internal class BlockGroupInformation
    {
        /// <summary>
        /// maxTimeBetweenConnectionsMiliseconds of 0 makes the rate properties report 1 per
        /// millisecond.
        /// </summary>
        public BlockGroupInformation(int maxConnectionsFromOneHost, int maxTimeBetweenConnectionsMiliseconds, bool isBan)
        {
            this.MaxConnectionsFromOneHost = maxConnectionsFromOneHost;
            this.MaxTimeBetweenConnectionsMiliseconds = maxTimeBetweenConnectionsMiliseconds;
            this.IsBan = isBan;
        }

        public int MaxConnectionsFromOneHost { get; protected set; }
        public int MaxTimeBetweenConnectionsMiliseconds { get; protected set; }
        public double ConnectionsPerSecond
        {
            get { return ConnectionsPerMilisecond * 1000; }
        }
        public double ConnectionsPerMilisecond
        {
            get
            {
                if (MaxTimeBetweenConnectionsMiliseconds == 0)
                {
                    return 1;
                }
                // 10 connections over 5000 ms gives 0.002 per millisecond, 2 per second.
                return (double)MaxConnectionsFromOneHost / (double)MaxTimeBetweenConnectionsMiliseconds;
            }
        }

        public bool IsBan { get; private set; }
    }
}
