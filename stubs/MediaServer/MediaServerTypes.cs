// Stand-in for the media server's controller library: the enums and the clip attribute record that the
// clip store uses. Only the names the project's code uses; the values are this stand-in's own.
namespace MediaServerChannelControllerGlobals
{
    /// <summary>
    /// A channel's definition in the server configuration. UnitiallizedChannel is the zero value, which is
    /// what an unrecognised definition gives.
    /// </summary>
    public enum E_K2SummitChannelType
    {
        UnitiallizedChannel,
        E_General,
        E_Player,
        E_Recorder,
        E_MultiCamRecorder,
        E_SloMoRecorder
    }

    public enum E_RecordMode
    {
        Unknown,
        Avci,
        DvcProHD,
        DvcPro50
    }

    public enum E_TimecodeMode
    {
        NDF,
        DF
    }

    public enum InputAspectRatio
    {
        NonValid,
        AspectRatio_4_3,
        AspectRatio_16_9
    }

    public enum TimecodeSource
    {
        Unknown,
        TimecodeIn,
        TimecodeInAnc,
        TimecodeInVITC,
        TimecodeInAncVITC,
        InternalRun,
        TimeOfDay
    }

    /// <summary>State of a clip transfer (import or export) as the server reports it.</summary>
    public enum XfrOpState
    {
        XFR_NOSTATE,
        XFR_QUEUED,
        XFR_RUNNING,
        XFR_COMPLETE,
        XFR_ABORTED,
        XFR_FAILED
    }

    /// <summary>A clip's name, length and marks (marks are timecodes counted in frames).</summary>
    public class SClipAttributes
    {
        public string Name;
        public int Length;
        public int MarkIn;
        public int MarkOut;
    }
}
