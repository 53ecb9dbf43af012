// Stands in for the PocketGUID library (PocketGUID.PocketGUID), which made GUIDs on Windows CE:
// here System.Guid does the work.
using System;

namespace PocketGUID
{
    public static class PocketGUID
    {
        public static Guid NewGuid()
        {
            return Guid.NewGuid();
        }

        /// <summary>
        /// True when the text is a well-formed GUID in any of System.Guid's formats; false for
        /// null, empty or placeholder text such as "########-####-####-####-############".
        /// </summary>
        public static bool CheckGUID(string guid)
        {
            Guid parsed;
            return Guid.TryParse(guid, out parsed);
        }
    }
}
