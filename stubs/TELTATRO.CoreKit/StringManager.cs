// Stand-in for the maker's TELTATRO.CoreKit: strings named by their id in the resources of the
// type's assembly (a ResourceManager named after the type); the given string where there is none.
using System;
using System.Globalization;
using System.Resources;

namespace TELTATRO.CoreKit
{
    public abstract class StringManager
    {
        public static string Get(Type type, int id, string s)
        {
            return Find(type, id, CultureInfo.CurrentUICulture) ?? s;
        }
        public static string Get(StringList langs, Type type, int id, string s)
        {
            foreach (string lang in langs)
            {
                string found = Find(type, id, new CultureInfo(lang));
                if (found != null)
                    return found;
            }
            return s;
        }
        public static string GetSL(Type type, int id, string s)
        {
            return Find(type, id, CultureInfo.InstalledUICulture) ?? s;
        }
        private static string Find(Type type, int id, CultureInfo culture)
        {
            try
            {
                return new ResourceManager(type).GetString(id.ToString(CultureInfo.InvariantCulture), culture);
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }
    }
}
