/*
 * Loads PNG icons embedded in the assembly by name. Each property read builds a new Bitmap from
 * the resource stream named GmailChecker.icons.<name>.png.
 */
namespace GmailChecker
{
    using System.Drawing;
    using System.Reflection;

    /// <summary>
    /// 埋め込みリソースのアイコン (icons/*.png)
    /// </summary>
    internal static class icons
    {
        internal static Bitmap arrow_inout
        {
            get { return Load("arrow_inout"); }
        }

        internal static Bitmap world_go
        {
            get { return Load("world_go"); }
        }

        private static Bitmap Load(string name)
        {
            return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("GmailChecker.icons." + name + ".png"));
        }
    }
}
