/*
 * Reads one log's text from an XML file and keeps a single repository path for all instances,
 * taken from the AppDomain's "RepoPath" data when set, otherwise a relative default.
 */
using System.Linq;
using System.IO;
using System.Xml.Linq;

namespace BasicRepository
{
    public class BasicRepository
    {
        /// <summary>
        /// Static, so calling setPath on any instance changes the path for all of them.
        /// </summary>
        static string RepoPath = (string)System.AppDomain.CurrentDomain.GetData("RepoPath") ?? @"../../../REPOSITORY/";

        public void setPath(string path)
        {
            RepoPath = path;
        }

        public string getPath()
        {
            return RepoPath;
        }

        public string getLog(string Fullfilepath, bool isFulLogWanted)
        {
            XDocument xdoc = new XDocument();
            using (FileStream fs = new FileStream(Fullfilepath, FileMode.Open))
            {
                xdoc = XDocument.Load(fs);
            }
            if (xdoc == null) return null;

            string logstring;
            // First() throws when no element of that name exists, and only the first match's text
            // is returned.
            if(isFulLogWanted == true)
                logstring = xdoc.Descendants("FullLog").First().Value;
            else
                logstring = xdoc.Descendants("SimpleLog").First().Value;
            
            return logstring;
        }
    }
}
