using System.Collections.Generic;

namespace WindowsGame20110420
{
    /// <summary>
    /// The arcade's stages in order: a picture before each of the levels 1 to 3, then score entry.
    /// </summary>
    public class ArcadeStageManager
    {
        List<ArcadeState> stages = new List<ArcadeState>();
        int current = 0;

        public ArcadeStageManager()
        {
            for (uint level = 1; level <= 3; level++)
            {
                stages.Add(new ArcadeStateImage("Level " + level));
                stages.Add(new ArcadeStatePlay(level));
            }
            stages.Add(new ArcadeStateTopListAdd());
        }

        public ArcadeState Current
        {
            get { return stages[current]; }
        }

        public ArcadeState Next()
        {
            current++;
            return Current;
        }
    }
}
