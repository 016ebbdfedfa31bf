using System.IO;

namespace Alrato.Telamon.Framework.General.Helper
{
    public static class StreamHelper
    {
        /// <summary>
        /// Copies all that is left of source into target.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        public static void Copy(Stream source, Stream target)
        {
            source.CopyTo(target);
        }
    }
}
