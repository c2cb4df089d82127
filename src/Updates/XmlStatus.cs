using System.Xml.Serialization;

namespace Activity_Scheduler.Updates
{
    /// <summary>
    /// XmlStatus.cs - Defines an XML schema for parsing the Update Status file.
    /// </summary>
    [XmlRoot("UpdateStatus", Namespace = "", IsNullable = false)]
    public class XmlStatus
    {
        // The URL from whence the update appeared; don't bother
        // trying to update if this is not in the list of update servers.
        [XmlElement("Originator")]
        public string originator;

        // When the updater should check for the update again.
        [XmlElement("NextUpdate")]
        public int nextUpdate;

        // The patch that is available.
        [XmlElement("Patch")]
        public XmlPatch patch;

        // If updating, the BITS Job that's doing the downloading.
        [XmlElement("CurrentBITS")]
        public string bitsJob;

        /// <summary>
        /// Patch is a struct, so it is never null; a missing Patch element leaves both attributes
        /// null.
        /// </summary>
        public struct XmlPatch
        {
            [XmlAttribute("Name")]
            public string patchFilename;

            [XmlAttribute("Url")]
            public string patchUrl;
        }
    }
}
