namespace KSP.Controls
{
    /// <summary>
    /// The three rows of the soft panel (upper, middle and lower); None is no row. The names are part of the
    /// delegation XML file (RowModeRow1, ...).
    /// </summary>
    public enum KSPPanelRow
    {
        None,
        Row1,
        Row2,
        Row3
    }

    /// <summary>
    /// What a row's buttons drive: the sources of an M/E bus, or an aux bus.
    /// </summary>
    public enum RowMode
    {
        Source,
        AUX,
        AUXSelect
    }

    /// <summary>
    /// The shift level of a row's source buttons.
    /// </summary>
    public enum ShiftState
    {
        First
    }
}
