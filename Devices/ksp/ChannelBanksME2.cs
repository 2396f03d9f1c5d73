namespace Devices.ksp
{
    /// <summary>
    /// Partition
    /// </summary>
    public enum Partition
    {
        /// <summary>
        /// 1st partition
        /// </summary>
        Primary,
        /// <summary>
        /// 2nd partition
        /// </summary>
        Secondary,
        /// <summary>
        /// Both
        /// </summary>
        Both,
        /// <summary>
        /// None
        /// </summary>
        None
    }

    /// <summary>
    /// MEBank
    /// </summary>
    public enum MEBank
    {
        /// <summary>
        /// PGM sits between ME3 and ME4, so the values do not follow the ME numbers. ME4 is 4.
        /// </summary>
        ME1,
        ME2,
        ME3,
        PGM,
        ME4
    }

    /// <summary>
    /// The background buses take 0 to 5, the same as MEBackgroundBus, and the keys take 6 to 11.
    /// None is 255, outside both ranges.
    /// </summary>
    public enum MEBus
    {
        A = 0,
        B = 1,
        C = 2,
        D = 3,
        U1 = 4,
        U2 = 5,
        Key1 = 6,
        Key2 = 7,
        Key3 = 8,
        Key4 = 9,
        Key5 = 10,
        Key6 = 11,
        None = 255
    }

    /// <summary>
    /// MAX is 6, the number of background buses. It can serve as a loop bound or array size.
    /// </summary>
    public enum MEBackgroundBus
    {
        A,
        B,
        C,
        D,
        U1,
        U2,
        MAX
    }

    /// <summary>
    /// Key1 is 0 here, while in MEBus it is 6. Convert by adding 6, not by a direct cast.
    /// </summary>
    public enum MEKeyBus
    {
        Key1,
        Key2,
        Key3,
        Key4,
        Key5,
        Key6
    }

    public enum Keyer
    {
        Key1,
        Key2,
        Key3,
        Key4,
        Key5,
        Key6
    }

    /// <summary>
    /// The values 3 and 4 are not defined. User1 is 5 and User2 is 6.
    /// </summary>
    public enum TransitionType
    {
        Unknown = -1,
        Mix = 0,
        Wipe1 = 1,
        Wipe2 = 2,
        User1 = 5,
        User2 = 6
    }

    /// <summary>Transitioning Element flag enumeration</summary>
    public enum TransitionElement : int
    {
        /// <summary>Background flag</summary>
        Background = 0x1,
        /// <summary>Key 1's auto transition flag</summary>
        Key1 = 0x2,
        /// <summary>Key 2's auto transition flag</summary>
        Key2 = 0x4,
        /// <summary>Key 3's auto transition flag</summary>
        Key3 = 0x8,
        /// <summary>Key 4's auto transition flag</summary>
        Key4 = 0x10,
        /// <summary>Key 5's auto transition flag</summary>
        Key5 = 0x80,
        /// <summary>Key 6's auto transition flag</summary>
        Key6 = 0x100
    }
}
