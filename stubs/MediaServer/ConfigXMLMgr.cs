// Stand-in for the media server's controller library: the editor of the server's channel configuration XML.
// `new ConfigXMLMgr()` edits the configuration of the media server that the next controller connecting on the
// same thread reaches (ClipStore.Initialize makes it just before connecting): its getters read that server's
// saved configuration and its setters change it; the server runs it from its next SystemRestart.
// The document is this stand-in's own format, which the media server stand-in also runs on:
//   <MediaServerConfig VideoReference="Format525_29_97Hz_2To1">
//     <Channel Index="0" ChannelType=".." ChannelDef=".." InputFormats="PAL 720p 1080i" OutputFormats=".."
//              VideoInputFormat=".." CompressionFormat=".." TimerMode=".." (one attribute per setting)>
//       <Mpeg ChromaFormat=".." DataRate=".."/> <Avci CompressionFormat=".." DataRate=".."/> <Dv/>
//       <Xdcam DataRate=".."/> <SloMoRecorder><Dv100/>..</SloMoRecorder>
//       <CamKeyFillPlayerRecorder><Avci/>..</CamKeyFillPlayerRecorder>
//     </Channel> ...
//   </MediaServerConfig>
// Channels are numbered from 0 without gaps. A setting that is absent reads as an empty string (0 for numbers).
using System;
using System.Xml;

namespace MediaServerChannelControllerGlobals
{
    public class ConfigXMLMgr
    {
        private const string ChannelXml =
            "<Channel Index='{0}' ChannelType='{1}' ChannelDef='{2}' InputFormats='PAL 720p 1080i' " +
            "OutputFormats='PAL 720p 1080i' VideoOutputInterpolation='true' " +
            "VideoInputFormat='Format1080_29_97Hz_2To1' VideoOutputFormat='Format1080_29_97Hz_2To1' " +
            "VideoOutputAspectRatio='16:9' HDComponentType='SMPTE_YUV' CompressionFormat='Avci' TimerMode='1' " +
            "CurrentTcInput='Internal' GeneratorMode='FixedStart' DefaultAfd='1001' DefaultAfdHd='1010w' " +
            "AspectRatioConversionMode='Bars' StillPlayMode='Interlaced' TestMode='false' AudioTestMode='false' " +
            "VITCLine1='14' VITCLine2='16' VideoFieldOffset='0' VideoLineOffset='0' VideoSampleOffset='0' " +
            "VideoSubpixelOffset='0' FieldPerRiff='10' AncDataAssigned='true' MaxSDDataRate='50' MaxMpegDataRate='0'>" +
            "<Mpeg ChromaFormat='4_2_2' DataRate='50'/><Avci CompressionFormat='Avci' DataRate='100'/><Dv/>" +
            "<Xdcam DataRate='35'/><SloMoRecorder><Dv100/><Avci/></SloMoRecorder>" +
            "<CamKeyFillPlayerRecorder><Dv100/><Avci/><Dv50/></CamKeyFillPlayerRecorder></Channel>";

        /// <summary>The configuration a new server starts with: four channels of different definitions.</summary>
        internal static readonly string DefaultXml =
            "<MediaServerConfig VideoReference='Format525_29_97Hz_2To1'>" +
            string.Format(ChannelXml, 0, "PlayerRecorder", "Default") +
            string.Format(ChannelXml, 1, "Player", "KeyFillPlayer") +
            string.Format(ChannelXml, 2, "PlayerRecorder", "KeyFillRecorder") +
            string.Format(ChannelXml, 3, "PlayerRecorder", "SloMoRecorder") +
            "</MediaServerConfig>";

        /// <summary>The editor made on this thread that no controller has taken yet.</summary>
        [ThreadStatic]
        private static ConfigXMLMgr untaken;

        /// <summary>A configuration's own document; null for an editor, which works on its controller's server.</summary>
        private readonly XmlDocument document;
        private MediaServerChannelControllerWrapper controller;

        public ConfigXMLMgr()
        {
            untaken = this;
        }

        /// <summary>Throws XmlException for text that is not a configuration in the format above.</summary>
        internal ConfigXMLMgr(string xml)
        {
            document = new XmlDocument { XmlResolver = null };
            document.LoadXml(xml);
            if (Root.Name != "MediaServerConfig" || GetVideoReference() == string.Empty)
            {
                throw new XmlException("Not a media server configuration");
            }

            for (int i = 0; i < ChannelCount; i++)
            {
                if (Node(i, null) == null)
                {
                    throw new XmlException("Channel " + i + " is missing");
                }
            }
        }

        internal int ChannelCount => Root.SelectNodes("Channel").Count;

        internal string Xml => document.OuterXml;

        /// <summary>The controller connecting takes the editor made last on its thread.</summary>
        internal static void Take(MediaServerChannelControllerWrapper controller)
        {
            if (untaken != null)
            {
                untaken.controller = controller;
                untaken = null;
            }
        }

        /// <summary>The root of this document, or of the saved configuration of the server this editor's controller reaches.</summary>
        private XmlElement Root => (document ?? (controller ?? throw new InvalidOperationException("No media server reached")).SavedConfig().document).DocumentElement;

        internal string Get(int channel, string name, string node = null) => Node(channel, node)?.GetAttribute(name) ?? string.Empty;

        internal bool Set(int channel, string name, string value, string node = null)
        {
            XmlElement element = Node(channel, node);
            element?.SetAttribute(name, value);
            return element != null;
        }

        private XmlElement Node(int channel, string node)
        {
            XmlNode element = Root.SelectSingleNode("Channel[@Index='" + channel + "']");
            return (XmlElement)(node == null ? element : element?.SelectSingleNode(node));
        }

