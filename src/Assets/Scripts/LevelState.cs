/*
 * Scriptable asset holding the retry count, a running flag and the current level name, with
 * GetNextLevel stepping through LevelList.
 */
using System.Collections.Generic;


namespace Assets.Scripts
{
    [UnityEngine.CreateAssetMenu(menuName = "Game state/Level state")]
    public class LevelState : UnityEngine.ScriptableObject
    {
        public int TimesRetried;
        public bool GameRunning;
        public string CurrentLevel;

        public List<string> LevelList = new List<string>();

        public string GetCurrentLevel()
        {
            return CurrentLevel;
        }

        /// <summary>
        /// Also stores its result in CurrentLevel. With [A, B, C] and C current, index 3 passes the
        /// end, so A is chosen. A name not in the list gives IndexOf -1, so index 0; an empty list
        /// throws.
        /// </summary>
        public string GetNextLevel()
        {
            var indexOfCurrent = LevelList.IndexOf(CurrentLevel);
            indexOfCurrent++;

            if (indexOfCurrent > LevelList.Count - 1)
            {
                CurrentLevel = LevelList[0];
            }
            else
            {
                CurrentLevel = LevelList[indexOfCurrent];
            }

            return CurrentLevel;
        }
    }
}
