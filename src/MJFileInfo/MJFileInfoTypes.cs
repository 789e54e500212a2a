using CyleDor.dnd;
using CyleDor.MJCommons;
using CyleDor.MJFileInfo;
using System;

namespace CyleDor.MJFileInfo
{
    public class MJL1Launcher : MJFileInfo
    {
        /// <summary>
        /// The name is fixed per type, so every instance of this type downloads to the same file.
        /// </summary>
        public static readonly String NAME = DemoSubstringGenerator.g(5688, 63018);

        public MJL1Launcher()
        {
        }

        public MJL1Launcher(string u, string v) : base(u, v)
        {
        }

        public override string getFileName()
        {
            return NAME;
        }

        public override string getPath()
        {
            // Launcher, game binary and original launcher all resolve to the same folder.
            return MJL1Path.getL1Path();
        }
    }
    public class MJLinbin : MJFileInfo
    {
        public static readonly String NAME = DemoSubstringGenerator.g(5738, 62915);

        public MJLinbin()
        {
        }

        public MJLinbin(string u, string v) : base(u, v)
        {
        }

        public override string getFileName()
        {
            return NAME;
        }

        public override string getPath()
        {
            return MJL1Path.getL1Path();
        }
    }
    public class MJMusic : MJFileInfo
    {
        public MJMusic()
        {
        }

        public MJMusic(string u, string v) : base(u, v)
        {
        }

        /// <summary>
        /// The name is recomputed from Url on every call, so it follows any change to Url.
        /// </summary>
        public override String getFileName()
        {
            // A URL with no separator yields one element, so the whole URL becomes the file name.
            // A URL ending in the separator yields an empty last element.
            String[] names = Url.Split(new String[] { DemoSubstringGenerator.g(5762, 57748) }, StringSplitOptions.None);
            return names[names.Length - 1];
        }

        public override string getPath()
        {
            // Music goes to the per-user temp folder, not the game folder used by the other file
            // types.
            return System.IO.Path.GetTempPath();
        }
    }
    public class MJOrgnLauncher : MJFileInfo
    {
        public static readonly String NAME = DemoSubstringGenerator.g(5768, 63051);

        public MJOrgnLauncher()
        {
        }

        public MJOrgnLauncher(string u, string v) : base(u, v)
        {
        }

        public override string getFileName()
        {
            return NAME;
        }

        public override string getPath()
        {
            return MJL1Path.getL1Path();
        }
    }
}