        private long Number(int channel, string name)
        {
            long.TryParse(Get(channel, name), out long value);
            return value;
        }

        private bool Has(int channel, string list, string format) => Array.IndexOf(Get(channel, list).Split(' '), format) >= 0;

        public string GetVideoReference() => Root.GetAttribute("VideoReference");

        public bool SetVideoReference(string reference)
        {
            Root.SetAttribute("VideoReference", reference);
            return true;
        }

        public string GetChannelDef(int channel) => Get(channel, "ChannelDef");

        public string GetChannelType(int channel) => Get(channel, "ChannelType");

        public string GetVideoInputFormat(int channel) => Get(channel, "VideoInputFormat");

        public string GetVideoOutputFormat(int channel) => Get(channel, "VideoOutputFormat");

        public string GetCompressionFormat(int channel) => Get(channel, "CompressionFormat");

        public string GetHDComponentType(int channel) => Get(channel, "HDComponentType");

        public string GetMPEGChromaFormat(int channel) => Get(channel, "ChromaFormat", "Mpeg");

        public string GetMPEGDataRate(int channel) => Get(channel, "DataRate", "Mpeg");

        public string GetAVCIDataRate(int channel) => Get(channel, "DataRate", "Avci");

        public string GetXdcamDataRate(int channel) => Get(channel, "DataRate", "Xdcam");

        public long GetMaxSDDataRate(int channel) => Number(channel, "MaxSDDataRate");

        public long GetMaxMpegDataRate(int channel) => Number(channel, "MaxMpegDataRate");

        public XmlNodeList GetSloMoRecorderNodeList(int channel) => Node(channel, "SloMoRecorder")?.ChildNodes;

        public XmlNodeList GetCamKeyFillPlayerRecorderNodeList(int channel) => Node(channel, "CamKeyFillPlayerRecorder")?.ChildNodes;

        public bool HasMpegNode(int channel) => Node(channel, "Mpeg") != null;

        public bool HasAvciNode(int channel) => Node(channel, "Avci") != null;

        public bool HasDvNode(int channel) => Node(channel, "Dv") != null;

        public bool HasInputFormatPAL(int channel) => Has(channel, "InputFormats", "PAL");

        public bool HasInputFormat720p(int channel) => Has(channel, "InputFormats", "720p");

        public bool HasInputFormat1080i(int channel) => Has(channel, "InputFormats", "1080i");

        public bool HasOutputFormatPAL(int channel) => Has(channel, "OutputFormats", "PAL");

        public bool HasOutputFormat720p(int channel) => Has(channel, "OutputFormats", "720p");

        public bool HasOutputFormat1080i(int channel) => Has(channel, "OutputFormats", "1080i");

        public bool HasVideoOutputInterpolation(int channel) => Get(channel, "VideoOutputInterpolation") == "true";

        public bool SetVideoInputFormat(int channel, string format) => Set(channel, "VideoInputFormat", format);

        public bool SetVideoOutputFormat(int channel, string format) => Set(channel, "VideoOutputFormat", format);

        public bool SetVideoOutputAspectRatio(int channel, string ratio) => Set(channel, "VideoOutputAspectRatio", ratio);

        public bool SetCompressionFormat(int channel, string format) => Set(channel, "CompressionFormat", format);

        public bool SetHDComponentType(int channel, string type) => Set(channel, "HDComponentType", type);

        public bool SetMPEGDataRate(int channel, string rate) => Set(channel, "DataRate", rate, "Mpeg");

        public bool SetAVCIDataRate(int channel, string rate) => Set(channel, "DataRate", rate, "Avci");

        public bool SetAVCICompressionFormat(int channel, string format) => Set(channel, "CompressionFormat", format, "Avci");

        public void SetXdcamDataRate(int channel, string rate) => Set(channel, "DataRate", rate, "Xdcam");

        public bool SetTimerMode(int channel, string mode) => Set(channel, "TimerMode", mode);

        public bool SetCurrentTcInput(int channel, string input) => Set(channel, "CurrentTcInput", input);

        public bool SetGeneratorMode(int channel, string mode) => Set(channel, "GeneratorMode", mode);

        public void SetDefaultAfd(int channel, string afd) => Set(channel, "DefaultAfd", afd);

        public void SetDefaultAfdHd(int channel, string afd) => Set(channel, "DefaultAfdHd", afd);

        public bool SetAspectRatioConversionMode(int channel, string mode) => Set(channel, "AspectRatioConversionMode", mode);

        public bool SetStillPlayMode(int channel, string mode) => Set(channel, "StillPlayMode", mode);

        public bool SetTestMode(int channel, string mode) => Set(channel, "TestMode", mode);

        public bool SetAudioTestMode(int channel, string mode) => Set(channel, "AudioTestMode", mode);

        public bool SetVITCLine1(int channel, int line) => Set(channel, "VITCLine1", line.ToString());

        public bool SetVITCLine2(int channel, int line) => Set(channel, "VITCLine2", line.ToString());

        public bool SetVideoFieldOffset(int channel, int offset) => Set(channel, "VideoFieldOffset", offset.ToString());

        public bool SetVideoLineOffset(int channel, int offset) => Set(channel, "VideoLineOffset", offset.ToString());

        public bool SetVideoSampleOffset(int channel, int offset) => Set(channel, "VideoSampleOffset", offset.ToString());

        public bool SetVideoSubpixelOffset(int channel, int offset) => Set(channel, "VideoSubpixelOffset", offset.ToString());

        public bool SetFieldPerRiff(int channel, string fields) => Set(channel, "FieldPerRiff", fields);

        public bool SetAncDataAssigned(int channel, bool assigned) => Set(channel, "AncDataAssigned", assigned ? "true" : "false");
    }
}
