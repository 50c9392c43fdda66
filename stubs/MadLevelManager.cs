// Small working replacement of the Mad Level Manager plug-in: it keeps the levels that the host lists,
// loads them through SceneManager, goes on to a level's extension scenes or to the next level of its
// group, and saves completion through PlayerPrefs.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MadLevelManager
{
    public static class MadLevel
    {
        public enum Type { Level }

        public class Level
        {
            public string name, scene, arguments, group;
            public string[] extension = new string[0];
        }

        public static List<Level> levels = new List<Level>();
        static Level current;
        static int extensionScene;

        public static string currentLevelName => current.name;
        public static string arguments => current.arguments;
        public static bool hasExtension => current.extension.Length > 0;

        public static bool CanContinue() => extensionScene < current.extension.Length;

        public static void Continue() => SceneManager.LoadScene(current.extension[extensionScene++]);

        public static void LoadLevelByName(string levelName)
        {
            current = levels.Find(l => l.name == levelName);
            extensionScene = 0;
            SceneManager.LoadScene(current.scene);
        }

        static Level NextInGroup() => levels.Skip(levels.IndexOf(current) + 1).FirstOrDefault(l => l.group == current.group);

        public static bool HasNextInGroup(Type levelType) => NextInGroup() != null;

        public static void LoadNextInGroup(Type levelType) => LoadLevelByName(NextInGroup().name);
    }

    public static class MadLevelProfile
    {
        public static void SetCompleted(string levelName, bool completed) =>
            PlayerPrefs.SetInt(levelName + "_completed", completed ? 1 : 0);
    }
}
