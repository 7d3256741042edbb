/*
 * Supplies the Resources folder prefix that K2Locale puts before locale names.
 */
using UnityEngine;

namespace GalneRix.Core
{
    public class Utils
    {
        public static string GetDefaultDir()
        {
            return "Strings/";
        }
    }
}
