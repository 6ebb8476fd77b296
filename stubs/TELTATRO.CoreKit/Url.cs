// Stand-in for the maker's TELTATRO.CoreKit: "resources:PATH" names a resource embedded in a
// loaded assembly (manifest name ending in ".Resources." + PATH with '/' read as '.'); anything else is a file path.
using System;
using System.IO;
using System.Reflection;

namespace TELTATRO.CoreKit
{
    public class Url : IUrl
    {
        private const string ResourcesPrefix = "resources:";

        private string mValue;

        public Url(string value)
        {
            this.mValue = value;
        }
        public Stream OpenRead()
        {
            if (!this.mValue.StartsWith(ResourcesPrefix))
                return File.OpenRead(this.mValue);

            string suffix = ".Resources." + this.mValue.Substring(ResourcesPrefix.Length).Replace('/', '.');
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.IsDynamic)
                    continue;
                foreach (string name in a.GetManifestResourceNames())
                {
                    if (name.EndsWith(suffix))
                        return a.GetManifestResourceStream(name);
                }
            }
            throw new FileNotFoundException("No embedded resource for " + this.mValue, this.mValue);
        }
        public Stream OpenWrite()
        {
            return File.Create(this.mValue);
        }
    }
}
