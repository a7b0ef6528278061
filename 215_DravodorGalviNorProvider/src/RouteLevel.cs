namespace Dravodor.GalviNor.Provider
{
    public enum RouteLevel : int
    {
        /// <summary>
        /// Values run 0 to 5. Unknown is -1, outside that range.
        /// </summary>
        C = 0,
        ADMD = 1,	// direction only
        PRMD = 2,	// direction only
        ORG = 3,
        OU = 4,
        PN = 5,    // direction only
        Unknown = -1
    }
}
