/*
 * Singleton, created on first access, that loads the language resource XML from
 * GvRegistry.LanguageResourcePath on the first SelectSingleNode call. It then answers XPath
 * queries against that cached document.
 */
using System.Xml;

using CplClient;

using LogNut;
using CsLib;

namespace Devices.Shared
{
    public class LocalizationManager
    {
        private static LocalizationManager _instance;
        public static LocalizationManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LocalizationManager();
                }

                return _instance;
            }
        }

        private XmlDocument _document;
        public XmlNode SelectSingleNode(string xpath)
        {
            if (_document == null)
            {
                _document = new XmlDocument();
                // With a null XmlResolver, external resources referenced by the XML are not
                // fetched while it loads.
                _document.XmlResolver = null;
                _document.Load(GvRegistry.LanguageResourcePath);
            }
         
            return _document.SelectSingleNode(xpath);
        }

        private LocalizationManager()
        { }
    }
}
