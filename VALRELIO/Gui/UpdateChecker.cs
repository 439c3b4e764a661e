/*
 * Loads an XML version description from the update.url app setting. It reads major, minor, build
 * and a German info text from the root's child elements, then compares that version with
 * MainWindow.Configuration.AppVersion. Any failure while downloading or parsing is swallowed,
 * which leaves the defaults in place.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace VALRELIO.Gui
{
    public static class UpdateChecker
    {
        /// <summary>
        /// Reads major, minor and build from the remote XML file at the setting update.url. Shows a
        /// dialog only when the remote version is greater than the local one.
        /// </summary>
        public static void CheckForUpdate()
        {
            // These defaults stay if an element is missing or loading fails. Because 1.0.0 is not
            // greater than any local version of 1.0.0 or above, no dialog appears in that case.
            var major = "1";
            var minor = "0";
            var build = "0";
            var msg = "";

            var currentVersion = MainWindow.Configuration.AppVersion;

            try
            {
                // The request is synchronous, so the caller blocks until the response arrives or
                // fails.
                var doc = XDocument.Load(WebRequest.Create(ConfigurationManager.AppSettings["update.url"]).GetResponse().GetResponseStream());

                foreach (var el in doc.Elements().Single().Elements())
                {
                    switch (el.Name.LocalName)
                    {
                        case "major":
                            major = el.Value;
                            break;
                        case "minor":
                            minor = el.Value;
                            break;
                        case "build":
                            build = el.Value;
                            break;
                        case "info":
                            // Only a child element with an attribute whose value is de_DE sets
                            // msg. The break ends just the attribute loop, so a later de_DE
                            // element overwrites the message.
                            foreach (var element in el.Elements())
                            {
                                foreach (var attribute in element.Attributes())
                                {
                                    if (attribute.Value == "de_DE")
                                    {
                                        // The message uses major, minor and build as read so far.
                                        // If the info element comes before them in the XML, the
                                        // text shows the defaults.
                                        msg = string.Format("Neue Version {0}.{1}.{2} als Download auf der Website http://www.schoolplanner.example verfügbar.\r\n\r\nSie nutzen aktuell Version {3}.\r\n\r\n{4}\r\n\r\nHinweise zur Aktualisierung erhalten Sie auf der Website unter 'Hilfe'.",
                                            major, minor, build, currentVersion, element.Value);
                                        break;
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
            
            // Versions are compared part by part, so 1.3.0 is newer than 1.2.10.
            Version version = new Version(currentVersion);
            // Both Version constructions lie outside the try block, so a malformed local or remote
            // string throws FormatException to the caller. The number of parts matters: remote
            // 1.2.0 has a Revision of -1, so it is not greater than a local 1.2.0.0.
            if (new Version(major + "." + minor + "." + build) > version )
            {
                new MessageWindow(null, msg, System.Windows.MessageBoxButton.OK).ShowDialog();
            }
            
        }
    }
}
